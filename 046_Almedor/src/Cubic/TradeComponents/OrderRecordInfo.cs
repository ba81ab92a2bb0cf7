/*
 * Holds one order's quantity, price, original serial number and side. Only the knock quantity can
 * be set after construction, because every other setter is private.
 */
using QuadeRia.Common;

namespace Cubic.TradeComponents
{
    class OrderRecordInfo
    {
        long totalKnockQty;
        public long TotalKnockQty
        {
            get { return totalKnockQty; }
            set { totalKnockQty = value; }
        }

        long orderQty;
        public long OrderQty 
        { 
            get { return orderQty; }
            private set { orderQty = value; }
        }

        ExDouble orderPrice;
        public ExDouble OrderPrice 
        {
            get { return orderPrice; }
            private set { orderPrice = value; } 
        }

        long origSerialNo;
        public long OrigSerialNo 
        {
            get { return origSerialNo; }
            private set { origSerialNo = value; }
        }

        NorraBex.BuySell buyOrSell;
        public NorraBex.BuySell BuyOrSell 
        {
            get { return buyOrSell; }
            private set { buyOrSell = value; }
        }

        /// <summary>
        /// The order side comes in as a character and is stored as NorraBex.BuySell.
        /// </summary>
        internal OrderRecordInfo(long orderQty, long knockQty, ExDouble orderPrice, char bs, long origSerialNo)
        {
            OrderQty = orderQty;
            TotalKnockQty = knockQty;
            OrderPrice = orderPrice;
            OrigSerialNo = origSerialNo;
            // Only an uppercase 'B' means Buy. Any other character, including 'b' or '\0', becomes
            // Sell.
            if (bs == 'B')
                BuyOrSell = NorraBex.BuySell.Buy;
            else
                BuyOrSell = NorraBex.BuySell.Sell;
        }
    }
}
