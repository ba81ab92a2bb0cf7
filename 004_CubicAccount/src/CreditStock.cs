/*
 * Holds the collateral settings of one security for a credit account. Its identity is the market,
 * code, internal account id and third-party id, all fixed once the object is built. Rate and flag
 * properties can be set only inside the assembly, and each setter raises PropertyChanged with the
 * property's name. Quote data is looked up from QuotationCenter on the first read of Symbol and
 * then cached. Equality and hashing both use the same four identity fields, so instances work as
 * keys in hash-based collections.
 */
using System;
using System.ComponentModel;
using Cubic.Quotation;

namespace Cubic.Account {
    /// <summary>
    /// 融资融券抵押券信息
    /// </summary>
    public sealed class CreditStock : INotifyPropertyChanged {
        /// <summary>
        /// Cached quote. It stays null until Symbol is first read.
        /// </summary>
        private SymbolBase symbol;

        private double creditShareMarginRate;
        private Int16 creditShareFlag;

        private double creditCashMarginRate;
        private Int16 creditCashFlag;

        private double creditAssureRate;
        private Int16 creditAssureFlag;

        #region Creator

        /// <summary>
        /// Only code in this assembly can create instances. The four identity values can't change
        /// afterwards because their setters are private.
        /// </summary>
        internal CreditStock(char exchid, string stkid,
                             Int64 internalAcctId, string thirdSystemId) {
            ExchID          = exchid;
            StkID           = stkid;
            InternalAcctId  = internalAcctId;
            ThirdSystemId   = thirdSystemId;
        }

        #endregion Creator

        #region Properties

        /// <summary>
        /// 证券市场
        /// </summary>
        public char ExchID { get; private set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkID { get; private set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public Int64 InternalAcctId { get; private set; }

        /// <summary>
        /// 第三方账号
        /// </summary>
        public string ThirdSystemId { get; private set; }
        
        /// <summary>
        /// 证券行情
        /// </summary>
        public SymbolBase Symbol {
            get {
                // If GetSymbol returns null, the field stays null and the lookup runs again on the
                // next read.
                if(symbol == null) {
                    // The lookup key is the market char followed by the code, so exchid 'X' and
                    // stkid "123" give "X123".
                    symbol = QuotationCenter.QuotCenter.GetSymbol(
                        string.Format("{0}{1}", ExchID, StkID));
                }
                return symbol;
            }
        }

        /// <summary>
        /// 担保品折算率 - 融券
        /// </summary>
        public double CreditShareMarginRate {
            get { return creditShareMarginRate; }
            internal set {
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                creditShareMarginRate = value;
                OnPropertyChanged("CreditShareMarginRate");
            }
        }

        /// <summary>
        /// 担保品折算率 - 融券
        /// 0 - 不充许做保证金
        /// 1 - 折算
        /// 2 - 全额
        /// </summary>
        public Int16 CreditShareFlag {
            get { return creditShareFlag; }
            internal set {
                creditShareFlag = value;
                OnPropertyChanged("CreditShareFlag");
            }
        }

        /// <summary>
        /// 担保品折算率 - 融资
        /// </summary>
        public double CreditCashMarginRate {
            get { return creditCashMarginRate; }
            internal set {
                creditCashMarginRate = value;
                OnPropertyChanged("CreditCashMarginRate");
            }
        }

        /// <summary>
        /// 担保品折算率 - 融资
        /// 0 - 不充许做保证金
        /// 1 - 折算
        /// 2 - 全额
        /// </summary>
        public Int16 CreditCashFlag {
            get { return creditCashFlag; }
            internal set {
                creditCashFlag = value;
                OnPropertyChanged("CreditCashFlag");
            }
        }

        /// <summary>
        /// 清算担保品折算率
        /// </summary>
        public double CreditAssureRate {
            get { return creditAssureRate; }
            internal set {
                creditAssureRate = value;
                OnPropertyChanged("CreditAssureRate");
            }
        }

        /// <summary>
        /// 清算担保品折算率
        /// 0 - 不充许做保证金
        /// 1 - 折算
        /// 2 - 全额
        /// </summary>
        public Int16 CreditAssureFlag {
            get { return creditAssureFlag; }
            internal set {
                creditAssureFlag = value;
                OnPropertyChanged("CreditAssureFlag");
            }
        }

        #endregion Properties

        #region Override Methods

        public override int GetHashCode() {
            // Hashes the joined string forms of the four identity fields, which keeps the hash
            // consistent with Equals. Different combinations can join to the same text, but that
            // only causes a collision, because Equals still compares each field separately.
            return string.Concat(ExchID, StkID,
                                 InternalAcctId, ThirdSystemId).GetHashCode();
        }

        public override bool Equals(object obj) {
            // A null argument or one that is not a CreditStock becomes null after the cast, so the
            // typed overload returns false.
            return Equals(obj as CreditStock);
        }

        #endregion Override Methods

        #region Method

        /// <summary>
        /// 两个对象是否相同
        /// </summary>
        /// <param name="obj">另外一个对象引用</param>
        /// <returns>true - 相同, false - 不同</returns>
        public bool Equals(CreditStock obj) {
            if(obj == null) {
                return false;
            }

            // String == compares by value, so two separately built objects with the same identity
            // are equal.
            return ExchID == obj.ExchID && StkID == obj.StkID &&
                InternalAcctId == obj.InternalAcctId &&
                ThirdSystemId == obj.ThirdSystemId;
        }

        #endregion Method

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name) {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't turn the call into a null invocation.
            PropertyChangedEventHandler eh = PropertyChanged;
            if(eh != null) {
                eh(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion INotifyPropertyChanged 成员
    }
}
