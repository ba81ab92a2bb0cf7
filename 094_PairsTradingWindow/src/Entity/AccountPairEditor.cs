/*
 * Holds editable copies of an account pair's two accounts, its name and its sequence number. With
 * no Parent, the editor describes a new pair; with a Parent, it starts from that pair's current
 * values. Setters change only the editor and raise PropertyChanged, so nothing reaches the pair or
 * the server until Commit passes the editor to AccountPair.AddOrUpdate.
 */
using System;
using Cubic.Account;
using PairsTradingWindow.Core;

namespace PairsTradingWindow.Entity
{
    /// <summary>
    /// 交易帐户对修改器。
    /// </summary>
    public class AccountPairEditor : NotifyObject
    {
        /// <summary>
        /// 交易帐户对中的普通帐户。
        /// </summary>
        private SAccountInfo sAccount;

        /// <summary>
        /// 交易帐户对中的信用帐户。
        /// </summary>
        private CAccountInfo cAccount;

        /// <summary>
        /// 交易帐户对名称。
        /// </summary>
        private string name;

        /// <summary>
        /// 交易帐户对序号。
        /// </summary>
        private int sequenceNo;

        /// <summary>
        /// 被编辑的交易帐户对。
        /// </summary>
        internal readonly AccountPair Parent = null;

        /// <summary>
        /// 获取或设置交易帐户对中的普通帐户。
        /// </summary>
        public SAccountInfo SAccount
        {
            get
            {
                return this.sAccount;
            }
            set
            {
                this.sAccount = value;
                this.OnPropertyChanged("SAccount");
            }
        }

        /// <summary>
        /// 获取或设置交易帐户对中的信用帐户。
        /// </summary>
        public CAccountInfo CAccount
        {
            get
            {
                return this.cAccount;
            }
            set
            {
                this.cAccount = value;
                this.OnPropertyChanged("CAccount");
            }
        }

        /// <summary>
        /// 获取或设置交易帐户对的名称。
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// 获取或设置交易帐户对序号。
        /// </summary>
        public int SequenceNo
        {
            get
            {
                return this.sequenceNo;
            }
            set
            {
                this.sequenceNo = value;
                this.OnPropertyChanged("SequenceNo");
            }
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        internal AccountPairEditor()
        {
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="parent">需要被修改的交易帐户对。</param>
        internal AccountPairEditor(AccountPair parent)
        {
            // The parent must not be null, because its properties are read right away. Whether
            // Parent is set decides whether AddOrUpdate updates an existing pair or adds a new
            // one.
            this.Parent = parent;

            this.CAccount = this.Parent.CAccount;
            this.SAccount = this.Parent.SAccount;
            this.Name = this.Parent.Name;
            this.SequenceNo = this.Parent.SequenceNo;
        }

        /// <summary>
        /// 提交修改到服务器。
        /// </summary>
        /// <returns>成功返回true和对象，失败返回false和消息。</returns>
        internal Tuple<bool, AccountPair, string> Commit()
        {
            // When an editor with no Parent is committed, its Parent stays null even after
            // success. Committing the same editor again therefore sends another add request, and
            // the server returns a different pair.
            return AccountPair.AddOrUpdate(this);
        }
    }
}
