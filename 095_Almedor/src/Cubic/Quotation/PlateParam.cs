/*
 * Builds the plate lookups from one server request. The first lookup maps industry name to plate
 * to member securities, and the second maps stock code to the plates that contain it. The static
 * constructor calls Initialize, and each property getter calls it again while its dictionary is
 * still empty, so a failed request is retried on the next access. Initialize fills plates from the
 * response, adds two whole-market plates from the quotation center's symbol list, and then inverts
 * everything into the stock map. The nested Ex classes exist so these objects can be filled
 * through hidden setters.
 */
using System;
using System.Collections.Generic;
using Cubic;
using Cubic.Connection;
using Cubic.GlobalInfo;

namespace Cubic.Quotation
{
    /// <summary>
    /// 提供有关板块的常数值与方法定义。
    /// </summary>
    public static class PlateParam
    {
        /// <summary>
        /// 表示系统的沪A全市场的名称，值为“沪A全市”。
        /// </summary>
        public const string ShMarketName = "沪A全市";

        /// <summary>
        /// 表示系统的深A全市场的名称，值为“深A全市”。
        /// </summary>
        public const string SzMarketName = "深A全市";

        /// <summary>
        /// The outer key is the industry name. ShMarketName and SzMarketName are also added as keys
        /// for the two whole-market plates.
        /// </summary>
        private static Dictionary<string, Dictionary<PlateInfo, List<PlateDetail>>> _PlateDetails; //板块详细信息
        private static Dictionary<string, List<PlateInfo>> _StockPlateMap; //根据股票代码来找其所属的板块信息

        /// <summary>
        /// 获取板块内包括的证券列表
        /// </summary>
        public static Dictionary<string, Dictionary<PlateInfo, List<PlateDetail>>> PlateDetails
        {
            // After a successful Initialize this dictionary is never empty, because both market
            // entries are always added. It is empty only when the request returned null or threw.
            get { if (_PlateDetails.Count == 0) { Initialize(); } return _PlateDetails; }
        }

        /// <summary>
        /// 获取某个证券所属板块
        /// </summary>
        public static Dictionary<string, List<PlateInfo>> StockPlateMap
        {
            get { if (_StockPlateMap.Count == 0) { Initialize(); } return _StockPlateMap; }
        }

        #region 构造函数及方法

        /// <summary>
        /// Both dictionaries must exist before Initialize runs, because it only adds into them.
        /// </summary>
        static PlateParam()
        {
            _StockPlateMap = new Dictionary<string, List<PlateInfo>>();
            _PlateDetails = new Dictionary<string, Dictionary<PlateInfo, List<PlateDetail>>>();
            Initialize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private static void Initialize()
        {
            Protocol.QRYPlateInfoANS ans = null;
            try
            {
                //申请数据
                var req = new Protocol.QRYPlateInfoREQ();
                // A null answer or any exception returns early and leaves both dictionaries
                // unchanged. On first use they stay empty, so the getters try again later.
                ans = RequestCenter.ReqCenter.Request<Protocol.QRYPlateInfoANS>(req, Timeout.Short);
                if (ans == null) { return; }
            }
            catch (Exception) { return; }


            //填入申请到的数据
            var plateInfoItems = new Dictionary<int, List<PlateDetail>>();
            foreach (var defineItem in ans.PlateDefineGroup.Items)
            {
                // Definitions without an industry name or without any plates are skipped and get
                // no industry entry.
                if (string.IsNullOrEmpty(defineItem.IndustryName)
                    || defineItem.PlateDefineListGroup == null
                    || defineItem.PlateDefineListGroup.Items.Count == 0)
                    continue;
                if (!_PlateDetails.ContainsKey(defineItem.IndustryName))
                {
                    _PlateDetails[defineItem.IndustryName] = new Dictionary<PlateInfo, List<PlateDetail>>();
                }
                foreach (var listItem in defineItem.PlateDefineListGroup.Items)
                {
                    // A plate id already registered, even under another industry, is skipped, so
                    // the first definition wins.
                    if (listItem == null || plateInfoItems.ContainsKey(listItem.PlateId.Value)) { continue; }
                    var item = new PlateInfoEx()
                    {
                        PlateId = listItem.PlateId.Value,
                        PlateName = listItem.PlateName,
                        IndustryName = defineItem.IndustryName
                    };
                    _PlateDetails[defineItem.IndustryName][item] = new List<PlateDetail>();
                    plateInfoItems[listItem.PlateId.Value] = _PlateDetails[defineItem.IndustryName][item];
                }
            }
            _PlateDetails[ShMarketName] = new Dictionary<PlateInfo, List<PlateDetail>>();
            _PlateDetails[SzMarketName] = new Dictionary<PlateInfo, List<PlateDetail>>();
            // These fixed ids label the two whole-market plates. Their indexer assignment
            // overwrites any server plate with the same id in plateInfoItems, so details for that
            // id would go to the market list.
            int shId = 998;
            int szId = 999;
            {
                var plateInfo = new PlateInfoEx()
                {
                    PlateId = shId,
                    PlateName = ShMarketName,
                    IndustryName = ShMarketName
                };
                _PlateDetails[ShMarketName][plateInfo] = new List<PlateDetail>();
                plateInfoItems[shId] = _PlateDetails[ShMarketName][plateInfo];
            }
            {
                var plateInfo = new PlateInfoEx()
                {
                    PlateId = szId,
                    PlateName = SzMarketName,
                    IndustryName = SzMarketName
                };
                _PlateDetails[SzMarketName][plateInfo] = new List<PlateDetail>();
                plateInfoItems[szId] = _PlateDetails[SzMarketName][plateInfo];
            }

            foreach (var detailItem in ans.PlateDetailGroup)
            {
                if (detailItem == null) { continue; }
                // Details for plate ids not defined above are dropped, as are entries with no
                // detail list.
                if (!plateInfoItems.ContainsKey(detailItem.PlateId.Value)) { continue; }
                if (detailItem.PlateDetailListGroup == null) { continue; }
                foreach (var listItem in detailItem.PlateDetailListGroup.Items)
                {
                    var detail = new PlateDetailEx()
                    {
                        PlateId = detailItem.PlateId.Value,
                        ExchId = listItem.ExchID.Value,
                        StockId = listItem.StkID,
                        StockName = listItem.StkName
                    };
                    plateInfoItems[detailItem.PlateId.Value].Add(detail);
                }
            }

            {
                // Exchange ids are compared by their string form. A symbol printing "0" joins the
                // ShMarketName plate, "1" joins SzMarketName, and any other value joins neither.
                string shStr = "0";
                string szStr = "1";
                var plateItems = plateInfoItems;
                var symbols = QuotationCenter.QuotCenter.AllSymbols;
                foreach (var symbol in symbols)
                {
                    if (symbol.ExchID.ToString().Equals(shStr))
                    {
                        plateItems[shId]
                            .Add(new PlateDetailEx()
                            {
                                PlateId = shId,
                                ExchId = symbol.ExchID,
                                StockId = symbol.Code,
                                StockName = symbol.AbbrName
                            });
                    }
                    if (symbol.ExchID.ToString().Equals(szStr))
                    {
                        plateItems[szId]
                            .Add(new PlateDetailEx()
                            {
                                PlateId = szId,
                                ExchId = symbol.ExchID,
                                StockId = symbol.Code,
                                StockName = symbol.AbbrName
                            });
                    }
                }
                // Walks every plate's member list, adding one PlateInfo per membership. The map is
                // keyed by StockId alone, so equal codes from different exchanges share one list.
                foreach (var items in _PlateDetails.Values)
                {
                    foreach (var item in items)
                    {
                        foreach (var detail in item.Value)
                        {
                            if (!_StockPlateMap.ContainsKey(detail.StockId))
                            {
                                _StockPlateMap[detail.StockId] = new List<PlateInfo>();
                            }
                            _StockPlateMap[detail.StockId].Add(item.Key);
                        }
                    }
                }
            }        
        }

        #endregion

        #region 继承的类

        /// <summary>
        /// The new write-only properties hide the base ones and assign the base type's fields
        /// directly, which lets the object initializers above set values.
        /// </summary>
        private class PlateInfoEx : PlateInfo
        {
            public new int PlateId
            {
                set { _PlateId = value; }
            }

            public new string PlateName
            {
                set { _PlateName = value; }
            }

            public new string IndustryName
            {
                set { _IndustryName = value; }
            }
        }

        /// <summary>
        /// Same pattern as PlateInfoEx: hidden setters write the base PlateDetail fields so the
        /// member entries can be built with object initializers.
        /// </summary>
        private class PlateDetailEx : PlateDetail
        {
            public new int PlateId
            {
                set { _PlateId = value; }
            }

            public new char ExchId
            {
                set { _ExchId = value; }
            }

            public new string StockId
            {
                set { _StockId = value; }
            }

            public new string StockName
            {
                set { _StockName = value; }
            }
        }

        #endregion
    }
}
