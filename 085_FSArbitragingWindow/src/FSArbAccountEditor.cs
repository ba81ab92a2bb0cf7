/*
 * Holds an editable copy of an arbitrage pair's accounts and sequence number for UI binding,
 * raising PropertyChanged on each set. ArbAccount is set only by the copying constructor. Commit
 * passes the editor to FSArbAccount.AddOrUpdate, which reads these fields and applies them to the
 * shared set only on success.
 */
using System;
using System.ComponentModel;
using Cubic.Account;
using Cubic.GlobalInfo;
using FSArbMessages;
using System.Windows;

namespace FSArbitragingWindow
{
    public class FSArbAccountEditor: INotifyPropertyChanged
    {
        private SAccountInfo sAccount = null;
        private FAccountInfo fAccount = null;
        private long oriStockInternalAcctid = 0;
        private int _SequenceNo;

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
            get { return fAccount; }
            set 
            { 
                fAccount = value;
                OnPropertyChanged("FAccount");
            }
        }

        public long OriStockInternalAcctid
        {
            get { return oriStockInternalAcctid; }
            set 
            { 
                oriStockInternalAcctid = value;
                OnPropertyChanged("OriStockInternalAcctid");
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

        internal readonly FSArbAccount ArbAccount = null;                           //NOTE : null is for adding; not null is for modifying

        /// <summary>
        /// Leaves ArbAccount null, so Commit adds a new pair; FAccount and SAccount must be set
        /// first.
        /// </summary>
        internal FSArbAccountEditor()
        {

        }

        /// <summary>
        /// Copies the account's current values so edits stay on the editor until Commit.
        /// OriStockInternalAcctid takes the stock InternalAcctId at this moment, and AddOrUpdate
        /// sends it as AttachInternalAcctId even if SAccount is changed later.
        /// </summary>
        internal FSArbAccountEditor(FSArbAccount arbAccount)
        {
            ArbAccount = arbAccount;
            this.FAccount = arbAccount.FAccount;
            this.OriStockInternalAcctid = arbAccount.SAccount.InternalAcctId;
            this.SAccount = arbAccount.SAccount;
            this.SequenceNo = arbAccount.SequenceNo;
        }

        /// <summary>
        /// On failure the wrapped account is not modified and the editor keeps its values.
        /// </summary>
        internal Tuple<bool, FSArbAccount, string> Commit()
        {
            return FSArbAccount.AddOrUpdate(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
