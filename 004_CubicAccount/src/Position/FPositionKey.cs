/*
 * Identifies one futures position by exchange, contract, delivery region, buy/sell side and hedge
 * flag. Value equality over all five fields lets it serve as a lookup key.
 */
using Cubic.Account;

namespace Cubic.Account.Position
{
    /// <summary>
    /// 期货账号下的合约持仓主键
    /// </summary>
    public class FPositionKey : PositionKeyBase
    {
        #region 属性

        /// <summary>
        /// 合约交易所代码
        /// </summary>
        public char ExchID { get; private set; }
        /// <summary>
        /// 合约ID
        /// </summary>
        public string StkID { get; private set; }
        /// <summary>
        /// 合约的交收地
        /// </summary>
        public string RegID { get; private set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType { get; private set; }
        /// <summary>
        /// 投机套保标识
        /// </summary>
        public F_HedgeFlag F_hedgeFlag { get; private set; }

        #endregion

        #region 初始化

        /// <summary>
        /// Throws ArgumentNullException for a null, empty or whitespace stkID; regID and the hedge
        /// flag are stored as given, null included.
        /// </summary>
        internal FPositionKey(char exchID, string stkID, string regID, char _BSType, F_HedgeFlag f_hedgeflag)
        {
            if (string.IsNullOrWhiteSpace(stkID))
                throw new System.ArgumentNullException("stkID");

            ExchID = exchID;
            StkID = stkID;
            RegID = regID;
            BSType = _BSType;
            F_hedgeFlag = f_hedgeflag;
        }

        #endregion

        #region 系统默认出来的和比较相关

        /// <summary>
        /// Joins all five fields without separators, so equal keys format alike and hash alike.
        /// Distinct keys whose text happens to join the same only collide in the hash and are still
        /// told apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            string s = string.Format("{0}{1}{2}{3}{4}", ExchID, StkID, RegID, BSType, F_hedgeFlag);
            return s.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            FPositionKey key = obj as FPositionKey;
            if (key == null)
                return false;
            // Delegates to the typed overload so both entry points share one comparison.
            return (this.Equals(key));
        }

        internal override bool Equals(PositionKeyBase other)
        {
            FPositionKey key = other as FPositionKey;
            if (key == null)
                return false;
            return (this.ExchID == key.ExchID) && (this.StkID == key.StkID) && (this.RegID == key.RegID) && (this.BSType == key.BSType) && (this.F_hedgeFlag == key.F_hedgeFlag);
        }

        #endregion
    }
}
