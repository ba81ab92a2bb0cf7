/*
 * Pairs a buy-side and a sell-side OPositionRecord for one contract and exposes the sum of their
 * FloatPnl values as FloatPL. Each leg setter swaps in a fresh EventWrapper that listens to the
 * leg while reaching the pair only through a WeakReference. The pair re-raises a leg's
 * PositionChanged, and a leg property change named FloatPL triggers a recompute of the sum.
 * Dispose detaches both wrappers; the pair has no key and ignores pushed holding updates.
 */
using System;

namespace Cubic.Account.Position
{
    public sealed class OBSPositionRecord:PositionRecordBase,IDisposable
    {
        #region  变量
        /// <summary>
        /// Cached sum of both legs' FloatPnl, written only by SetFloatPL.
        /// </summary>
        private double _FloatPL;
        private EventWrapper BRecordEventWrapper = null;
        private OPositionRecord _OBPositionRecord = null;
        private EventWrapper SRecordEventWrapper = null;
        private OPositionRecord _OSPositionRecord = null;
        #endregion

        #region 初始化

        internal OBSPositionRecord(string stkID, char exchID, string regID, AccountInfo acctid)
            : base(stkID, exchID, regID,acctid)
        {

        }

        #endregion

        #region 属性

        public double FloatPL
        {
            get { return _FloatPL; }
            // Raises PropertyChanged on every write, changed or not.
            set
            {
                _FloatPL = value;
                OnPropertyChanged("FloatPL"); 
            }
        }
        /// <summary>
        /// 买持仓
        /// </summary>
        public OPositionRecord OBPositionRecord
        {
            get { return _OBPositionRecord; }
            internal set
            {
                // Detaching the old wrapper first stops the replaced leg from updating this pair;
                // a null value simply leaves the buy leg empty.
                if (BRecordEventWrapper != null)
                {
                    BRecordEventWrapper.Dispose();
                    BRecordEventWrapper = null;
                }

                _OBPositionRecord = value;
                if (_OBPositionRecord != null)
                {
                    BRecordEventWrapper = new EventWrapper(_OBPositionRecord, this);
                }
                OnPropertyChanged("OBPositionRecord");
                // Recomputed at once so FloatPL includes the new leg immediately.
                SetFloatPL();
            }
        }
        /// <summary>
        /// 卖持仓
        /// </summary>
        public OPositionRecord OSPositionRecord
        {
            get { return _OSPositionRecord; }
            internal set
            {
                if (SRecordEventWrapper != null)
                {
                    SRecordEventWrapper.Dispose();
                    SRecordEventWrapper = null;
                }

                _OSPositionRecord = value;
                if (_OSPositionRecord != null)
                {
                    SRecordEventWrapper = new EventWrapper(_OSPositionRecord, this);
                }
                OnPropertyChanged("OSPositionRecord");
                SetFloatPL();
            }
        }

        #endregion

        #region override

        /// <summary>
        /// The pair has no key of its own; callers get null.
        /// </summary>
        public override PositionKeyBase GetKey()
        {
            return null;
        }

        /// <summary>
        /// Absent legs add nothing: buy FloatPnl 80 and sell 25 give 105, and with no legs set
        /// FloatPL becomes 0.
        /// </summary>
        protected override void SetFloatPL()
        {
            double _floatpl = 0;
            if (_OBPositionRecord != null)
            {
                _floatpl = _floatpl + _OBPositionRecord.FloatPnl;
            }

            if (_OSPositionRecord != null)
            {
                _floatpl = _floatpl + _OSPositionRecord.FloatPnl;
            }

            FloatPL = _floatpl;
        }

        /// <summary>
        /// Returns false without reading RTS; this pair is driven only by its legs.
        /// </summary>
        internal override bool Update(Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS)
        {
            return false;
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Unsubscribes both wrappers but keeps the leg references; repeated calls do nothing more.
        /// </summary>
        public void Dispose()
        {
            if (BRecordEventWrapper != null)
            {
                BRecordEventWrapper.Dispose();
                BRecordEventWrapper = null;
            }

            if (SRecordEventWrapper != null)
            {
                SRecordEventWrapper.Dispose();
                SRecordEventWrapper = null;
            }
        }

        #endregion

        #region 类

        /// <summary>
        /// Attaches to one leg's events and forwards them to the owner. It reaches the owner
        /// through a WeakReference so the leg's event lists do not keep the owner alive.
        /// </summary>
        private class EventWrapper : IDisposable
        {
            private OPositionRecord Record = null;
            private WeakReference BSRecord = null;
            public EventWrapper(OPositionRecord record, OBSPositionRecord bsrecord)
            {
                Record = record;
                BSRecord = new WeakReference(bsrecord);
                Record.PositionChanged += new EventHandler<PositionChangeArgs>(OPositionRecord_PositionChgEvent);
                Record.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OPositionRecord_PropertyChanged);
            }

            private void OPositionRecord_PositionChgEvent(object sender, PositionChangeArgs e)
            {
                // When the owner has been collected, the wrapper unsubscribes itself on the leg's
                // next position change.
                OBSPositionRecord bsrecord = BSRecord.Target as OBSPositionRecord;
                if (bsrecord != null)
                {
                    bsrecord.OnPositionChanged(false);
                }
                else
                {
                    Dispose();
                }
            }

            private void OPositionRecord_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Only a property named FloatPL triggers a recompute, and nothing is disposed here
                // if the owner is gone.
                if (e.PropertyName == "FloatPL")
                {
                    OBSPositionRecord bsrecord = BSRecord.Target as OBSPositionRecord;
                    if (bsrecord != null)
                    {
                        bsrecord.SetFloatPL();
                    }
                    
                }
            }

            #region IDisposable 成员

            public void Dispose()
            {
                if (Record != null)
                {
                    // A new delegate removes the earlier one because delegates compare equal on
                    // target and method.
                    Record.PositionChanged -= new EventHandler<PositionChangeArgs>(OPositionRecord_PositionChgEvent);
                    Record.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OPositionRecord_PropertyChanged);
                    Record = null;
                }
                if (BSRecord != null)
                {
                    BSRecord = null;
                }
            }

            #endregion
        }

        #endregion
    }
}
