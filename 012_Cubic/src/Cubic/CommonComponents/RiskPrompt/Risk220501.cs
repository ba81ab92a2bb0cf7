/*
 * Fetches rows for risk query 222501 for every account that has IsLoginCheck set and an
 * AcctAttribute of 'F' or 'O'. It sends one request per account and appends each answer's rows to
 * RiskBase's DataSource through GetDataTable. RiskBase.GetRiskDatas calls this after loading the
 * columns and saves the collected rows afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using QUABETRO;
using Cubic.GlobalInfo;
using Cubic.Account;
using Cubic.Connection;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// 期权行权指派查询
    /// </summary>
    public class Risk220501 : RiskBase
    {

        /// <summary>
        /// The code passed here becomes RiskType. It serves as the data query code, as the key for
        /// the column request and as MSGTYPE in storage.
        /// </summary>
        public Risk220501()
            : base("222501")
        {

        }

        /// <summary>
        /// 获取风险数据
        /// </summary>
        protected override void GetRiskData()
        {
            List<AccountInfo> listAccts = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck && (x.AcctAttribute == 'F' || x.AcctAttribute == 'O')).ToList();
            foreach (AccountInfo acct in listAccts)
            {
                // Each account has its own try block, so a failed or timed-out request is logged
                // with that account's AcctID and the loop moves on to the next account.
                try
                {
                    Tag internalKey = (Tag)"InternalAcctId";
                    QRYCommonQueryREQ orderReq = new QRYCommonQueryREQ();
                    // This request uses ResultID "00", while the column request in
                    // RiskBase.GetColumns uses "02".
                    orderReq.ResultID = "00";
                    orderReq.QueryCode = this.RiskType;
                    orderReq.DynamicComponent = new DynamicComponent();
                    orderReq.DynamicComponent.SetValue(internalKey, acct.InternalAcctId);
                    QRYCommonQueryANS qryAns = RequestCenter.ReqCenter.Request<QRYCommonQueryANS>(orderReq, Cubic.Connection.Timeout.Short);

                    GetDataTable(qryAns);
                }
                catch (Exception e)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg(e, string.Format("期权行权指派查询错误，资金帐号{0}", acct.AcctID));
                }
            }

        }
    }
}
