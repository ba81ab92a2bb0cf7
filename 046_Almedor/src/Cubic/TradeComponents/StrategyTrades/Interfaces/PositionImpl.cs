/*
 * Adapts one of three account position record types to the PositionBase contract used by strategy
 * trading code. Each constructor stores one record, and both getters probe the fields in a fixed
 * order and forward the quantity from whichever record is present.
 */
using StrategyTrade.Interfaces;
using Cubic.Account.Position;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    class PositionImpl : PositionBase
    {
        /// <summary>
        /// Each constructor sets exactly one of these three fields and leaves the other two null.
        /// </summary>
        private SPositionRecord SPositionRecord;
        private FPositionRecord FPositionRecord;
        private OPositionRecord OPositionRecord;

        public PositionImpl(SPositionRecord apb)
        {
            this.SPositionRecord = apb;
        }

        public PositionImpl(FPositionRecord apb)
        {
            this.FPositionRecord = apb;
        }

        public PositionImpl(OPositionRecord apb)
        {
            this.OPositionRecord = apb;
        }

        public override long RealTimePositionQty
        {
            get 
            {
                // The order is SPositionRecord, then FPositionRecord, then OPositionRecord. If the
                // constructor was given null, no branch matches and the getter returns 0.
                if (this.SPositionRecord != null)
                {
                    return this.SPositionRecord.RealTimePositionQty; 
                } 
                else if (this.FPositionRecord != null)
                {
                    return this.FPositionRecord.RealTimePositionQty; 
                }
                else if (this.OPositionRecord != null)
                {
                    return this.OPositionRecord.RealTimePositionQty;
                }
                return 0;
            }
        }

        public override long UsableQty
        {
            get
            {
                // This getter uses the same probe order and zero fallback as RealTimePositionQty,
                // so both quantities come from the same record.
                if (this.SPositionRecord != null)
                {
                    return this.SPositionRecord.UsableQty;
                }
                else if (this.FPositionRecord != null)
                {
                    return this.FPositionRecord.UsableQty;
                }
                else if (this.OPositionRecord != null)
                {
                    return this.OPositionRecord.UsableQty;
                }
                return 0;
            }
        }
    }
}
