/*
 * Gives MessageParser one overridable hook per message type for login, client info, accounts,
 * fees, margins, trading orders, positions and history queries. Every hook has the same body: it
 * hands its argument unchanged to OnMessage, so any hook a subclass leaves alone sends its message
 * down that one shared path. MessageParser is abstract, so a concrete parser must derive from it
 * and override only the message types it wants to handle itself. The hooks keep no state and need
 * no call order among themselves.
 */
#region

using QUABETRO;

#endregion

namespace Protocol
{
    public abstract partial class MessageParser : MessageParserBase
    {

        /// <summary>
        /// Default hook for SETLoginRegisterREQ. An override that skips base.OnSETLoginRegisterREQ
        /// stops this message from ever reaching OnMessage, so keep the base call if the shared
        /// path must still see it.
        /// </summary>
        public virtual void OnSETLoginRegisterREQ(SETLoginRegisterREQ message)
        {
            // The argument is passed on exactly as received; nothing here checks for null, so a
            // null message goes straight through to OnMessage.
            OnMessage(message);
        }

        /// <summary>
        /// Overriding this hook changes handling for QRYLoginClientInfoREQ only; every other hook
        /// in the class keeps forwarding to OnMessage.
        /// </summary>
        public virtual void OnQRYLoginClientInfoREQ(QRYLoginClientInfoREQ message)
        {
            // The call is direct and synchronous, so OnMessage runs on the caller's thread and
            // finishes before this method returns.
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYLoginClientInfoANS with the shared forwarding default.
        /// </summary>
        public virtual void OnQRYLoginClientInfoANS(QRYLoginClientInfoANS message)
        {
            // No try/catch wraps the call, so any exception from OnMessage propagates to whoever
            // invoked this hook.
            OnMessage(message);
        }

        /// <summary>
        /// In an override, calling base first lets OnMessage see the message before custom
        /// handling; calling it last lets the override act on the same object first.
        /// </summary>
        public virtual void OnSetLoginClientInfoREQ(SetLoginClientInfoREQ message)
        {
            // Forwarding keeps the single-parameter shape, so OnMessage gets only the message and
            // no added context.
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SetLoginClientInfoANS; the default only forwards.
        /// </summary>
        public virtual void OnSetLoginClientInfoANS(SetLoginClientInfoANS message)
        {
            // If OnMessage has overloads, the one called is bound at compile time from the
            // parameter's declared type, SetLoginClientInfoANS, not from the run-time type of the
            // object.
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYLoginClientAccountREQ; override to handle it directly instead of through
        /// OnMessage.
        /// </summary>
        public virtual void OnQRYLoginClientAccountREQ(QRYLoginClientAccountREQ message)
        {
            // Same pass-through as every hook here; the reference is forwarded, not a new object.
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYLoginClientAccountANS with the shared default.
        /// </summary>
        public virtual void OnQRYLoginClientAccountANS(QRYLoginClientAccountANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETLoginClientAccountREQ; the default is a pure pass-through.
        /// </summary>
        public virtual void OnSETLoginClientAccountREQ(SETLoginClientAccountREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETLoginClientAccountANS with the shared default.
        /// </summary>
        public virtual void OnSETLoginClientAccountANS(SETLoginClientAccountANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYOptIdAccountsREQ; forwarding keeps it on the shared path unless overridden.
        /// </summary>
        public virtual void OnQRYOptIdAccountsREQ(QRYOptIdAccountsREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYOptIdAccountsANS with the shared default.
        /// </summary>
        public virtual void OnQRYOptIdAccountsANS(QRYOptIdAccountsANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The FutureStdMargin hooks (QRY and SET, each in REQ and ANS form) are four separate
        /// methods, so each needs its own override.
        /// </summary>
        public virtual void OnQRYFutureStdMarginREQ(QRYFutureStdMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFutureStdMarginANS(QRYFutureStdMarginANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETFutureStdMarginREQ; overriding the QRY hooks does not affect it.
        /// </summary>
        public virtual void OnSETFutureStdMarginREQ(SETFutureStdMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSETFutureStdMarginANS(SETFutureStdMarginANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The FutureStdCommision group follows the same four-hook layout as the margin group
        /// above.
        /// </summary>
        public virtual void OnQRYFutureStdCommisionREQ(QRYFutureStdCommisionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFutureStdCommisionANS(QRYFutureStdCommisionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETFutureStdCommisionREQ with the shared default.
        /// </summary>
        public virtual void OnSETFutureStdCommisionREQ(SETFutureStdCommisionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSETFutureStdCommisionANS(SETFutureStdCommisionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The StockStdTradingFee hooks repeat the same QRY and SET, REQ and ANS layout.
        /// </summary>
        public virtual void OnQRYStockStdTradingFeeREQ(QRYStockStdTradingFeeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYStockStdTradingFeeANS(QRYStockStdTradingFeeANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETStockStdTradingFeeREQ; the default forwards unchanged.
        /// </summary>
        public virtual void OnSETStockStdTradingFeeREQ(SETStockStdTradingFeeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSETStockStdTradingFeeANS(SETStockStdTradingFeeANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETSystemManagementNotifyREQ; a subclass that handles this message outside
        /// OnMessage overrides here.
        /// </summary>
        public virtual void OnSETSystemManagementNotifyREQ(SETSystemManagementNotifyREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETSystemManagementNotifyANS with the shared default.
        /// </summary>
        public virtual void OnSETSystemManagementNotifyANS(SETSystemManagementNotifyANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYIntSelectStockALGOANS; there is no REQ hook for this message type in this
        /// file, so only the ANS form is routed here.
        /// </summary>
        public virtual void OnQRYIntSelectStockALGOANS(QRYIntSelectStockALGOANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicLoginREQ; forwards like the rest.
        /// </summary>
        public virtual void OnCubicLoginREQ(CubicLoginREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicLoginANS. Since the body only forwards, a subclass that reacts to this
        /// message must either override here or pick it out inside OnMessage.
        /// </summary>
        public virtual void OnCubicLoginANS(CubicLoginANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for QRYGLBREQ with the shared default.
        /// </summary>
        public virtual void OnQRYGLBREQ(QRYGLBREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYGLBANS with the shared default.
        /// </summary>
        public virtual void OnQRYGLBANS(QRYGLBANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicLogoutREQ; the default only forwards.
        /// </summary>
        public virtual void OnCubicLogoutREQ(CubicLogoutREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// CubicKickOutNotify and TradeKickOutNotify have separate hooks, so overriding one leaves
        /// the other on the default path.
        /// </summary>
        public virtual void OnCubicKickOutNotify(CubicKickOutNotify message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for TradeKickOutNotify with the shared default.
        /// </summary>
        public virtual void OnTradeKickOutNotify(TradeKickOutNotify message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicLockStatusChangeREQ; the ANS form has its own hook below.
        /// </summary>
        public virtual void OnCubicLockStatusChangeREQ(CubicLockStatusChangeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCubicLockStatusChangeANS(CubicLockStatusChangeANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for AuthCodeActiveREQ with the shared default.
        /// </summary>
        public virtual void OnAuthCodeActiveREQ(AuthCodeActiveREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnAuthCodeActiveANS(AuthCodeActiveANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CertificateAuthenticationREQ; forwarding keeps it on the shared path.
        /// </summary>
        public virtual void OnCertificateAuthenticationREQ(CertificateAuthenticationREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCertificateAuthenticationANS(CertificateAuthenticationANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYLoginInfoREQ with the shared default.
        /// </summary>
        public virtual void OnQRYLoginInfoREQ(QRYLoginInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLoginInfoANS(QRYLoginInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYLoginRegisterREQ; distinct from OnSETLoginRegisterREQ, so each needs its own
        /// override.
        /// </summary>
        public virtual void OnQRYLoginRegisterREQ(QRYLoginRegisterREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLoginRegisterANS(QRYLoginRegisterANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for OpenLoginClientREQ with the shared default.
        /// </summary>
        public virtual void OnOpenLoginClientREQ(OpenLoginClientREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnOpenLoginClientANS(OpenLoginClientANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// SetLoginClientREQ is a different type from SetLoginClientInfoREQ and has its own hook;
        /// overriding one does not cover the other.
        /// </summary>
        public virtual void OnSetLoginClientREQ(SetLoginClientREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSetLoginClientANS(SetLoginClientANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicVerifyCodeREQ with the shared default.
        /// </summary>
        public virtual void OnCubicVerifyCodeREQ(CubicVerifyCodeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCubicVerifyCodeANS(CubicVerifyCodeANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CubicVerifyCapitalPwdREQ; the default only forwards.
        /// </summary>
        public virtual void OnCubicVerifyCapitalPwdREQ(CubicVerifyCapitalPwdREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCubicVerifyCapitalPwdANS(CubicVerifyCapitalPwdANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SetBranchInfoREQ with the shared default.
        /// </summary>
        public virtual void OnSetBranchInfoREQ(SetBranchInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSetBranchInfoANS(SetBranchInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SysNextDaySignalANS; only this ANS form has a hook in this file.
        /// </summary>
        public virtual void OnSysNextDaySignalANS(SysNextDaySignalANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYSysMenuREQ with the shared default.
        /// </summary>
        public virtual void OnQRYSysMenuREQ(QRYSysMenuREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYSysMenuANS(QRYSysMenuANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for QRYVersionControlREQ with the shared default.
        /// </summary>
        public virtual void OnQRYVersionControlREQ(QRYVersionControlREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYVersionControlANS(QRYVersionControlANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYGlobalConstREQ; forwards like the rest.
        /// </summary>
        public virtual void OnQRYGlobalConstREQ(QRYGlobalConstREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYGlobalConstANS(QRYGlobalConstANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYCubicProductInfoREQ with the shared default.
        /// </summary>
        public virtual void OnQRYCubicProductInfoREQ(QRYCubicProductInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCubicProductInfoANS(QRYCubicProductInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYProductAuthCodeREQ with the shared default.
        /// </summary>
        public virtual void OnQRYProductAuthCodeREQ(QRYProductAuthCodeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYProductAuthCodeANS(QRYProductAuthCodeANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYTechIndicatorFormulaANS; the Set hooks for the same formula follow as
        /// separate methods.
        /// </summary>
        public virtual void OnQRYTechIndicatorFormulaANS(QRYTechIndicatorFormulaANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSetTechIndicatorFormulaREQ(SetTechIndicatorFormulaREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSetTechIndicatorFormulaANS(SetTechIndicatorFormulaANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYThirdSystemInfoREQ with the shared default.
        /// </summary>
        public virtual void OnQRYThirdSystemInfoREQ(QRYThirdSystemInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYThirdSystemInfoANS(QRYThirdSystemInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYBankTransferParaREQ with the shared default.
        /// </summary>
        public virtual void OnQRYBankTransferParaREQ(QRYBankTransferParaREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYBankTransferParaANS(QRYBankTransferParaANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETMultiAccountREQ; this file has no ANS hook for it, and the QRYMultiAccount
        /// hooks further down are separate methods.
        /// </summary>
        public virtual void OnSETMultiAccountREQ(SETMultiAccountREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETAccountPwdREQ with the shared default.
        /// </summary>
        public virtual void OnSETAccountPwdREQ(SETAccountPwdREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSETAccountPwdANS(SETAccountPwdANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETAccountGroupREQ; forwards like the rest.
        /// </summary>
        public virtual void OnSETAccountGroupREQ(SETAccountGroupREQ message)
        {
            OnMessage(message);
        }


        public virtual void OnSETAccountGroupANS(SETAccountGroupANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYBankAccountREQ with the shared default.
        /// </summary>
        public virtual void OnQRYBankAccountREQ(QRYBankAccountREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYBankAccountANS(QRYBankAccountANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYMultiAccountREQ(QRYMultiAccountREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYMultiAccountANS(QRYMultiAccountANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYAccountREQ with the shared default.
        /// </summary>
        public virtual void OnQRYAccountREQ(QRYAccountREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYAccountANS(QRYAccountANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYAccountGroupREQ(QRYAccountGroupREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYAccountGroupANS(QRYAccountGroupANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CHECKCustIdentifyingREQ; the default forwards unchanged.
        /// </summary>
        public virtual void OnCHECKCustIdentifyingREQ(CHECKCustIdentifyingREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCHECKCustIdentifyingANS(CHECKCustIdentifyingANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The customer-level margin, commission and fee hooks below mirror the standard-level ones
        /// above. They are separate types with separate hooks, so an override of a Std hook has no
        /// effect on the matching Cust hook.
        /// </summary>
        public virtual void OnQRYFutureCustMarginREQ(QRYFutureCustMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFutureCustMarginANS(QRYFutureCustMarginANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SETFutureCustMarginREQ; this file has no SET ANS hook for the customer-level
        /// groups.
        /// </summary>
        public virtual void OnSETFutureCustMarginREQ(SETFutureCustMarginREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYFutureCustCommisionREQ with the shared default.
        /// </summary>
        public virtual void OnQRYFutureCustCommisionREQ(QRYFutureCustCommisionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFutureCustCommisionANS(QRYFutureCustCommisionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETFutureCustCommisionREQ(SETFutureCustCommisionREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYStockCustTradingFeeREQ with the shared default.
        /// </summary>
        public virtual void OnQRYStockCustTradingFeeREQ(QRYStockCustTradingFeeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYStockCustTradingFeeANS(QRYStockCustTradingFeeANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETStockCustTradingFeeREQ(SETStockCustTradingFeeREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The option margin and option fee groups split into Fut and Stock variants, each with its
        /// own QRY REQ, QRY ANS and SET REQ hook.
        /// </summary>
        public virtual void OnQRYOptionFutCustMarginREQ(QRYOptionFutCustMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionFutCustMarginANS(QRYOptionFutCustMarginANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETOptionFutCustMarginREQ(SETOptionFutCustMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionStockCustMarginREQ(QRYOptionStockCustMarginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionStockCustMarginANS(QRYOptionStockCustMarginANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETOptionStockCustMarginREQ(SETOptionStockCustMarginREQ message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for QRYOptionFutCustTradingFeeREQ with the shared default.
        /// </summary>
        public virtual void OnQRYOptionFutCustTradingFeeREQ(QRYOptionFutCustTradingFeeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionFutCustTradingFeeANS(QRYOptionFutCustTradingFeeANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETOptionFutCustTradingFeeREQ(SETOptionFutCustTradingFeeREQ message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for QRYOptionStockCustTradingFeeREQ with the shared default.
        /// </summary>
        public virtual void OnQRYOptionStockCustTradingFeeREQ(QRYOptionStockCustTradingFeeREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionStockCustTradingFeeANS(QRYOptionStockCustTradingFeeANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETOptionStockCustTradingFeeREQ(SETOptionStockCustTradingFeeREQ message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for CubicAccountLoginREQ; separate from OnCubicLoginREQ, so each needs its own
        /// override.
        /// </summary>
        public virtual void OnCubicAccountLoginREQ(CubicAccountLoginREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCubicAccountLoginANS(CubicAccountLoginANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for SetOptionExeAgreementREQ; the GW-prefixed type below has its own hook.
        /// </summary>
        public virtual void OnSetOptionExeAgreementREQ(SetOptionExeAgreementREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSetOptionExeAgreementANS(SetOptionExeAgreementANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QryCreditStksREQ with the shared default.
        /// </summary>
        public virtual void OnQryCreditStksREQ(QryCreditStksREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryCreditStksANS(QryCreditStksANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QryCreditStksDiffREQ with the shared default.
        /// </summary>
        public virtual void OnQryCreditStksDiffREQ(QryCreditStksDiffREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryCreditStksDiffANS(QryCreditStksDiffANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// FutureSyncMarginDiffANS and FutureSyncCommisionDiffANS have only ANS hooks here.
        /// </summary>
        public virtual void OnFutureSyncMarginDiffANS(FutureSyncMarginDiffANS message)
        {
            OnMessage(message);
        }

        public virtual void OnFutureSyncCommisionDiffANS(FutureSyncCommisionDiffANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SyncAccountInfoREQ with the shared default.
        /// </summary>
        public virtual void OnSyncAccountInfoREQ(SyncAccountInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSyncAccountInfoANS(SyncAccountInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYSelfStockItemsREQ; the SET form has a REQ hook only.
        /// </summary>
        public virtual void OnQRYSelfStockItemsREQ(QRYSelfStockItemsREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYSelfStockItemsANS(QRYSelfStockItemsANS message)
        {
            OnMessage(message);
        }

        public virtual void OnSETSelfStockItemsREQ(SETSelfStockItemsREQ message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYPreTradeOrderREQ; distinct from the TRDPreTradeOrder hooks further down.
        /// </summary>
        public virtual void OnQRYPreTradeOrderREQ(QRYPreTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYPreTradeOrderANS(QRYPreTradeOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for TRDTradeOrderREQ. Its result types, TRDTradeOrderANS, TRDOrderConfirmANS and
        /// TRDKnockExecutionANS, each have their own hook, so handling all of them takes three
        /// overrides.
        /// </summary>
        public virtual void OnTRDTradeOrderREQ(TRDTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDTradeOrderANS(TRDTradeOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for TRDCancelOrderREQ; the default only forwards.
        /// </summary>
        public virtual void OnTRDCancelOrderREQ(TRDCancelOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDOrderConfirmANS(TRDOrderConfirmANS message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDKnockExecutionANS(TRDKnockExecutionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for RTSAccountExceptionInfoANS with the shared default.
        /// </summary>
        public virtual void OnRTSAccountExceptionInfoANS(RTSAccountExceptionInfoANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Basket, group, option-arbitrage and period order types each get their own REQ and ANS
        /// hook; overriding OnTRDTradeOrderREQ covers none of them.
        /// </summary>
        public virtual void OnBasketTRDTradeOrderREQ(BasketTRDTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnBasketTRDTradeOrderANS(BasketTRDTradeOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnGroupTRDTradeOrderREQ(GroupTRDTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnGroupTRDTradeOrderANS(GroupTRDTradeOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDOptionArbitrageOrderREQ(TRDOptionArbitrageOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDOptionArbitrageOrderANS(TRDOptionArbitrageOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnPeriodTRDTradeOrderREQ(PeriodTRDTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnPeriodTRDTradeOrderANS(PeriodTRDTradeOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for ChangePeriodOrderStatusREQ with the shared default.
        /// </summary>
        public virtual void OnChangePeriodOrderStatusREQ(ChangePeriodOrderStatusREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnChangePeriodOrderStatusANS(ChangePeriodOrderStatusANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// TRDTransJSCash and GWTRDTransJSCash are different types with separate hooks.
        /// </summary>
        public virtual void OnTRDTransJSCashREQ(TRDTransJSCashREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDTransJSCashANS(TRDTransJSCashANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for STRDManageStrategyREQ with the shared default.
        /// </summary>
        public virtual void OnSTRDManageStrategyREQ(STRDManageStrategyREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSTRDManageStrategyANS(STRDManageStrategyANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for STRDQueryTradeStrategyREQ with the shared default.
        /// </summary>
        public virtual void OnSTRDQueryTradeStrategyREQ(STRDQueryTradeStrategyREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSTRDQueryTradeStrategyANS(STRDQueryTradeStrategyANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for STRDQueryStrategyTradeOrdersREQ; forwards like the rest.
        /// </summary>
        public virtual void OnSTRDQueryStrategyTradeOrdersREQ(STRDQueryStrategyTradeOrdersREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSTRDQueryStrategyTradeOrdersANS(STRDQueryStrategyTradeOrdersANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for SQRYSelectStockREQ with the shared default.
        /// </summary>
        public virtual void OnSQRYSelectStockREQ(SQRYSelectStockREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnSQRYSelectStockANS(SQRYSelectStockANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for CreditReturnCashREQ; the QRYCreditReturnCash hooks further down are separate.
        /// </summary>
        public virtual void OnCreditReturnCashREQ(CreditReturnCashREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnCreditReturnCashANS(CreditReturnCashANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Hook for GWTRDTransJSCashREQ with the shared default.
        /// </summary>
        public virtual void OnGWTRDTransJSCashREQ(GWTRDTransJSCashREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnGWTRDTransJSCashANS(GWTRDTransJSCashANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for GWSetOptionExeAgreementREQ with the shared default.
        /// </summary>
        public virtual void OnGWSetOptionExeAgreementREQ(GWSetOptionExeAgreementREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnGWSetOptionExeAgreementANS(GWSetOptionExeAgreementANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for TRDPreTradeOrderREQ; its cancel counterpart follows as its own REQ and ANS
        /// pair.
        /// </summary>
        public virtual void OnTRDPreTradeOrderREQ(TRDPreTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDPreTradeOrderANS(TRDPreTradeOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDCancelPreTradeOrderREQ(TRDCancelPreTradeOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDCancelPreTradeOrderANS(TRDCancelPreTradeOrderANS message)
        {
            OnMessage(message);
        }


        /// <summary>
        /// Bank transfer order hooks; TRDBankTransExecutionANS has its own hook after the ANS one.
        /// </summary>
        public virtual void OnTRDBankTransOrderREQ(TRDBankTransOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDBankTransOrderANS(TRDBankTransOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnTRDBankTransExecutionANS(TRDBankTransExecutionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The position queries (stock, credit, future, option-stock) each have a REQ and ANS hook
        /// with the shared default.
        /// </summary>
        public virtual void OnQRYStockPositionREQ(QRYStockPositionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYStockPositionANS(QRYStockPositionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditPositionREQ(QRYCreditPositionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditPositionANS(QRYCreditPositionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFuturePositionREQ(QRYFuturePositionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYFuturePositionANS(QRYFuturePositionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionStockPositionREQ(QRYOptionStockPositionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYOptionStockPositionANS(QRYOptionStockPositionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYAcctOrderREQ with the shared default.
        /// </summary>
        public virtual void OnQRYAcctOrderREQ(QRYAcctOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYAcctOrderANS(QRYAcctOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYNoOrderKnockExecutionREQ with the shared default.
        /// </summary>
        public virtual void OnQRYNoOrderKnockExecutionREQ(QRYNoOrderKnockExecutionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYNoOrderKnockExecutionANS(QRYNoOrderKnockExecutionANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Batch and group order queries use separate hooks from the basket and group order
        /// submissions above.
        /// </summary>
        public virtual void OnQRYBatchOrderREQ(QRYBatchOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYBatchOrderANS(QRYBatchOrderANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYGroupOrderREQ(QRYGroupOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYGroupOrderANS(QRYGroupOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QryOptionArbitrageInfoREQ with the shared default.
        /// </summary>
        public virtual void OnQryOptionArbitrageInfoREQ(QryOptionArbitrageInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryOptionArbitrageInfoANS(QryOptionArbitrageInfoANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditReturnCashREQ(QRYCreditReturnCashREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditReturnCashANS(QRYCreditReturnCashANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QrySyncAccountAssetREQ; distinct from the SyncAccountInfo hooks.
        /// </summary>
        public virtual void OnQrySyncAccountAssetREQ(QrySyncAccountAssetREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQrySyncAccountAssetANS(QrySyncAccountAssetANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYBankTransOrderREQ with the shared default.
        /// </summary>
        public virtual void OnQRYBankTransOrderREQ(QRYBankTransOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYBankTransOrderANS(QRYBankTransOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// The LOF split and merge query hooks all forward unchanged like the rest.
        /// </summary>
        public virtual void OnQRYSplitLOFPositionREQ(QRYSplitLOFPositionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYSplitLOFPositionANS(QRYSplitLOFPositionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYSplitMainFundREQ(QRYSplitMainFundREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYSplitMainFundANS(QRYSplitMainFundANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLOFSplitMergeParamsInfoREQ(QRYLOFSplitMergeParamsInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLOFSplitMergeParamsInfoANS(QRYLOFSplitMergeParamsInfoANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLOFSplitQtyREQ(QRYLOFSplitQtyREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYLOFSplitQtyANS(QRYLOFSplitQtyANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYTransJSCashREQ with the shared default.
        /// </summary>
        public virtual void OnQRYTransJSCashREQ(QRYTransJSCashREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYTransJSCashANS(QRYTransJSCashANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYHisAssetInfoREQ with the shared default.
        /// </summary>
        public virtual void OnQRYHisAssetInfoREQ(QRYHisAssetInfoREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYHisAssetInfoANS(QRYHisAssetInfoANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYCommonQueryREQ; the default only forwards.
        /// </summary>
        public virtual void OnQRYCommonQueryREQ(QRYCommonQueryREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCommonQueryANS(QRYCommonQueryANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYCreditOrderDetailREQ with the shared default.
        /// </summary>
        public virtual void OnQRYCreditOrderDetailREQ(QRYCreditOrderDetailREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditOrderDetailANS(QRYCreditOrderDetailANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYCreditAssetUpdateREQ with the shared default.
        /// </summary>
        public virtual void OnQRYCreditAssetUpdateREQ(QRYCreditAssetUpdateREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYCreditAssetUpdateANS(QRYCreditAssetUpdateANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYAccountFetchUsableAmtREQ with the shared default.
        /// </summary>
        public virtual void OnQRYAccountFetchUsableAmtREQ(QRYAccountFetchUsableAmtREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYAccountFetchUsableAmtANS(QRYAccountFetchUsableAmtANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Today and history stock execution queries, and the history order query, each have a REQ
        /// and ANS hook.
        /// </summary>
        public virtual void OnQryTodayStockExecutionREQ(QryTodayStockExecutionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryTodayStockExecutionANS(QryTodayStockExecutionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQryHistoryStockExecutionREQ(QryHistoryStockExecutionREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryHistoryStockExecutionANS(QryHistoryStockExecutionANS message)
        {
            OnMessage(message);
        }

        public virtual void OnQryHistoryStockOrderREQ(QryHistoryStockOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQryHistoryStockOrderANS(QryHistoryStockOrderANS message)
        {
            OnMessage(message);
        }

        /// <summary>
        /// Hook for QRYPeriodOrderREQ; separate from the PeriodTRDTradeOrder submission hooks.
        /// </summary>
        public virtual void OnQRYPeriodOrderREQ(QRYPeriodOrderREQ message)
        {
            OnMessage(message);
        }

        public virtual void OnQRYPeriodOrderANS(QRYPeriodOrderANS message)
        {
            // As with every hook in the class, the argument reaches OnMessage unchanged and
            // OnMessage's result is the only effect of the default body.
            OnMessage(message);
        }
    }
}
