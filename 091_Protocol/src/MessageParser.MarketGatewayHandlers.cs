/*
 * Gives every typed protocol message, both requests and answers, its own virtual handler, and
 * every handler passes the message unchanged to OnMessage. The class is abstract and partial, so
 * these methods are default hooks: a concrete parser overrides only the handlers for the messages
 * it cares about, and every other message falls through to the shared OnMessage path. The closing
 * OnMessage(IMessage) override narrows the general interface to IBusinessMessage with an as cast.
 * No handler keeps state, checks its argument or returns a value.
 */
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 消息解析器抽象类
	/// </summary>
	public abstract partial class MessageParser : MessageParserBase
	{


		/// <summary>
		/// Each handler forwards the same object it receives without validating or logging it, so a
		/// null argument reaches OnMessage as null. An override that does not call the base method
		/// keeps that message type out of the shared OnMessage handling.
		/// </summary>
		public virtual void OnQRYPeriodDetailOrdersREQ(QRYPeriodDetailOrdersREQ message)
		{
			// The OnMessage overload called here is fixed at compile time by the parameter's
			// declared type. A more derived message object passed at run time still goes through
			// this same call.
			OnMessage(message);
		}
		/// <summary>
		/// Requests and answers have separate handlers. A subclass can override the answer handler
		/// alone and leave the matching request handler on its default forwarding.
		/// </summary>
		public virtual void OnQRYPeriodDetailOrdersANS(QRYPeriodDetailOrdersANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// QRYReturnSwapFundREQ/ANS and the GW-prefixed pair of the same stem further down are
		/// distinct types with distinct handlers. Overriding one pair has no effect on the other.
		/// </summary>
		public virtual void OnQRYReturnSwapFundREQ(QRYReturnSwapFundREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYReturnSwapFundANS(QRYReturnSwapFundANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYSystemManagementNotifyREQ(QRYSystemManagementNotifyREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYSystemManagementNotifyANS(QRYSystemManagementNotifyANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYHISSystemManagementNotifyREQ(QRYHISSystemManagementNotifyREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYHISSystemManagementNotifyANS(QRYHISSystemManagementNotifyANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// Subscription requests and answers follow the same pass-through rule as the query pairs
		/// above. This class does no subscription bookkeeping of its own.
		/// </summary>
		public virtual void OnSubscribeREQ(SubscribeREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnSubscribeANS(SubscribeANS message)
		{
			OnMessage(message);
		}

		/// <summary>
		/// These handlers form two request/answer pairs. Each of the four can be overridden
		/// independently of its partner.
		/// </summary>
		public virtual void OnMKTGetETFListREQ(MKTGetETFListREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetETFListANS(MKTGetETFListANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetETFCodeDetailsREQ(MKTGetETFCodeDetailsREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetETFCodeDetailsANS(MKTGetETFCodeDetailsANS message)
		{
			OnMessage(message);
		}

		/// <summary>
		/// The basic-info, bid/ask, quotation and snapshot pairs all use the identical forwarding
		/// body. Changing behaviour for one of them means overriding that one method in a subclass,
		/// not editing this shared default.
		/// </summary>
		public virtual void OnMKTGetBasicInfoREQ(MKTGetBasicInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetBasicInfoANS(MKTGetBasicInfoANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetBidAskREQ(MKTGetBidAskREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetBidAskANS(MKTGetBidAskANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetQuotationREQ(MKTGetQuotationREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetQuotationANS(MKTGetQuotationANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetSnapshotREQ(MKTGetSnapshotREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetSnapshotANS(MKTGetSnapshotANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetKnockPriceREQ(MKTGetKnockPriceREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetKnockPriceANS(MKTGetKnockPriceANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// Tick and K data handlers are plain forwarders as well. Any ordering between request and
		/// answer is up to whoever calls these methods, because this class does not track
		/// outstanding requests.
		/// </summary>
		public virtual void OnMKTGetTickREQ(MKTGetTickREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetTickANS(MKTGetTickANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetKDataREQ(MKTGetKDataREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetKDataANS(MKTGetKDataANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// OnMKTGetTodayKDataREQ/ANS take their own message types, separate from the pair above.
		/// Overriding the general K data handlers does not intercept these.
		/// </summary>
		public virtual void OnMKTGetTodayKDataREQ(MKTGetTodayKDataREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetTodayKDataANS(MKTGetTodayKDataANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetProtocolTransferInfoREQ(MKTGetProtocolTransferInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetProtocolTransferInfoANS(MKTGetProtocolTransferInfoANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// These four subscription handlers take answer types only. Like the rest, they do nothing
		/// beyond handing the answer to OnMessage.
		/// </summary>
		public virtual void OnMKTSubscribeTradeStatusANS(MKTSubscribeTradeStatusANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTSubscribeBasicInfoANS(MKTSubscribeBasicInfoANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTSubscribeQuotationANS(MKTSubscribeQuotationANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTSubscribeProtocolTransferInfoANS(MKTSubscribeProtocolTransferInfoANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// The handler name repeats the type name exactly, including its casing. An override must
		/// copy that spelling to bind, otherwise the override keyword fails to compile.
		/// </summary>
		public virtual void OnQRYExchsTimeREQ(QRYExchsTimeREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYExchsTimeANS(QRYExchsTimeANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetMarketMonitorDataREQ(MKTGetMarketMonitorDataREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetMarketMonitorDataANS(MKTGetMarketMonitorDataANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetPVAnalysisDataREQ(MKTGetPVAnalysisDataREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetPVAnalysisDataANS(MKTGetPVAnalysisDataANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYExdividendInfoREQ(QRYExdividendInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYExdividendInfoANS(QRYExdividendInfoANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYExchangeStatusREQ(QRYExchangeStatusREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYExchangeStatusANS(QRYExchangeStatusANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYQuotSnapshotInfoREQ(QRYQuotSnapshotInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYQuotSnapshotInfoANS(QRYQuotSnapshotInfoANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// The request handler's name contains Get and the answer handler's does not:
		/// OnMKTGetRinkingListREQ versus OnMKTRinkingListANS. An override must use each name
		/// exactly as written.
		/// </summary>
		public virtual void OnMKTGetRinkingListREQ(MKTGetRinkingListREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTRinkingListANS(MKTRinkingListANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQryGriddleREQ(QryGriddleREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQryGriddleANS(QryGriddleANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// SET and QRY basket list messages are separate types with separate handlers. Overriding
		/// the query pair leaves the SET pair forwarding by default.
		/// </summary>
		public virtual void OnSETBasketListREQ(SETBasketListREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnSETBasketListANS(SETBasketListANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYBasketListREQ(QRYBasketListREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYBasketListANS(QRYBasketListANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYBasketBasicInfoREQ(QRYBasketBasicInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYBasketBasicInfoANS(QRYBasketBasicInfoANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYIntSelectStockALGOREQ(QRYIntSelectStockALGOREQ message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// QRYIntSelectStockALGOREQ above and ALGOIntSelectStockREQ here are different request
		/// types. Each needs its own override to be intercepted.
		/// </summary>
		public virtual void OnALGOIntSelectStockREQ(ALGOIntSelectStockREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnALGOIntSelectStockANS(ALGOIntSelectStockANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYTechIndicatorREQ(QRYTechIndicatorREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYTechIndicatorANS(QRYTechIndicatorANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYTechIndicatorFormulaREQ(QRYTechIndicatorFormulaREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYPlateInfoREQ(QRYPlateInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYPlateInfoANS(QRYPlateInfoANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYStkIndexREQ(QRYStkIndexREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYStkIndexANS(QRYStkIndexANS message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYStkIndexdetailREQ(QRYStkIndexdetailREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnQRYStkIndexdetailANS(QRYStkIndexdetailANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// The type names in this block end in Req for requests but ANS for answers. Overrides must
		/// keep that mixed casing.
		/// </summary>
		public virtual void OnMKTGetStkInfomationReq(MKTGetStkInfomationReq message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetStkInfomationANS(MKTGetStkInfomationANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetExchRateReq(MKTGetExchRateReq message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetExchRateANS(MKTGetExchRateANS message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetPriceDiffReq(MKTGetPriceDiffReq message)
		{
			OnMessage(message);
		}
		public virtual void OnMKTGetPriceDiffANS(MKTGetPriceDiffANS message)
		{
			OnMessage(message);
		}

		/// <summary>
		/// Heartbeat messages travel the same path as business messages. A parser that wants to
		/// keep heartbeats out of business handling overrides these two methods without calling
		/// base.
		/// </summary>
		public virtual void OnNetHeartbeatANS(NetHeartbeatANS message)
		{
			OnMessage(message);
		}
		public virtual void OnNetHeartbeat(NetHeartbeat message)
		{
			OnMessage(message);
		}

		/// <summary>
		/// BizAckMsg, GWSeqNo and GWBankTransSeqNo carry no REQ or ANS suffix. They are forwarded
		/// exactly like the suffixed messages.
		/// </summary>
		public virtual void OnBizAckMsg(BizAckMsg message)
		{
			OnMessage(message);
		}
		public virtual void OnGWSeqNo(GWSeqNo message)
		{
			OnMessage(message);
		}
		public virtual void OnGWThirdSystemsANS(GWThirdSystemsANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWThirdSystemStatusREQ(GWThirdSystemStatusREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWThirdSystemStatusANS(GWThirdSystemStatusANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWOrderExecutionSubcriptionREQ(GWOrderExecutionSubcriptionREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWOrderExecutionSubcriptionANS(GWOrderExecutionSubcriptionANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWAcctLogonStatusREQ(GWAcctLogonStatusREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWAcctLogonStatusANS(GWAcctLogonStatusANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// Login and logout requests and answers each have their own hook. Overriding only the
		/// answer handlers is enough to observe results while leaving requests on the default path.
		/// </summary>
		public virtual void OnGWUserLoginREQ(GWUserLoginREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWUserLoginANS(GWUserLoginANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWUserLogoutREQ(GWUserLogoutREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWUserLogoutANS(GWUserLogoutANS message)
		{
			OnMessage(message);
		}

		//股东账户密码修改
		public virtual void OnGWSETAccountPwdREQ(GWSETAccountPwdREQ message)
		{
			// Password-change messages are forwarded as the same object, so every field they carry
			// reaches OnMessage unaltered.
			OnMessage(message);
		}
		public virtual void OnGWSETAccountPwdANS(GWSETAccountPwdANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYBankAccountREQ(GWQRYBankAccountREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYBankAccountANS(GWQRYBankAccountANS message)
		{
			OnMessage(message);
		}

		//查询股东账号对应的券商
		public virtual void OnGWQRYRegistrationREQ(GWQRYRegistrationREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYRegistrationANS(GWQRYRegistrationANS message)
		{
			OnMessage(message);
		}

		//校验账户密码
		public virtual void OnGWCHECKTradePwdREQ(GWCHECKTradePwdREQ message)
		{
			// Each of these two request handlers is independent. Overriding one does not change
			// how the other is forwarded.
			OnMessage(message);
		}
		//校验账户绑定密码
		public virtual void OnGWCHECKAcctPwdREQ(GWCHECKAcctPwdREQ message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// One answer handler follows the two check requests. Nothing in this class links an answer
		/// to the request it relates to.
		/// </summary>
		public virtual void OnGWTradePwdANS(GWTradePwdANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYTransJSCashREQ(GWQRYTransJSCashREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYTransJSCashANS(GWQRYTransJSCashANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// The order request and the execution answer have different name stems, OnGWTradeOrderREQ
		/// and OnGWOrderExecutionANS. Searching for an ANS method by the request's name will not
		/// find this pair.
		/// </summary>
		public virtual void OnGWTradeOrderREQ(GWTradeOrderREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWOrderExecutionANS(GWOrderExecutionANS message)
		{
			OnMessage(message);
		}
		/// <summary>
		/// The request handler here is named TRD and the answer handler QRY, so their names do not
		/// match. Each must be overridden by its own exact name.
		/// </summary>
		public virtual void OnGWTRDBankTransOrderREQ(GWTRDBankTransOrderREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYBankTransOrderANS(GWQRYBankTransOrderANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWBankTransSeqNo(GWBankTransSeqNo message)
		{
			OnMessage(message);
		}
		public virtual void OnGWBankTransExecutionANS(GWBankTransExecutionANS message)
		{
			OnMessage(message);
		}

		//信用账户还款
		public virtual void OnGWCreditReturnCashREQ(GWCreditReturnCashREQ message)
		{
			// Repayment requests and answers are forwarded like every other message. Any amount
			// checks would have to live in an override or in OnMessage, because none happen here.
			OnMessage(message);
		}
		public virtual void OnGWCreditReturnCashANS(GWCreditReturnCashANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYStockPositionREQ(GWQRYStockPositionREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYStockPositionANS(GWQRYStockPositionANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYStockDeliveryOrderREQ(GWQRYStockDeliveryOrderREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYStockDeliveryOrderANS(GWQRYStockDeliveryOrderANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYNewStkAllotInfoREQ(GWQRYNewStkAllotInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYNewStkAllotInfoANS(GWQRYNewStkAllotInfoANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYNewStkLuchyInfoREQ(GWQRYNewStkLuchyInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYNewStkLuchyInfoANS(GWQRYNewStkLuchyInfoANS message)
		{
			OnMessage(message);
		}

		/// 查询可融
		public virtual void OnGWQryCreditStksREQ(GWQryCreditStksREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQryCreditStksANS(GWQryCreditStksANS message)
		{
			OnMessage(message);
		}

		/// 查询可卖券数量
		public virtual void OnGWQryCreditAssureStksREQ(GWQryCreditAssureStksREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQryCreditAssureStksANS(GWQryCreditAssureStksANS message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYCreditOrderDetailREQ(GWQRYCreditOrderDetailREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYCreditOrderDetailANS(GWQRYCreditOrderDetailANS message)
		{
			OnMessage(message);
		}

		//保证金参数查询
		public virtual void OnGWQRYFutureSyncMarginREQ(GWQRYFutureSyncMarginREQ message)
		{
			// The margin and commission pairs use the same one-line body. An override that calls
			// base after its own work keeps the shared OnMessage handling as well.
			OnMessage(message);
		}
		public virtual void OnGWQRYFutureSyncMarginANS(GWQRYFutureSyncMarginANS message)
		{
			OnMessage(message);
		}

		//手续费参数查询
		public virtual void OnGWQRYFutureSyncCommisionREQ(GWQRYFutureSyncCommisionREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYFutureSyncCommisionANS(GWQRYFutureSyncCommisionANS message)
		{
			OnMessage(message);
		}

		//账户最大可冻结金额
		public virtual void OnGWQRYAccountFetchUsableAmtREQ(GWQRYAccountFetchUsableAmtREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYAccountFetchUsableAmtANS(GWQRYAccountFetchUsableAmtANS message)
		{
			OnMessage(message);
		}

		//客户期货持仓查询
		public virtual void OnGWQRYFuturePositionREQ(GWQRYFuturePositionREQ message)
		{
			// The position and position-detail handlers take different message types. Intercepting
			// one does not intercept the other.
			OnMessage(message);
		}
		public virtual void OnGWQRYFuturePositionANS(GWQRYFuturePositionANS message)
		{
			OnMessage(message);
		}

		//客户期货持仓查询
		public virtual void OnGWQRYFuturePositionDetailREQ(GWQRYFuturePositionDetailREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYFuturePositionDetailANS(GWQRYFuturePositionDetailANS message)
		{
			OnMessage(message);
		}

		//交割单查询
		public virtual void OnGWQRYFutureDeliveryOrderREQ(GWQRYFutureDeliveryOrderREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYFutureDeliveryOrderANS(GWQRYFutureDeliveryOrderANS message)
		{
			OnMessage(message);
		}


		//账户资产查询
		public virtual void OnGWQRYAccountAssetREQ(GWQRYAccountAssetREQ message)
		{
			// Asset, credit asset and cash-log handlers are all stateless forwarders. Calling them
			// repeatedly with the same object forwards it each time, and duplicates are not
			// filtered.
			OnMessage(message);
		}
		public virtual void OnGWQRYAccountAssetANS(GWQRYAccountAssetANS message)
		{
			OnMessage(message);
		}

		//信用账户资产查询
		public virtual void OnGWQRYCreditAssetREQ(GWQRYCreditAssetREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYCreditAssetANS(GWQRYCreditAssetANS message)
		{
			OnMessage(message);
		}

		//账户资金流水查询
		public virtual void OnGWQRYAccountCashLogREQ(GWQRYAccountCashLogREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYAccountCashLogANS(GWQRYAccountCashLogANS message)
		{
			OnMessage(message);
		}

		//历史账户资金流水查询
		public virtual void OnGWQRYHisAccountCashLogREQ(GWQRYHisAccountCashLogREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYHisAccountCashLogANS(GWQRYHisAccountCashLogANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYOptionStockPositionREQ(GWQRYOptionStockPositionREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYOptionStockPositionANS(GWQRYOptionStockPositionANS message)
		{
			OnMessage(message);
		}

		//通用查询
		public virtual void OnGWQRYCommonQueryREQ(GWQRYCommonQueryREQ message)
		{
			// The common query handlers accept whatever GWQRYCommonQueryREQ/ANS objects are passed
			// in, with no inspection of their contents here.
			OnMessage(message);
		}
		public virtual void OnGWQRYCommonQueryANS(GWQRYCommonQueryANS message)
		{
			OnMessage(message);
		}
		//查询回款日
		public virtual void OnGWQRYReturnSwapFundREQ(GWQRYReturnSwapFundREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYReturnSwapFundANS(GWQRYReturnSwapFundANS message)
		{
			OnMessage(message);
		}

		//操作员登录ID
		public virtual void OnGWOptIdLoginREQ(GWOptIdLoginREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWOptIdLoginANS(GWOptIdLoginANS message)
		{
			OnMessage(message);
		}
		//拆分合并

		public virtual void OnGWQRYSplitLOFPositionREQ(GWQRYSplitLOFPositionREQ message)
		{
			// The split/merge handlers keep the REQ/ANS pairing used elsewhere. Each of the eight
			// is overridable on its own.
			OnMessage(message);
		}
		public virtual void OnGWQRYSplitLOFPositionANS(GWQRYSplitLOFPositionANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYSplitMainFundREQ(GWQRYSplitMainFundREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYSplitMainFundANS(GWQRYSplitMainFundANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYLOFSplitMergeParamsInfoREQ(GWQRYLOFSplitMergeParamsInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYLOFSplitMergeParamsInfoANS(GWQRYLOFSplitMergeParamsInfoANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWQRYLOFSplitQtyREQ(GWQRYLOFSplitQtyREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWQRYLOFSplitQtyANS(GWQRYLOFSplitQtyANS message)
		{
			OnMessage(message);
		}

		//手机开户登录请求客户端
		public virtual void OnPhoneOpenLoginClientREQ(PhoneOpenLoginClientREQ message)
		{
			// Phone-prefixed messages are handled exactly like the GW and MKT ones. The prefix
			// changes only the handler's name, not the route.
			OnMessage(message);
		}
		public virtual void OnPhoneOpenLoginClientANS(PhoneOpenLoginClientANS message)
		{
			OnMessage(message);
		}


		public virtual void OnPhoneLoginREQ(PhoneLoginREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnPhoneLoginANS(PhoneLoginANS message)
		{
			OnMessage(message);
		}


		public virtual void OnPhoneQryStockAcctAssetREQ(PhoneQryStockAcctAssetREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnPhoneQryStockAcctAssetANS(PhoneQryStockAcctAssetANS message)
		{
			OnMessage(message);
		}



		public virtual void OnPhoneTRDCancelOrderREQ(PhoneTRDCancelOrderREQ message)
		{
			// The cancel request has no special treatment. It reaches OnMessage the same way as
			// any query.
			OnMessage(message);
		}

		public virtual void OnPhoneQryQuotationREQ(PhoneQryQuotationREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnPhoneQryQuotationANS(PhoneQryQuotationANS message)
		{
			OnMessage(message);
		}


		public virtual void OnPhoneQryStockPositionREQ(PhoneQryStockPositionREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnPhoneQryStockPositionANS(PhoneQryStockPositionANS message)
		{
			OnMessage(message);
		}



		public virtual void OnGWPhoneOpenUniteAcctREQ(GWPhoneOpenUniteAcctREQ message)
		{
			// These GWPhone handlers are distinct from the Phone-prefixed ones above. An override
			// for one set does not cover the other.
			OnMessage(message);
		}
		public virtual void OnGWPhoneOpenUniteAcctANS(GWPhoneOpenUniteAcctANS message)
		{
			OnMessage(message);
		}

		public virtual void OnGWPhoneSaveFetchCashREQ(GWPhoneSaveFetchCashREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnGWPhoneSaveFetchCashANS(GWPhoneSaveFetchCashANS message)
		{
			OnMessage(message);
		}





		public virtual void OnNotifyThirdSystemInfoInitREQ(NotifyThirdSystemInfoInitREQ message)
		{
			// The Notify handlers take request types only. Each forwards its message unchanged.
			OnMessage(message);
		}
		public virtual void OnNotifyInternalNextDayREQ(NotifyInternalNextDayREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnNotifyThirdCommQueryConfigREQ(NotifyThirdCommQueryConfigREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnNotifyDelistStockInfoREQ(NotifyDelistStockInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnNotifyFutureInstrumentsREQ(NotifyFutureInstrumentsREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnNotifyStockInfoREQ(NotifyStockInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnNotifyNoticeInfoREQ(NotifyNoticeInfoREQ message)
		{
			OnMessage(message);
		}
		public virtual void OnSMCommonREQ(SMCommonREQ message)
		{
			// SMCommon requests and answers, like the server-status subscription answer below, go
			// through the shared OnMessage path unless overridden.
			OnMessage(message);
		}
		public virtual void OnSMCommonANS(SMCommonANS message)
		{
			OnMessage(message);
		}
		public virtual void OnSMServerStatusSubcriptionANS(SMServerStatusSubcriptionANS message)
		{
			OnMessage(message);
		}

		/// <summary>
		/// Overriding OnMessage(IMessage) here replaces the base version, so every call made
		/// through the IMessage overload, on any parser derived from this class, runs this
		/// narrowing step.
		/// </summary>
		public override void OnMessage(IMessage message)
		{
			// The as cast yields null instead of throwing when the message does not implement
			// IBusinessMessage. That null is passed on, so no InvalidCastException comes from this
			// line.
			OnMessage(message as IBusinessMessage);
		}

	};
};
