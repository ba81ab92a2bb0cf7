/*
 * Holds the plain types of the bank-securities transfer window. SaveFetchFlag is backed by short
 * so its values match the messages' field; for example, 1 is bank to securities. BankModel is a
 * plain record of one bank. TransferDetail holds one transfer. Only the properties that may change
 * after the row is listed notify the view.
 */
using System;
using System.ComponentModel;

namespace Cubic.BankSecuritiesTransferWindow
{
    /// <summary>存取标志 (SaveFetchFlag of the bank transfer messages).</summary>
    public enum SaveFetchFlag : short
    {
        /// <summary>银行转证券</summary>
        Transfer_ToBrokerage = 1,
        /// <summary>证券转银行</summary>
        Transfer_FromBrokerage = 2,
        /// <summary>查询银行余额</summary>
        CheckBalance = 3
    }

    /// <summary>Which passwords (and whether the amount) the confirmation dialog asks for.</summary>
    public enum PasswdType
    {
        AcctPasswd,
        BankPasswd,
        BankPasswdAndAmt,
        NoBankPasswd
    }

    /// <summary>One bank of the account (QRYBankAccountANS).</summary>
    public class BankModel
    {
        public string BankId { get; set; }
        public string BankName { get; set; }
        public string BankAccountId { get; set; }
    }

    /// <summary>One transfer of today (QRYBankTransOrderANS), updated by TRDBankTransExecutionANS pushes.</summary>
    public class TransferDetail : INotifyPropertyChanged
    {
        /// <summary>
        /// These query fields are plain auto-properties with no notification. Set them before the
        /// row is shown, because later changes won't reach the view.
        /// </summary>
        public string BankName { get; set; }
        public string CurrencyID { get; set; }
        public double? OrderAmt { get; set; }
        /// <summary>
        /// This holds the raw short, not the enum. Compare it with a cast, for example
        /// (short)Cubic.BankSecuritiesTransferWindow.SaveFetchFlag.Transfer_FromBrokerage, which is
        /// 2.
        /// </summary>
        public short SaveFetchFlag { get; set; }
        public short Sponsor { get; set; }
        public DateTime OrderTime { get; set; }
        public long OrigSerialNo { get; set; }

        private string contractNo;
        /// <summary>
        /// Only ContractNo, TransStatus, BankBalance and Memo raise PropertyChanged when they are
        /// set.
        /// </summary>
        public string ContractNo { get { return contractNo; } set { contractNo = value; OnPropertyChanged("ContractNo"); } }

        private int transStatus;
        public int TransStatus { get { return transStatus; } set { transStatus = value; OnPropertyChanged("TransStatus"); } }

        private double bankBalance;
        public double BankBalance { get { return bankBalance; } set { bankBalance = value; OnPropertyChanged("BankBalance"); } }

        private string memo;
        public string Memo { get { return memo; } set { memo = value; OnPropertyChanged("Memo"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so a subscriber leaving between the check
            // and the call can't make it null.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
