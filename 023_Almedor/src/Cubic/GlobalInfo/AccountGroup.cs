/*
 * Queries the server for account groups and turns the reply into AccountGroup objects, with the
 * internal attribute letting the Cubic.Account assembly call the loader. Each group object holds a
 * GroupDetails list with one AccountGroup row per account. Each row repeats the group's id, name
 * and attribute, and adds its own account id, name and sequence number.
 */
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Cubic.Account")]

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// Serves as both group header and detail row: headers leave InternalAcctId and AcctName unset,
    /// rows leave GroupDetails null, and nothing here sets OrderRate, so it stays 0.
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
                // The request blocks until the reply arrives or the 15000 timeout passes.
                ans = RequestCenter.ReqCenter.Request<QRYAccountGroupANS>(new QRYAccountGroupREQ(), (Timeout)15000);
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so callers get the exception rather than an
                // empty or partial list.
                LogHelper.LogErrMsg(ex, "获取资金账号组异常：{0}", ex.ToString());
                throw;
            }

            // A reply without a group collection yields an empty list.
            if (ans.GroupAccountANSGroup != null)
            {
                AccountGroup newGroup;
                foreach (var group in ans.GroupAccountANSGroup)
                {
                    newGroup = new AccountGroup();
                    newGroup.AcctAttribute = (char)group.AcctAttribute;
                    // The id is converted to long first and then narrowed to int.
                    newGroup.GroupId = (int)(long)group.AcctGroupId;
                    newGroup.GroupName = (String)group.GroupName;
                    newGroup.SequenceNo = (int)group.SequenceNo;
                    // One row per account of the group, carrying the group's fields.
                    newGroup.GroupDetails = new List<AccountGroup>();
                    // A group whose detail collection is null keeps an empty list, never null.
                    if (group.GroupAccountDetailANSGroup != null)
                        foreach (var detail in group.GroupAccountDetailANSGroup)
                            newGroup.GroupDetails.Add(new AccountGroup
                            {
                                AcctAttribute = newGroup.AcctAttribute,
                                GroupId = newGroup.GroupId,
                                GroupName = newGroup.GroupName,
                                InternalAcctId = (long)detail.InternalAcctId,
                                AcctName = (String)detail.AcctName,
                                SequenceNo = (int)detail.SequenceNo
                            });

                    groups.Add(newGroup);
                }
            }

            // Groups and their rows keep the order of the reply.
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
        public List<AccountGroup> GroupDetails { get; private set; }
    }
}
