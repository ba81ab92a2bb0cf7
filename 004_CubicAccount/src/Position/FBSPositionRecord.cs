/*
 * Pairs a buy-side and a sell-side FPositionRecord for one contract and exposes the sum of their
 * real-time profit as FloatPL. Assigning a leg through its setter disposes that leg's previous
 * EventWrapper and attaches a new one. The wrapper listens to the leg while holding the pair only
 * through a weak reference. When a leg raises PositionChanged, the pair raises its own, and when a
 * leg reports RealTimePnl changed, the pair recomputes FloatPL. Dispose detaches both wrappers;
 * the pair has no key and ignores pushed holding updates.
 */
using System;

namespace Cubic.Account.Position
{
    public sealed class FBSPositionRecord : PositionRecordBase, IDisposable
    {
        #region  变量
        /// <summary>
        /// Sum of both legs' RealTimePnl, as last computed by SetFloatPL.
        /// </summary>
        private double _FloatPL;
        private EventWrapper BRecordEventWrapper = null;
        private FPositionRecord _FBPositionRecord = null;
        private EventWrapper SRecordEventWrapper = null;
        private FPositionRecord _FSPositionRecord = null;
        #endregion

        #region 初始化

        internal FBSPositionRecord(string stkID, char exchID, string regID, AccountInfo acctid)
            : base(stkID, exchID, regID,acctid)
        {

        }

        #endregion

        #region 属性

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public double FloatPL
        {
            get { return _FloatPL; }
            set
            {
                _FloatPL = value;
                OnPropertyChanged("FloatPL");
            }
        }
        /// <summary>
        /// 买持仓
        /// </summary>
        public FPositionRecord FBPositionRecord
        {
            get { return _FBPositionRecord; }
            internal set
            {
                // The old wrapper is detached first so the replaced leg stops driving this pair;
                // assigning null leaves the buy leg empty.
                if (BRecordEventWrapper != null)
                {
                    BRecordEventWrapper.Dispose();
                    BRecordEventWrapper = null;
                }

                _FBPositionRecord = value;
                if (_FBPositionRecord != null)
                {
                    BRecordEventWrapper = new EventWrapper(_FBPositionRecord, this);
                }
                OnPropertyChanged("FBPositionRecord");
                // Recomputed at once so FloatPL reflects the new leg without waiting for its next
                // event.
                SetFloatPL();
            }
        }
        /// <summary>
        /// 卖持仓
        /// </summary>
        public FPositionRecord FSPositionRecord
        {
            get { return _FSPositionRecord; }
            internal set
            {
                if (SRecordEventWrapper != null)
                {
                    SRecordEventWrapper.Dispose();
                    SRecordEventWrapper = null;
                }

                _FSPositionRecord = value;
                if (_FSPositionRecord != null)
                {
                    SRecordEventWrapper = new EventWrapper(_FSPositionRecord, this);
                }
                OnPropertyChanged("FSPositionRecord");
                SetFloatPL();
            }
        }
        #endregion

        #region override

        /// <summary>
        /// The pair has no key of its own and returns null.
        /// </summary>
        public override PositionKeyBase GetKey()
        {
            return null;
        }

        /// <summary>
        /// Missing legs count as zero. With buy RealTimePnl 150 and sell -40 the result is 110;
        /// with only the buy leg set it is 150.
        /// </summary>
        protected override void SetFloatPL()
        {
            double _floatpl = 0;
            if (_FBPositionRecord != null)
            {
                _floatpl = _floatpl + _FBPositionRecord.RealTimePnl;
            }

            if (_FSPositionRecord != null)
            {
                _floatpl = _floatpl + _FSPositionRecord.RealTimePnl;
            }

            FloatPL = _floatpl;
        }

        /// <summary>
        /// Pushed detail items are not applied here; the pair changes only through its leg setters,
        /// and false reports no change.
        /// </summary>
        internal override bool Update(Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS)
        {
            return false;
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Detaches both wrappers but keeps the leg references; a second call does nothing further.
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
        /// Subscribes to one leg's events and forwards them to the owning pair. It holds the pair
        /// through a WeakReference so the leg's event lists do not keep the pair alive.
        /// </summary>
        private class EventWrapper : IDisposable
        {
            private FPositionRecord Record = null;
            private WeakReference BSRecord = null;
            public EventWrapper(FPositionRecord record, FBSPositionRecord bsrecord)
            {
                Record = record;
                BSRecord = new WeakReference(bsrecord);
                Record.PositionChanged += new EventHandler<PositionChangeArgs>(FPositionRecord_PositionChgEvent);
                Record.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(FPositionRecord_PropertyChanged);
            }

            private void FPositionRecord_PositionChgEvent(object sender, PositionChangeArgs e)
            {
                // If the pair has been collected, the wrapper unsubscribes itself on the leg's
                // next position change.
                FBSPositionRecord bsrecord = BSRecord.Target as FBSPositionRecord;
                if (bsrecord != null)
                {
                    bsrecord.OnPositionChanged(false);
                }
                else
                {
                    Dispose();
                }
            }

            /// <summary>
            /// Only RealTimePnl changes matter here, and unlike the position-change handler this
            /// one disposes nothing when the pair is gone.
            /// </summary>
            private void FPositionRecord_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "RealTimePnl")
                {
                    FBSPositionRecord bsrecord = BSRecord.Target as FBSPositionRecord;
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
                    // Removing with a new delegate works because delegates compare equal on target
                    // and method.
                    Record.PositionChanged -= new EventHandler<PositionChangeArgs>(FPositionRecord_PositionChgEvent);
                    Record.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(FPositionRecord_PropertyChanged);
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
