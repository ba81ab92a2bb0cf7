/*
 * Fetches rows for risk query 222510 for every account that has IsLoginCheck set and an
 * AcctAttribute of 'F' or 'O'. It sends one request per account, keyed by InternalAcctId, and
 * appends the answer rows to RiskBase's DataSource through GetDataTable so that RiskBase can save
 * them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using QUABETRO;
using Cubic.GlobalInfo;
using Cubic.Account;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// 客户期权持仓合约信息提示查询
    /// </summary>
    public class Risk220510 : RiskBase
    {

        /// <summary>
        /// The code passed here becomes RiskType, which is used for the column request, the data
        /// request and storage.
        /// </summary>
        public Risk220510()
            : base("222510")
        {

        }

        /// <summary>
        /// 获取风险数据
        /// </summary>
        protected override void GetRiskData()
        {
            List<AccountInfo> listAccts = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck && (x.AcctAttribute == 'F'
                || x.AcctAttribute == 'O')).ToList();
            foreach (AccountInfo acct in listAccts)
            {

                // Errors are caught per account, so a failed request is logged with the AcctID and
                // the loop continues.
                try
                {
                    Tag internalKey = (Tag)"InternalAcctId";
                    QRYCommonQueryREQ orderReq = new QRYCommonQueryREQ();
                    orderReq.QueryCode = this.RiskType;
                    orderReq.ResultID = "00";
                    orderReq.DynamicComponent = new DynamicComponent();
                    orderReq.DynamicComponent.SetValue(internalKey, acct.InternalAcctId);

                    // The answer goes straight to GetDataTable, which returns without adding rows
                    // when the answer or its dynamic component is null.
                    GetDataTable(RequestCenter.ReqCenter.Request<QRYCommonQueryANS>(orderReq, Cubic.Connection.Timeout.Short));
                }
                catch (Exception ex)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex, string.Format("客户期权持仓合约信息提示查询错误，资金帐号{0}", acct.AcctID));
                }
            }
        }
    }
}
