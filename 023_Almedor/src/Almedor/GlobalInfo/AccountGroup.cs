using QuadeRia.Common.Helpers;
using Cubic.Connection;
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// Properties have private setters, so records are only filled by GetAccountGroups.
    /// </summary>
    public class AccountGroup
    {
        /// <summary>
        /// 获取资金账号组信息
        /// </summary>
        internal static List<AccountGroup> GetAccountGroups()
        {
            List<AccountGroup> groups = new List<AccountGroup>();
            QRYAccountGroupANS ans = null;
            try
            {
                // Blocks for up to 15000 ms waiting for the reply.
                ans = RequestCenter.ReqCenter.Request<QRYAccountGroupANS>(new QRYAccountGroupREQ(), 15000);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "获取资金账号组异常：{0}", ex.ToString());
                // Rethrow keeps the original stack trace; callers get the failure after it is
                // logged.
                throw;
            }

            // If the request returned null instead of throwing, ans is null here and this
            // dereference throws NullReferenceException outside the logging catch.
            if (ans.GroupAccountQRYGroup != null)
            {
                AccountGroup newGroup;
                foreach (var group in ans.GroupAccountQRYGroup)
                {
                    newGroup = new AccountGroup();
                    // Each casted field must match the reply row's type; an incompatible value
                    // throws InvalidCastException and aborts the whole list.
                    newGroup.AcctAttribute = (char)group.AcctAttribute;
                    newGroup.InternalAcctId = (long)group.InternalAcctId;
                    newGroup.AcctName = (String)group.AcctName;
                    newGroup.GroupId = (int)group.GroupId;
                    newGroup.GroupName = (String)group.GroupName;
                    newGroup.OrderRate = (int)group.OrderRate;
                    newGroup.SequenceNo = (int)group.SequenceNo;

                    groups.Add(newGroup);
                }
            }

            return groups;
        }

        /// <summary>
        /// 组ID
        /// </summary>
        public int GroupId { get; private set; }
        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName { get; private set; }
        /// <summary>
        /// 资产单元ID
        /// </summary>
        public long InternalAcctId { get; private set; }
        /// <summary>
        /// 资产单元属性
        /// </summary>
        public char AcctAttribute { get; private set; }
        /// <summary>
        /// 报单频率
        /// </summary>
        public int OrderRate { get; private set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int SequenceNo { get; private set; }
        /// <summary>
        /// 资产单元名称
        /// </summary>
        public String AcctName { get; private set; }
    }
}
