/*
 * Keeps a static, lazily loaded list of third-party system descriptions, fetched with
 * QRYThirdSystemInfoREQ through RequestCenter. Each item copies the fields of the answer,
 * including PublicParaValue. That setter also parses the caret-separated key=value text into
 * CreditReturnInterest and CheckSettleInfo_O. Those two properties are not in the object
 * initializer, so the values parsed by the setter are kept. Unlike the market status cache, a
 * failed load throws an exception to whoever reads ThirdSystemInfos.
 */
using System.Collections.Generic;
using Protocol;


namespace Cubic.GlobalInfo
{
    public class ThirdSystemInfo
    {
        private static List<ThirdSystemInfo> _ThirdSystemInfos;

        /// <summary>
        /// 全部第三方系统信息
        /// </summary>
        public static IEnumerable<ThirdSystemInfo> ThirdSystemInfos
        {
            get
            {
                // The field gets a new empty list before the request is sent. If the request
                // throws, the list stays empty, and the next read retries. An answer with no items
                // also leaves it empty, which causes a reload on every read.
                if (_ThirdSystemInfos == null || _ThirdSystemInfos.Count == 0)
                {
                    _ThirdSystemInfos = new List<ThirdSystemInfo>();

                    var tResult = RequestCenter.ReqCenter.Request<QRYThirdSystemInfoANS>(new QRYThirdSystemInfoREQ());

                    if (tResult == null || tResult.ThirdSystemInfoGroup == null)
                    {
                        // This exception is not caught here, so it reaches the code that read the
                        // property.
                        throw new System.Exception("取第三方系统信息失败!");
                    }

                    // The properties are assigned in the order listed, so the PublicParaValue
                    // setter runs during the object initializer.
                    foreach (var info in tResult.ThirdSystemInfoGroup.Items)
                    {
                        _ThirdSystemInfos.Add(new ThirdSystemInfo
                        {
                            ThirdSystemId = info.ThirdSystemId,
                            ThirdSystemName = info.ThirdSystemName ,
                            Memo = info.memo,
                            ChangeTradeUnitFlag = info.ChangeTradeUnitFlag,
                            ProcessTime = info.ProcessTime,
                            FutMultiAttributRegFlag = info.FutMultiAttributRegFlag,
                            PrevTradeDate = info.PrevTradeDate ,
                            TradeDate = info.TradeDate,
                            CreditDetailReturnFlag = info.CreditDetailReturnFlag,
                            CreditStkAcctFlag = info.CreditStkAcctFlag,
                            SupportAttributeList = info.SupportAttributeList,
                            PublicParaValue = info.PublicParaValue,
                            TradeControlTime = info.TradeControlTime,
                            NextDayOrderControlTime = info.NextDayOrderControlTime,
                        });
                    }
                }

                // The list is returned typed as IEnumerable, so callers do not get the Add method
                // from the property type.
                return _ThirdSystemInfos;
            }
        }

        /// <summary>
        /// 第三方系统ID
        /// </summary>
        public string ThirdSystemId { get; set; }
        /// <summary>
        /// 第三方系统名称
        /// </summary>
        public string ThirdSystemName { get; set; }
        /// <summary>
        /// 备注
        /// </summary> 
        public string Memo { get; set; }
        #region 1.0新增 csv,kcbp没有的字段
        /// <summary>
        /// 交易单位交换标识
        /// </summary>
        public char ChangeTradeUnitFlag { get; set; }
        /// <summary>
        /// 交易系统的处理时间。
        /// </summary>
        /// <example>09:00:05^10:30:05</example>
        public string ProcessTime { get; set; }
        /// <summary>
        /// 期货一码通合约归属注册标识
        /// </summary>
        public char FutMultiAttributRegFlag { get; set; }
        /// <summary>
        /// 交易系统前交易日(上一次登录成功日期)
        /// </summary>
        public int PrevTradeDate { get; set; }
        /// <summary>
        /// 交易系统交易日
        /// </summary>
        public int TradeDate { get; set; }
        /// <summary>
        /// 信用明细查询返回标志
        /// </summary>
        public short CreditDetailReturnFlag { get; set; }
        /// <summary>
        /// 信用股东账户标志
        /// </summary>
        public short CreditStkAcctFlag { get; set; }
        /// <summary>
        /// 支持功能列表
        /// </summary>
        public string SupportAttributeList { get; set; }
  
        #endregion
        /// <summary>
        /// 交易系统处理时间sample:09:00:05^10:30:05
        /// </summary>
        public string TradeControlTime { get; set; }
        /// <summary>
        /// 下一天委托控制时间
        /// </summary>
        public string NextDayOrderControlTime { get; set; }
        /// <summary>
        /// 公共参数值域
        /// </summary>
        public string PublicParaValue
        {
            // The value is stored first, then parsed. Parsing only sets keys that are present, so
            // a new value without a key keeps that key's earlier parsed result.
            set
            {
                publicParaValue = value;
                SetPublicParaValueInfo(publicParaValue);
            }
            get { return publicParaValue; }
        }

        /// <summary>
        /// This is the backing field for PublicParaValue.
        /// </summary>
        string publicParaValue;
        /// <summary>
        /// 信用返回利息分红标志
        /// </summary>
        public string CreditReturnInterest { get; set; }

        /// <summary>
        /// 是否检查结算信息确认
        /// </summary>
        public string CheckSettleInfo_O { get; set; }
        #region 方法
      
        /// <summary>
        /// 解析公共参数域
        /// </summary>
        /// <param name="paraValue"></param>
        private void SetPublicParaValueInfo(string paraValue)
        {
            //公共参数值域,(CreditReturnInterest=1^CheckSettleInfo_O=0)

            if (!string.IsNullOrWhiteSpace(paraValue))
            {
                string tParaValue = paraValue;
                // For example, "checksettleinfo_o= 1^Other=2^junk" splits into three pieces. The
                // first sets CheckSettleInfo_O to "1". "Other=2" is an unknown key and is ignored.
                // "junk" has no '=' and is skipped.
                var paraArr = tParaValue.Split('^');
                if (paraArr.Length > 0)
                {
                    foreach (var s in paraArr)
                    {
                        // A piece with more than one '=', such as "A=b=c", splits into three parts
                        // and is skipped completely.
                        var paraModel = s.Split('=');
                        if (paraModel.Length == 2)
                        {
                            // The key is uppercased but not trimmed, so spaces around the key stop
                            // it from matching. Only the value is trimmed.
                            if (paraModel[0].ToUpper() == "CREDITRETURNINTEREST")
                            {
                                CreditReturnInterest = paraModel[1].Trim();
                            }
                            else if (paraModel[0].ToUpper() == "CHECKSETTLEINFO_O")
                            {
                                CheckSettleInfo_O = paraModel[1].Trim();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
