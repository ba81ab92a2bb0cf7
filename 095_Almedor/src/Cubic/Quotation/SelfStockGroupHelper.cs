/*
 * Sends changes to self-selected stock groups to the server. Each method builds one
 * SETSelfStockItemsREQ, sets GroupName and an UpdateFlag, and passes it to ReqCenter.Request with
 * the long timeout. UpdateFlag '0' adds items, '1' deletes either the listed items or, with no
 * item group attached, the whole group, '2' renames from OriGroupName to GroupName, and '3' sends
 * the group's codes in a new order. Every exception is caught and logged, and only ModifySeltStock
 * reports the outcome, as a bool.
 */
using System;
using System.Collections.ObjectModel;

using QuadeRia.Common.Helpers;

using Protocol;

using static Cubic.GlobalInfo.RequestCenter;

namespace Cubic.Quotation
{
    public static class SelfStockGroupHelper
    {
        /// <summary>
        /// 向某个自选股组内添加一个自选股
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="groupName"></param>
        public static void AddSelfStock(SymbolBase symbol, string groupName)
        {
            // A null symbol returns before any request is built, so nothing is sent or logged.
            // groupName is passed on unchecked.
            if (null == symbol)
            {
                return;
            }

            try
            {
                SETSelfStockItemsREQ req = new SETSelfStockItemsREQ();
                //自选股组的名称
                req.GroupName = groupName;

                req.SetSelfStockItemsGroupGroup = new SETSelfStockItemsREQ.SetSelfStockItemsGroup();
                // Each item names a security by the symbol's exchange ID and code, the same pair
                // used for single deletion and for reordering.
                req.SetSelfStockItemsGroupGroup.Items.Add(new SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem
                {
                    ExchID = symbol.ExchID,
                    StkID = symbol.Code
                });
                // '0' marks the listed item as an addition. The same request shape with '1'
                // removes the item in DeleteSigleSelfStock.
                req.UpdateFlag = '0';

                ReqCenter.Request(req, Cubic.Connection.Timeout.Long);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "添加自选股Group失败，");
            }
        }

        /// <summary>
        /// 删除某个自选股组
        /// </summary>
        /// <param name="groupName"></param>
        public static void DeleteGroupSelfStock(string groupName)
        {
            try
            {
                //删除组里的所有股票
                SETSelfStockItemsREQ req = new SETSelfStockItemsREQ();
                req.GroupName = groupName;
                // DeleteSigleSelfStock also sends flag '1', but with one item attached. The two
                // calls differ only in whether an item group is attached.
                req.UpdateFlag = '1';
                ReqCenter.Request(req, Cubic.Connection.Timeout.Long);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "删除自选股Group失败，");
            }
        }

        /// <summary>
        /// 在某个自选股组内删除自选股
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="groupName"></param>
        public static void DeleteSigleSelfStock(SymbolBase symbol, string groupName)
        {
            if (null == symbol)
            {
                return;
            }

            try
            {
                SETSelfStockItemsREQ req = new SETSelfStockItemsREQ();
                //自选股组的名称
                req.GroupName = groupName;

                req.SetSelfStockItemsGroupGroup = new SETSelfStockItemsREQ.SetSelfStockItemsGroup();
                req.SetSelfStockItemsGroupGroup.Items.Add(new SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem
                {
                    ExchID = symbol.ExchID,
                    StkID = symbol.Code
                });
                req.UpdateFlag = '1';

                ReqCenter.Request(req, Cubic.Connection.Timeout.Long);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "删除自选股Group失败，");
            }
        }

        /// <summary>
        /// 更改自选股组的名称
        /// </summary>
        /// <param name="oldGroupName"></param>
        /// <param name="newGroupName"></param>
        public static bool ModifySeltStock(string oldGroupName, string newGroupName)
        {
            try
            {
                SETSelfStockItemsREQ req = new SETSelfStockItemsREQ();
                // OriGroupName carries the current name, and GroupName carries the new one.
                req.UpdateFlag = '2';
                req.OriGroupName = oldGroupName;
                req.GroupName = newGroupName;

                ReqCenter.Request(req, Cubic.Connection.Timeout.Long);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "修改自选股GroupName失败，");
                return false;
            }
            // true means only that Request returned without throwing. false means an exception was
            // caught and logged.
            return true;
        }

        public static void MoveSelfStock(ObservableCollection<SymbolBase> SymbolList, string groupName)
        {
            try
            {
                SETSelfStockItemsREQ req = new SETSelfStockItemsREQ();

                //自选股组的名称
                req.GroupName = groupName;

                req.SetSelfStockItemsGroupGroup = new SETSelfStockItemsREQ.SetSelfStockItemsGroup();
                req.UpdateFlag = '3';
                // Items are added in the collection's enumeration order. A null SymbolList or a
                // null element throws inside the try, so nothing is sent and the error is logged.
                // An empty collection still sends a request with an empty item list.
                foreach (SymbolBase symbol in SymbolList)
                {
                    req.SetSelfStockItemsGroupGroup.Items.Add(new SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem
                    {
                        ExchID = symbol.ExchID,
                        StkID = symbol.Code
                    });
                }

                ReqCenter.Request(req, Cubic.Connection.Timeout.Long);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "更新自选股Group内的证券代码顺序失败，");
            }
        }
    }
}
