/*
 * Futures symbol: its previous price is the previous settlement price, it always marks itself as a
 * future, and it allows buy/sell ordering only for four trade-type codes. After the base class
 * applies an incoming basic-info answer of either kind, the mapping contract id is copied from
 * that same answer.
 */
namespace Cubic.Quotation
{
    public class CNFSymbol : CNSymbol
    {
        /// <summary>
        /// 连续月合约映射代码
        /// </summary>
        public string MappingContractId
        {
            get;
			internal set;
        }

        internal CNFSymbol(CNFMarket market, string serverCode, string name)
            : base(market, serverCode, name)
        {
            // Stays null until a basic-info answer arrives through one of the two
            // UpdateStaticBasicInfo overrides.
            MappingContractId = null;
        }

		public override double GetPreviousPrice()
		{
			return PreSettlementPrice;
		}

        internal override void UpdateSymbolType()
        {
            SymbolType = SymbolType.Future;
            // Any trade type other than these four turns ordering off, including a null TradeType.
            if (TradeType == "A0" || TradeType == "A1" || TradeType == "A5" || TradeType == "B7")
            {
                IsCanOrderBS = true;
            }
            else
            {
                IsCanOrderBS = false;
            }
        }

        protected override void UpdateStaticBasicInfo(Protocol.MKTSubscribeBasicInfoANS item)
        {
            // The base update runs first, so the mapping id is written after the common fields.
            base.UpdateStaticBasicInfo(item);
            MappingContractId = (string)item.F_MappingContractId;
        }

        protected override void UpdateStaticBasicInfo(Protocol.MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
        {
            base.UpdateStaticBasicInfo(item);
            MappingContractId = (string)item.F_MappingContractId;
        }
    }
}
