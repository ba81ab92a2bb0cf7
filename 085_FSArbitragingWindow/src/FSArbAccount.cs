/*
 * Keeps a process-wide sorted set of futures/stock arbitrage account pairs and mirrors changes to
 * them on a server. The static constructor loads the pairs once by request. AddOrUpdate (reached
 * through an editor's Commit) and Remove each send a SETFSArbAccountREQ holding one item with an
 * UpdateFlag. They change the local set only after a success reply, then raise AccountChanged with
 * 'A', 'U' or 'D'. The set is ordered and deduplicated by futures AcctID then stock AcctID, so
 * that key must not change while an account is in the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cubic.Account;
using Cubic.GlobalInfo;
using FSArbMessages;

using QUABETRO;
using System.Collections.ObjectModel;
using System.Windows;

using Protocol;
using System.ComponentModel;

namespace FSArbitragingWindow
{
    public class FSArbAccount : INotifyPropertyChanged
    {
        /// <summary>
        /// Ordering and equality come from FSArbAccountComparer, so a second account with the same
        /// futures and stock AcctID pair is not added, because SortedSet.Add returns false for it.
        /// </summary>
        private static readonly System.Collections.Generic.SortedSet<FSArbAccount> MyAccounts 
            = new System.Collections.Generic.SortedSet<FSArbAccount>(FSArbAccountComparer.Instance);

        private SAccountInfo sAccount;
        private FAccountInfo fAccount;
        /// <summary>
        /// Stock InternalAcctId recorded when the pair is loaded or added.
        /// </summary>
        private long oriStockInternalAcctId;
        private int _SequenceNo;

        public static ReadOnlyCollection<FSArbAccount> Accounts
        {
            get
            {
                lock (((System.Collections.ICollection)MyAccounts).SyncRoot)
                {
                    // Returns a snapshot copy, so callers can enumerate it while the set changes;
                    // adds or removes made later do not show up in a list already returned.
                    return MyAccounts.ToList().AsReadOnly();
                }
            }
        }

        #region "初始化"

        /// <summary>
        /// Runs once, on first use of the type. A failed or timed-out request is logged instead of
        /// thrown, which leaves the set empty. A pair is kept only if both its futures and stock
        /// accounts resolve in AccountCenter; otherwise it is skipped without notice.
        /// </summary>
        static FSArbAccount()
        {
            FSArbMessages.QRYFSArbAccountANS answer = null;
            try
            {
                answer = Cubic.Business.BusinessCenter.RequestCenter.Request(new QRYFSArbAccountREQ(), Cubic.Connection.Timeout.Short) as QRYFSArbAccountANS;
            }
            catch (Exception err)
            {
                GlobalInfo.PlatformProxy.LogErrMsg(err,"获取期现套利账号异常：{0}",err.ToString());
            }

            if (answer != null && answer.QueryFSArbAccountGroup != null)
            {
                
                foreach (QRYFSArbAccountANS.QueryFSArbAccount.QueryFSArbAccountItem accountItem in answer.QueryFSArbAccountGroup)
                {
                    FAccountInfo futureAccount = AccountCenter.Instance.GetAccount<FAccountInfo>(accountItem.FutureInternalAcctId);
                    SAccountInfo stockAccount = AccountCenter.Instance.GetAccount<SAccountInfo>(accountItem.StockInternalAcctId);
                    if (futureAccount != null && stockAccount != null)
                    {
                        // SequenceNo is cast to int here, so the reply's value must fit the int
                        // range.
                        MyAccounts.Add(new FSArbAccount()
                        {
                            FAccount = futureAccount,
                            OriStockInternalAcctId = stockAccount.InternalAcctId,
                            SAccount = stockAccount,
                            SequenceNo = (int)accountItem.SequenceNo
                        });
                    }
                }

            }

        }

        #endregion


        #region "增加或修改"

        /// <summary>
        /// Returns (success, account, message). Editor.ArbAccount picks the mode: null sends
        /// UpdateFlag '0' to add, and non-null sends '2' with AttachInternalAcctId set to the stock
        /// id the editor captured, so the pair is named as it was before the edit. The editor's
        /// FAccount and SAccount must be non-null, because their ids and names are read directly.
        /// </summary>
        internal static Tuple<bool, FSArbAccount, string> AddOrUpdate(FSArbAccountEditor editor)
        {
            string resultStringForMessageBox = null;                       //用于提示修改或增加结果

            if (editor == null)
            {
                resultStringForMessageBox = "修改的对象为空。";
                return new Tuple<bool, FSArbAccount, string>(false, null, resultStringForMessageBox);
            }

            SETFSArbAccountREQ REQ = new SETFSArbAccountREQ();
            REQ.FSArbAccountGroup = new SETFSArbAccountREQ.FSArbAccount();

            SETFSArbAccountREQ.FSArbAccount.FSArbAccountItem setFSArbAccountitem =
                new SETFSArbAccountREQ.FSArbAccount.FSArbAccountItem();                 //NOTE  修改和增加用一个消息格式

            //NOTE 先判断是增加还是修改捏
            if (editor.ArbAccount != null)     //不为Null 修改
            {

                setFSArbAccountitem.UpdateFlag = '2';                        //0为增加，1位删除，2位修改，8位启用 ，9为禁用

                setFSArbAccountitem.AttachInternalAcctId = editor.OriStockInternalAcctid;                       //原来的股票套利账号的AttachInternalAcctid
            }
            else
            {
                //Null 增加一个套利账户
                setFSArbAccountitem.UpdateFlag = '0';

            }

            //期货账户名称和internalacctid，股票账户名称和internalacctid
            setFSArbAccountitem.FutureInternalAcctId = editor.FAccount.InternalAcctId;
            setFSArbAccountitem.StockInternalAcctId = editor.SAccount.InternalAcctId;
            setFSArbAccountitem.StockAcctName = editor.SAccount.AcctName;
            setFSArbAccountitem.FutureAcctName = editor.FAccount.AcctName;
            setFSArbAccountitem.SequenceNo = editor.SequenceNo;


            REQ.FSArbAccountGroup.Items.Add(setFSArbAccountitem);

            SETFSArbAccountANS resultmsg = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(REQ, Cubic.Connection.Timeout.Short) as SETFSArbAccountANS;

            if (resultmsg != null)
            {
                // A reply with no ErrorMessage counts as success, the same as an explicit SUCCESS
                // code.
                if (resultmsg.ErrorMessage == null || resultmsg.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                {
                    FSArbAccount newacct=null;
                    if (editor.ArbAccount == null)
                    {
                        newacct = new FSArbAccount();
                        newacct.SAccount = editor.SAccount;
                        newacct.FAccount = editor.FAccount;
                        newacct.SequenceNo = editor.SequenceNo;
                        newacct.OriStockInternalAcctId = editor.SAccount.InternalAcctId;

                        MyAccounts.Add(newacct);
                        OnAccountChanged(newacct, 'A');

                        resultStringForMessageBox = "添加成功！";
                    }
                    else
                    {
                        newacct = editor.ArbAccount;
                        // The account is removed before its accounts change and added again
                        // afterwards, because the set finds it by the futures/stock AcctID key.
                        // Changing the key in place would leave it in the wrong position, and a
                        // later Remove could not find it.
                        MyAccounts.Remove(newacct);
                        newacct.SAccount = editor.SAccount;
                        newacct.FAccount = editor.FAccount;
                        newacct.SequenceNo = editor.SequenceNo;
                        MyAccounts.Add(newacct);

                        OnAccountChanged(newacct, 'U');
                        resultStringForMessageBox = "修改成功！";
                    }

                    return new Tuple<bool, FSArbAccount, string>(true, newacct, resultStringForMessageBox);
                }

            }

            //NOTE: 以下为出错处理
            if (resultmsg == null)
            {
                resultStringForMessageBox = "收到的应答消息为空。";
            }
            else
            {
                // A reply reaching this point had a non-null ErrorMessage whose code was not
                // SUCCESS, so ErrMsg can be read.
                resultStringForMessageBox = resultmsg.ErrorMessage.ErrMsg;
            }

            return new Tuple<bool, FSArbAccount, string>(false, null, resultStringForMessageBox);

        }

        #endregion

        internal static event EventHandler<AccountChangedEventArgs> AccountChanged;
    
        /// <summary>
        /// The account is both the sender and the payload; the change type is 'A' for added, 'U'
        /// for updated and 'D' for deleted.
        /// </summary>
        private static void OnAccountChanged(FSArbAccount account,char changedtype)
        {
            if (AccountChanged == null)
            {
                return;
            }

            AccountChanged(account, new AccountChangedEventArgs(account,changedtype));
        }

        public SAccountInfo SAccount
        {
            get
            {
                return sAccount;
            }
            set
            {
                sAccount = value;
                OnPropertyChanged("SAccount");
            }
        }

        public FAccountInfo FAccount
        {
            get
            {
                return fAccount;
            }
            set
            {
                fAccount = value;
                OnPropertyChanged("FAccount");
            }
        }

        public long OriStockInternalAcctId
        {
            get
            {
                return oriStockInternalAcctId;
            }
            set
            {
                oriStockInternalAcctId = value;
                OnPropertyChanged("OriStockInternalAcctId");
            }
        }

        public int SequenceNo
        {
            get { return _SequenceNo; }
            set
            {
                _SequenceNo = value;
                OnPropertyChanged("SequenceNo");
            }
        }

        /// <summary>
        /// Private, so instances come only from the static load and from AddOrUpdate; other code
        /// edits through GetEditor.
        /// </summary>
        private FSArbAccount()
        {

        }

        private void Update(FSArbAccountEditor editor)
        {
            SAccount = editor.SAccount;
            FAccount = editor.FAccount;
            SequenceNo = editor.SequenceNo;
        }

        internal FSArbAccountEditor GetEditor()
        {
            return new FSArbAccountEditor(this);
        }

        /// <summary>
        /// Sends UpdateFlag '1' for this pair, naming it by its current futures and stock ids and
        /// names. On success it drops the account from the set and raises 'D'. With no reply or an
        /// error code it returns false and leaves the set unchanged.
        /// </summary>
        internal bool Remove()  
        {
            SETFSArbAccountREQ REQ = new SETFSArbAccountREQ();
            REQ.FSArbAccountGroup = new SETFSArbAccountREQ.FSArbAccount();

            SETFSArbAccountREQ.FSArbAccount.FSArbAccountItem setFSArbAccountitem =
                new SETFSArbAccountREQ.FSArbAccount.FSArbAccountItem();

            //期货账户名称和internalacctid，股票账户名称和internalacctid
            setFSArbAccountitem.FutureInternalAcctId = this.FAccount.InternalAcctId;
            setFSArbAccountitem.StockInternalAcctId = this.SAccount.InternalAcctId;
            setFSArbAccountitem.FutureAcctName = this.FAccount.AcctName;
            setFSArbAccountitem.StockAcctName = this.SAccount.AcctName;
            setFSArbAccountitem.UpdateFlag = '1';                        //0为增加，1位删除，2位修改，8位启用 ，9为禁用

            REQ.FSArbAccountGroup.Items.Add(setFSArbAccountitem);                      //NOTE 注意将消息一个item加到 组消息中去 

            SETFSArbAccountANS resultmsg
                = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(REQ, Cubic.Connection.Timeout.Short) as SETFSArbAccountANS;

            if (resultmsg != null)
            {
                if (resultmsg.ErrorMessage == null ||
                    resultmsg.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                {
                    MyAccounts.Remove(this);
                    OnAccountChanged(this, 'D');
                    return true;
                }

            }

            return false;
        }

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Orders by futures AcctID, then by stock AcctID, with nulls first. Two accounts with
        /// equal ids compare as 0 and count as the same element in the set. Non-null arguments must
        /// have non-null FAccount and SAccount.
        /// </summary>
        private class FSArbAccountComparer : IComparer<FSArbAccount>
        {
            private FSArbAccountComparer()
            {
            }

            public int Compare(FSArbAccount x, FSArbAccount y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x == null)
                {
                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                if (x.FAccount.AcctID != y.FAccount.AcctID)
                {
                    return x.FAccount.AcctID.CompareTo(y.FAccount.AcctID);
                }
                
                return x.SAccount.AcctID.CompareTo(y.SAccount.AcctID);
    
            }

            internal static readonly FSArbAccountComparer Instance = new FSArbAccountComparer();

        }

    }

    



}
