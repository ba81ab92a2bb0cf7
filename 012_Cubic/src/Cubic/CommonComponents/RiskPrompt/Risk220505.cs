/*
 * Fetches rows for risk query 222505 for every account that has IsLoginCheck set and an
 * AcctAttribute of 'F' or 'O'. Each request sends the account's InternalAcctId and also its AcctID
 * under the FutureStkID tag. The answers are appended to RiskBase's DataSource through
 * GetDataTable, and RiskBase saves them once all accounts are done.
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
    /// 期权行权指派欠资欠券查询
    /// </summary>
    public class Risk220505 : RiskBase
    {

        /// <summary>
        /// The code passed here becomes RiskType, which is used for both the column request and the
        /// data request.
        /// </summary>
        public Risk220505()
            : base("222505")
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

                // Errors are caught per account, so one failing request is logged with its AcctID
                // and does not stop the remaining accounts.
                try
                {
                    Tag internalKey = (Tag)"InternalAcctId";
                    Tag futureStkID = (Tag)"FutureStkID";
                    QRYCommonQueryREQ orderReq = new QRYCommonQueryREQ();
                    orderReq.QueryCode = this.RiskType;
                    orderReq.ResultID = "00";
                    orderReq.DynamicComponent = new DynamicComponent();
                    orderReq.DynamicComponent.SetValue(internalKey, acct.InternalAcctId);
                    // Unlike the other risk queries, this one also sends the account's AcctID
                    // under the FutureStkID tag.
                    orderReq.DynamicComponent.SetValue(futureStkID, acct.AcctID);
                    QRYCommonQueryANS qryAns = RequestCenter.ReqCenter.Request<QRYCommonQueryANS>(orderReq, Cubic.Connection.Timeout.Short);
                    GetDataTable(qryAns);
                }
                catch (Exception e)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg(e, string.Format("期权行权指派欠资欠券查询错误，资金帐号{0}", acct.AcctID));
                }

            }
        }

    }
}
