/*
 * Builds the protocol's message catalogue. The static constructor creates one MessageManager and
 * calls Register on it. The instance constructor fills that instance by running field, component,
 * group and message registration in a fixed sequence. Each component and group is bound to a
 * FieldNumbers constant, a name and a new prototype instance.
 */
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Summary Message_MessageManager
    /// </summary>
    public partial class MessageManager: QUABETRO.MessageManager
    {
        private void InitGroups()
        {	
			// StrategyParameters is nested inside ComboStrategyParametersItem, so it is reached by
			// its nested path but still gets its own field number.
			RegisterComponent(FieldNumbers.ComboStrategyParameters, "ComboStrategyParameters", new ComboStrategyParameters());
			RegisterComponent(FieldNumbers.StrategyParameters, "StrategyParameters", new ComboStrategyParameters.ComboStrategyParametersItem.StrategyParameters());
        }

		/// <summary>
		/// 消息注册initiativeCall函数，
		/// 与ErrorCodeManager.Initialize等同原理。在程序中，只须在第一次使用之前调用本函数一次，
		/// 之后，无论任何使用都不应再调用。另外，调用此函数和实例化MessageManager类作用是一样的。
		/// </summary>
		public static void Initialize() {}
		/// <summary>
		/// static MessageManager constructor function
		/// </summary>
		static MessageManager()
		{
			// The runtime runs this at most once, before the first use of the type. Calling the
			// empty Initialize method is therefore enough to trigger registration.
			new MessageManager().Register();
		}

		/// <summary>
		/// protected MessageManager constructor function
		/// </summary>
		protected internal MessageManager()
		{
			InitFields();

			InitComponents();

			InitGroups();

			InitMessages();
		}

		private void InitComponents()
		{
			RegisterComponent(FieldNumbers.ErrorMessage, "ErrorMessage", new ErrorMessage());

			RegisterComponent(FieldNumbers.ShareHoldingDetail, "ShareHoldingDetail", new ShareHoldingDetail());
			// Collection types nested in their item classes get a field number of their own,
			// alongside the item component registered on the line before.
			RegisterComponent(FieldNumbers.GroupShareHoldingDetails, "GroupShareHoldingDetails", new ShareHoldingDetail.GroupShareHoldingDetails());

			RegisterComponent(FieldNumbers.AccountRealTimeInfo, "AccountRealTimeInfo", new AccountRealTimeInfo());
			RegisterComponent(FieldNumbers.AccountCreditInfo, "AccountCreditInfo", new AccountCreditInfo());
			RegisterComponent(FieldNumbers.CreditAssureTransferOrderInfo, "CreditAssureTransferOrderInfo", new CreditAssureTransferOrderInfo());
			RegisterComponent(FieldNumbers.AccountOptionInfo, "AccountOptionInfo", new AccountOptionInfo());
			RegisterComponent(FieldNumbers.ClientConnInfo, "ClientConnInfo", new ClientConnInfo());
			RegisterComponent(FieldNumbers.ClientUsedInfo, "ClientUsedInfo", new ClientUsedInfo());
			RegisterComponent(FieldNumbers.ClientUsedInfos, "ClientUsedInfos", new ClientUsedInfo.ClientUsedInfos());
			RegisterComponent(FieldNumbers.LoginClientDealInfo, "LoginClientDealInfo", new LoginClientDealInfo());
			RegisterComponent(FieldNumbers.LoginClientDealInfos, "LoginClientDealInfos", new LoginClientDealInfo.LoginClientDealInfos());

			RegisterComponent(FieldNumbers.FundSpliteMerge, "FundSpliteMerge", new FundSpliteMerge());
			RegisterComponent(FieldNumbers.FundSpliteMerges, "FundSpliteMerges", new FundSpliteMerge.FundSpliteMerges());
		}
	}
}
