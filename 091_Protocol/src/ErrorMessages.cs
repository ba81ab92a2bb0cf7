using System;
using System.Collections.Generic;

namespace Protocol
{
    /// <summary>
    /// Static catalogue of six-digit error codes, each registered once with a name and a Chinese
    /// user message. The code fields and the lookup table are built together in the static
    /// constructor. That runs once, before the first use of any member of this type.
    /// </summary>
    public static class ErrorMessages
    {
		#region 业务错误代码

        /// <summary>
        /// Each code is a six-character string and lookups compare it exactly. "10001" or " 010001"
        /// will not find the entry for "010001", so callers must keep the leading zeros.
        /// </summary>
        public static string SUCCESS = "000000";
        /// <summary>
        /// The dictionary keys are copied from these field values when the type is initialised.
        /// Assigning a new value to a field afterwards does not re-key the table, so
        /// GetErrorMessage with the new value returns null.
        /// </summary>
        public static string UNSUCCESS = "999999";
        /// <summary>
        /// The 01xxxx codes cover the trading host, database, third-party links and the request
        /// envelope.
        /// </summary>
        public static string APMaintaining = "010001";
        public static string APStatusError = "010002";
        public static string DBConnecting = "010003";
        public static string DBDisconnected = "010004";
        public static string ProcessError = "010005";
        public static string ThirdPartyDisconnected = "010007";
        public static string MDSDisconnected = "010008";
        public static string InfoWriteFailure = "010009";
        public static string InfoUpdateFailure = "010010";
        public static string InfoReadFailure = "010011";
        public static string NetUsernameNotExist = "010012";
        public static string NetPasswordFailure = "010013";
        public static string NetMacAddressUnauthorized = "010014";
        public static string ThirdPartyCommiuncationFailed = "010015";
        public static string MissThirdPartySystemID = "010016";
        public static string NotFoundThirdPartySystem = "010017";
        public static string NotFoundUsableDBConnection = "010018";
        public static string QDALDisconnected = "010019";
        public static string PrepareThirdPartyPackageFailed = "010020";
        public static string UsernameExisted = "010021";
        public static string UsernameAlreadyLogining = "010022";
        public static string UsernameAlreadyLogon = "010023";
        public static string UsernameDisconnected = "010024";
        public static string UsernameNotTradable = "010025";
        public static string UsernameSettlementConfirmFailed = "010026";
        public static string NoFoundOrderSysID = "010027";
        public static string PermissionDenied = "010028";
        public static string UnPackageFailed = "010029";
        public static string InvalidParameter = "010030";
        public static string InvalidMessageCode = "010031";
        public static string ThirdSystemValidationFailed = "010032";
        public static string ThirdPartySynchronousFailed = "010033";
        public static string OptNoneThirdParty = "010034";
        /// <summary>
        /// Codes from 010101 upward cover product authorisation, auth codes, passwords,
        /// certificates and login state.
        /// </summary>
        public static string Unauthorized = "010101";
        public static string AuthCodeNotExisted = "010102";
        public static string AuthCodeExpired = "010103";
        public static string AuthCodeFrozen = "010104";
        public static string FuncNotSupported = "010105";
        public static string PasswordFailure = "010106";
        public static string LoginIDAlreadyExisted = "010107";
        public static string UpdatePasswordFailure = "010108";
        public static string NewPasswordNotChanged = "010109";
        public static string PasswordExpired = "010110";
        public static string ErrorDataPack = "010111";
        public static string NotFoundAuthService = "010113";
        public static string NoAvaiableGLBInfo = "010114";
        public static string LoginModeError = "010115";
        public static string MissLoginID = "010116";
        public static string MissAuthCode = "010117";
        public static string LoginIDNotExisted = "010118";
        public static string FirstTimeLoginPls = "010119";
        public static string SaveLoginInfoFailed = "010120";
        public static string InsertAccountFailed = "010121";
        public static string AuthCodeAlreadyActivated = "010122";
        public static string InvalidService = "010123";
        public static string SessionExpired = "010124";
        public static string AuthCodeNoActivated = "010125";
        public static string NoValidCertificate = "010126";
        public static string AnswerWrong = "010127";
        public static string AuthCodeLoginIdNotMatch = "010128";
        public static string MissCertificate = "010129";
        public static string SystemCrossDays = "010130";
        public static string LoginIDOrPasswordFailure = "010131";
        public static string OriPasswordFailure = "010132";
        public static string AuthCodeOrPasswordFailure = "010133";
        public static string InternalAcctIDVerifyFailure = "010134";
        public static string LoginIDVerifyFailure = "010135";
        public static string SystemStatusError = "010136";
        public static string Unsigned = "010137";
        public static string FirstLoginAndModifyPwd = "010138";
        /// <summary>
        /// Codes 0102xx relate to arbitrage parameters, watch lists and baskets.
        /// </summary>
        public static string SetArbitrageParamFailure = "010201";
        public static string SelfOptionalNameExisted = "010202";
        public static string StockSymbolExisted = "010203";
        public static string BasketCodeExisted = "010204";
        public static string TargetQtyNotMultipleLowBuyLimit = "010205";
        public static string BasketCodeUsed = "010206";
        public static string ComboLimitReached = "010207";
        /// <summary>
        /// The 03xxxx codes concern funding accounts and their synchronisation. They are declared
        /// before the 02xxxx codes, so declaration order is not numeric order and nothing here
        /// depends on sort order.
        /// </summary>
        public static string AccountNotExisted = "030101";
        public static string AccountExisted = "030102";
        public static string ProhibitTradingWithoutRegID = "030103";
        public static string OnlySupportDigitalPassword = "030104";
        public static string ArbitrageAccountMappingExisted = "030105";
        public static string UpdateAllotProportionFailure = "030106";
        public static string AllotProportionOverflow = "030107";
        public static string UnSuccessfulSetting = "030108";
        public static string QRYRegistrationException = "030109";
        public static string MultiAccountExisted = "030110";
        public static string SaveAccountExecption = "030111";
        public static string SaveBankAccountExecption = "030112";
        public static string SaveAccountAssetExecption = "030114";
        public static string SavePositionExecption = "030115";
        public static string PrepareRequest = "030116";
        public static string ExchangePackage = "030117";
        public static string RepeatAddException = "030118";
        public static string UpdateException = "030119";
        public static string DeleteException = "030120";
        public static string AddException = "030121";
        public static string AccountGroupExisted = "030122";
        /// <summary>
        /// The 02xxxx codes cover symbol lookup and date validation.
        /// </summary>
        public static string StockSymbolNotExisted = "020001";
        public static string DateFormatFailure = "020010";
        public static string BeginDateMustBeforeEndDate = "020011";
        /// <summary>
        /// The 04xxxx codes cover order entry and withdrawal: price limits, quantity multiples,
        /// strategies and trading state.
        /// </summary>
        public static string OrderPriceOverflow = "040001";
        public static string OrderPriceBroken = "040002";
        public static string OrderPriceExpectation = "040003";
        public static string OrderPriceFormatFailure = "040004";
        public static string MarketOrderTypeFailure = "040005";
        public static string OrderQtyNotMultipleLowBuyLimit = "040006";
        public static string OrderQtyNotMultipleLowSellLimit = "040007";
        public static string SellOrderQtyDividedOrNot = "040008";
        public static string BuyOrderQtyDividedOrNot = "040009";
        public static string OrderQtyExpectation = "040011";
        public static string UsableQtyNotEnough = "040012";
        public static string MissRegID = "040013";
        public static string FullfilledOrWithdraw = "040014";
        public static string InvalidOrderType = "040015";
        public static string ProhibitWithdrawForCurrentOrder = "040016";
        public static string APGeneratedSeqNoError = "040017";
        public static string NoOrderTradeDate = "040018";
        public static string OrderConclusion = "040019";
        public static string OrderAlreadyExist = "040020";
        public static string NotFoundNecessaryFiled = "040021";
        public static string MissPriceStrategy = "040022";
        public static string UnkownPriceStrategy = "040023";
        public static string PriceStrategyConvertFailed = "040024";
        public static string InvalidBSType = "040025";
        public static string InvalidBidAskPercent = "040026";
        public static string MissOCFlag = "040027";
        public static string InvalidETFListInfo = "040028";
        public static string NotSetNecessaryFee = "040029";
        public static string NotFoundRegistrationOrFlag = "040030";
        public static string NotFoundCurrentOrder = "040031";
        public static string OrderQtyIsLowerBuyLimit = "040032";
        public static string OrderQtyIsLowerSellLimit = "040033";
        public static string NotSetMargin = "040034";
        public static string NotAllowedToTradeWithLock = "040035";
        public static string ArbitrageNoError = "040036";
        public static string NotAllowedToTradeWithUnInitialize = "040037";
        public static string NotAllowedToTradeWithReckoning = "040038";
        public static string DirectTrade = "040039";
        public static string APIPermit = "040040";
        /// <summary>
        /// Codes 0401xx validate fills: quantity, price and duplicates.
        /// </summary>
        public static string KnockQtyMustBePositive = "040102";
        public static string KnockQtyOverflowOrderQty = "040103";
        public static string KnockPriceMustBePositive = "040105";
        public static string TheKnockOrderDuplicated = "040106";
        /// <summary>
        /// Code 0402xx covers baskets and codes 0405xx cover bank–broker transfers.
        /// </summary>
        public static string BasketCancelledBecauseOfPartialFailed = "040201";
        public static string MissBankAccountInfo = "040501";
        public static string NotValidTransferDate = "040502";
        public static string TransferAmountFormatFailure = "040503";
        public static string BankAndBrokerMappingNotExisted = "040504";
        /// <summary>
        /// The 08xxxx codes report market data problems.
        /// </summary>
        public static string QuotationException = "080001";
        public static string NotFoundQuotation = "080002";
        public static string NotFoundQuotBasicInfo = "080003";
        /// <summary>
        /// The 06xxxx codes are query-parameter and query-failure codes.
        /// </summary>
        public static string AccountIDExpectation = "060001";
        public static string CurrencyIDExpectation = "060002";
        public static string BeginDateError = "060003";
        public static string QueryFailed = "060101";


        #endregion

        #region 错误代码与错误信息对应列表
        /// <summary>
        /// Keyed by the code string. It is filled only in the static constructor and read only
        /// through GetErrorMessage, so callers never receive the stored instances directly.
        /// </summary>
        private static Dictionary<string, ErrorMessage> ErrorMessageDictionary
        {
            get;
            set;
        }
        /// <summary>
        /// Registers one entry per code above. A code field with no block here still compiles, but
        /// looking it up yields null.
        /// </summary>
        static ErrorMessages()
        {
            // A fresh table is created on type initialisation, so every ContainsKey check below
            // starts from an empty dictionary.
            ErrorMessageDictionary = new Dictionary<string, ErrorMessage>();
            #region 交易系统共用
            // Every block is guarded by ContainsKey, so if two fields ever share a value the first
            // block wins and later ones are skipped silently. Keep code values unique, or a
            // message will quietly belong to the wrong name.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SUCCESS))
            {
            ErrorMessage obj0 = new ErrorMessage();
            // ErrCode holds the same string used as the dictionary key. Deriving both from the
            // field keeps them equal.
            obj0.ErrCode = (QUABETRO.StringField)ErrorMessages.SUCCESS;
            // ErrName is a literal copy of the field name. Renaming a field does not update it, so
            // change both together.
            obj0.ErrName = "SUCCESS";
            obj0.ErrMsg = (QUABETRO.StringField)"成功";
            // Every entry registered here leaves ErrDescr empty.
            obj0.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SUCCESS] = obj0;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UNSUCCESS))
            {
            ErrorMessage obj1 = new ErrorMessage();
            obj1.ErrCode = (QUABETRO.StringField)ErrorMessages.UNSUCCESS;
            obj1.ErrName = "UNSUCCESS";
            obj1.ErrMsg = (QUABETRO.StringField)"失败";
            obj1.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UNSUCCESS] = obj1;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APMaintaining))
            {
            ErrorMessage obj2 = new ErrorMessage();
            obj2.ErrCode = (QUABETRO.StringField)ErrorMessages.APMaintaining;
            obj2.ErrName = "APMaintaining";
            obj2.ErrMsg = (QUABETRO.StringField)"交易系统维护中，请稍后再试!";
            obj2.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APMaintaining] = obj2;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APStatusError))
            {
            ErrorMessage obj3 = new ErrorMessage();
            obj3.ErrCode = (QUABETRO.StringField)ErrorMessages.APStatusError;
            obj3.ErrName = "APStatusError";
            obj3.ErrMsg = (QUABETRO.StringField)"交易系统状态不正常";
            obj3.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APStatusError] = obj3;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DBConnecting))
            {
            ErrorMessage obj4 = new ErrorMessage();
            obj4.ErrCode = (QUABETRO.StringField)ErrorMessages.DBConnecting;
            obj4.ErrName = "DBConnecting";
            obj4.ErrMsg = (QUABETRO.StringField)"系统正在尝试与数据库连接,请稍后再试!";
            obj4.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DBConnecting] = obj4;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DBDisconnected))
            {
            ErrorMessage obj5 = new ErrorMessage();
            obj5.ErrCode = (QUABETRO.StringField)ErrorMessages.DBDisconnected;
            obj5.ErrName = "DBDisconnected";
            obj5.ErrMsg = (QUABETRO.StringField)"系统无法和数据库建立连接";
            obj5.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DBDisconnected] = obj5;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProcessError))
            {
            ErrorMessage obj6 = new ErrorMessage();
            obj6.ErrCode = (QUABETRO.StringField)ErrorMessages.ProcessError;
            obj6.ErrName = "ProcessError";
            obj6.ErrMsg = (QUABETRO.StringField)"系统处理请求发生异常";
            obj6.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProcessError] = obj6;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartyDisconnected))
            {
            ErrorMessage obj8 = new ErrorMessage();
            obj8.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartyDisconnected;
            obj8.ErrName = "ThirdPartyDisconnected";
            obj8.ErrMsg = (QUABETRO.StringField)"与第三方系统连线失败";
            obj8.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartyDisconnected] = obj8;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MDSDisconnected))
            {
            ErrorMessage obj9 = new ErrorMessage();
            obj9.ErrCode = (QUABETRO.StringField)ErrorMessages.MDSDisconnected;
            obj9.ErrName = "MDSDisconnected";
            obj9.ErrMsg = (QUABETRO.StringField)"无法连接行情服务器";
            obj9.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MDSDisconnected] = obj9;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoWriteFailure))
            {
            ErrorMessage obj10 = new ErrorMessage();
            obj10.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoWriteFailure;
            obj10.ErrName = "InfoWriteFailure";
            obj10.ErrMsg = (QUABETRO.StringField)"资料库写入失败，请与客服人员联系";
            obj10.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoWriteFailure] = obj10;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoUpdateFailure))
            {
            ErrorMessage obj11 = new ErrorMessage();
            obj11.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoUpdateFailure;
            obj11.ErrName = "InfoUpdateFailure";
            obj11.ErrMsg = (QUABETRO.StringField)"资料库更新失败，请与客服人员联系";
            obj11.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoUpdateFailure] = obj11;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoReadFailure))
            {
            ErrorMessage obj12 = new ErrorMessage();
            obj12.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoReadFailure;
            obj12.ErrName = "InfoReadFailure";
            obj12.ErrMsg = (QUABETRO.StringField)"资料库读取失败，请与客服人员联系";
            obj12.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoReadFailure] = obj12;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetUsernameNotExist))
            {
            ErrorMessage obj13 = new ErrorMessage();
            obj13.ErrCode = (QUABETRO.StringField)ErrorMessages.NetUsernameNotExist;
            obj13.ErrName = "NetUsernameNotExist";
            obj13.ErrMsg = (QUABETRO.StringField)"用户名不存在";
            obj13.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetUsernameNotExist] = obj13;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetPasswordFailure))
            {
            ErrorMessage obj14 = new ErrorMessage();
            obj14.ErrCode = (QUABETRO.StringField)ErrorMessages.NetPasswordFailure;
            obj14.ErrName = "NetPasswordFailure";
            obj14.ErrMsg = (QUABETRO.StringField)"登录密码错误";
            obj14.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetPasswordFailure] = obj14;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetMacAddressUnauthorized))
            {
            ErrorMessage obj15 = new ErrorMessage();
            obj15.ErrCode = (QUABETRO.StringField)ErrorMessages.NetMacAddressUnauthorized;
            obj15.ErrName = "NetMacAddressUnauthorized";
            obj15.ErrMsg = (QUABETRO.StringField)"物理地址(MAC)未授权";
            obj15.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetMacAddressUnauthorized] = obj15;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartyCommiuncationFailed))
            {
            ErrorMessage obj16 = new ErrorMessage();
            obj16.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartyCommiuncationFailed;
            obj16.ErrName = "ThirdPartyCommiuncationFailed";
            obj16.ErrMsg = (QUABETRO.StringField)"与第三方系统交换数据失败";
            obj16.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartyCommiuncationFailed] = obj16;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissThirdPartySystemID))
            {
            ErrorMessage obj17 = new ErrorMessage();
            obj17.ErrCode = (QUABETRO.StringField)ErrorMessages.MissThirdPartySystemID;
            obj17.ErrName = "MissThirdPartySystemID";
            obj17.ErrMsg = (QUABETRO.StringField)"缺少第三方系统标识";
            obj17.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissThirdPartySystemID] = obj17;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundThirdPartySystem))
            {
            ErrorMessage obj18 = new ErrorMessage();
            obj18.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundThirdPartySystem;
            obj18.ErrName = "NotFoundThirdPartySystem";
            obj18.ErrMsg = (QUABETRO.StringField)"没有找到对应的第三方系统";
            obj18.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundThirdPartySystem] = obj18;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundUsableDBConnection))
            {
            ErrorMessage obj19 = new ErrorMessage();
            obj19.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundUsableDBConnection;
            obj19.ErrName = "NotFoundUsableDBConnection";
            obj19.ErrMsg = (QUABETRO.StringField)"未取得可用的数据库连接";
            obj19.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundUsableDBConnection] = obj19;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QDALDisconnected))
            {
            ErrorMessage obj20 = new ErrorMessage();
            obj20.ErrCode = (QUABETRO.StringField)ErrorMessages.QDALDisconnected;
            obj20.ErrName = "QDALDisconnected";
            obj20.ErrMsg = (QUABETRO.StringField)"无法连接服务器端行情服务";
            obj20.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QDALDisconnected] = obj20;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PrepareThirdPartyPackageFailed))
            {
            ErrorMessage obj21 = new ErrorMessage();
            obj21.ErrCode = (QUABETRO.StringField)ErrorMessages.PrepareThirdPartyPackageFailed;
            obj21.ErrName = "PrepareThirdPartyPackageFailed";
            obj21.ErrMsg = (QUABETRO.StringField)"准备第三方系统交互数据失败";
            obj21.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PrepareThirdPartyPackageFailed] = obj21;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameExisted))
            {
            ErrorMessage obj22 = new ErrorMessage();
            obj22.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameExisted;
            obj22.ErrName = "UsernameExisted";
            obj22.ErrMsg = (QUABETRO.StringField)"该用户名已存在,不允许重复登录";
            obj22.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameExisted] = obj22;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameAlreadyLogining))
            {
            ErrorMessage obj23 = new ErrorMessage();
            obj23.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameAlreadyLogining;
            obj23.ErrName = "UsernameAlreadyLogining";
            obj23.ErrMsg = (QUABETRO.StringField)"该用户已登录中,不允许重复登录";
            obj23.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameAlreadyLogining] = obj23;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameAlreadyLogon))
            {
            ErrorMessage obj24 = new ErrorMessage();
            obj24.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameAlreadyLogon;
            obj24.ErrName = "UsernameAlreadyLogon";
            obj24.ErrMsg = (QUABETRO.StringField)"该用户已登录,不允许重复登录";
            obj24.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameAlreadyLogon] = obj24;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameDisconnected))
            {
            ErrorMessage obj25 = new ErrorMessage();
            obj25.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameDisconnected;
            obj25.ErrName = "UsernameDisconnected";
            obj25.ErrMsg = (QUABETRO.StringField)"该用户已断线,不允许发送此请求,请重新登陆";
            obj25.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameDisconnected] = obj25;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameNotTradable))
            {
            ErrorMessage obj26 = new ErrorMessage();
            obj26.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameNotTradable;
            obj26.ErrName = "UsernameNotTradable";
            obj26.ErrMsg = (QUABETRO.StringField)"该用户当前状态不允许交易";
            obj26.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameNotTradable] = obj26;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameSettlementConfirmFailed))
            {
            ErrorMessage obj27 = new ErrorMessage();
            obj27.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameSettlementConfirmFailed;
            obj27.ErrName = "UsernameSettlementConfirmFailed";
            obj27.ErrMsg = (QUABETRO.StringField)"用户清算结果确认失败";
            obj27.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameSettlementConfirmFailed] = obj27;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoFoundOrderSysID))
            {
            ErrorMessage obj28 = new ErrorMessage();
            obj28.ErrCode = (QUABETRO.StringField)ErrorMessages.NoFoundOrderSysID;
            obj28.ErrName = "NoFoundOrderSysID";
            // Messages containing {0} are composite-format templates. Formatting them with
            // String.Format needs at least one argument, or a FormatException is thrown.
            obj28.ErrMsg = (QUABETRO.StringField)"撤单请求，查不到原OrderSysID,合同号{0}";
            obj28.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoFoundOrderSysID] = obj28;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PermissionDenied))
            {
            ErrorMessage obj29 = new ErrorMessage();
            obj29.ErrCode = (QUABETRO.StringField)ErrorMessages.PermissionDenied;
            obj29.ErrName = "PermissionDenied";
            obj29.ErrMsg = (QUABETRO.StringField)"无本次请求的功能权限";
            obj29.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PermissionDenied] = obj29;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnPackageFailed))
            {
            ErrorMessage obj30 = new ErrorMessage();
            obj30.ErrCode = (QUABETRO.StringField)ErrorMessages.UnPackageFailed;
            obj30.ErrName = "UnPackageFailed";
            obj30.ErrMsg = (QUABETRO.StringField)"请求数据解包失败";
            obj30.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnPackageFailed] = obj30;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidParameter))
            {
            ErrorMessage obj31 = new ErrorMessage();
            obj31.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidParameter;
            obj31.ErrName = "InvalidParameter";
            obj31.ErrMsg = (QUABETRO.StringField)"请求数据参数错误";
            obj31.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidParameter] = obj31;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidMessageCode))
            {
            ErrorMessage obj32 = new ErrorMessage();
            obj32.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidMessageCode;
            obj32.ErrName = "InvalidMessageCode";
            obj32.ErrMsg = (QUABETRO.StringField)"请求消息代码错误";
            obj32.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidMessageCode] = obj32;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdSystemValidationFailed))
            {
            ErrorMessage obj33 = new ErrorMessage();
            obj33.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdSystemValidationFailed;
            obj33.ErrName = "ThirdSystemValidationFailed";
            obj33.ErrMsg = (QUABETRO.StringField)"第三方验证失败,{0}";
            obj33.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdSystemValidationFailed] = obj33;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartySynchronousFailed))
            {
            ErrorMessage obj34 = new ErrorMessage();
            obj34.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartySynchronousFailed;
            obj34.ErrName = "ThirdPartySynchronousFailed";
            obj34.ErrMsg = (QUABETRO.StringField)"与第三方系统同步数据失败";
            obj34.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartySynchronousFailed] = obj34;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OptNoneThirdParty))
            {
            ErrorMessage obj35 = new ErrorMessage();
            obj35.ErrCode = (QUABETRO.StringField)ErrorMessages.OptNoneThirdParty;
            obj35.ErrName = "OptNoneThirdParty";
            obj35.ErrMsg = (QUABETRO.StringField)"当前操作员未配置连接的系统!";
            obj35.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OptNoneThirdParty] = obj35;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.Unauthorized))
            {
            ErrorMessage obj36 = new ErrorMessage();
            obj36.ErrCode = (QUABETRO.StringField)ErrorMessages.Unauthorized;
            obj36.ErrName = "Unauthorized";
            obj36.ErrMsg = (QUABETRO.StringField)"该产品尚未进行授权";
            obj36.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.Unauthorized] = obj36;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeNotExisted))
            {
            ErrorMessage obj37 = new ErrorMessage();
            obj37.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeNotExisted;
            obj37.ErrName = "AuthCodeNotExisted";
            obj37.ErrMsg = (QUABETRO.StringField)"授权码不存在";
            obj37.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeNotExisted] = obj37;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeExpired))
            {
            ErrorMessage obj38 = new ErrorMessage();
            obj38.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeExpired;
            obj38.ErrName = "AuthCodeExpired";
            obj38.ErrMsg = (QUABETRO.StringField)"授权码已过期";
            obj38.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeExpired] = obj38;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeFrozen))
            {
            ErrorMessage obj39 = new ErrorMessage();
            obj39.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeFrozen;
            obj39.ErrName = "AuthCodeFrozen";
            obj39.ErrMsg = (QUABETRO.StringField)"授权码已冻结";
            obj39.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeFrozen] = obj39;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FuncNotSupported))
            {
            ErrorMessage obj40 = new ErrorMessage();
            obj40.ErrCode = (QUABETRO.StringField)ErrorMessages.FuncNotSupported;
            obj40.ErrName = "FuncNotSupported";
            obj40.ErrMsg = (QUABETRO.StringField)"系统不支持该功能";
            obj40.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FuncNotSupported] = obj40;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PasswordFailure))
            {
            ErrorMessage obj41 = new ErrorMessage();
            obj41.ErrCode = (QUABETRO.StringField)ErrorMessages.PasswordFailure;
            obj41.ErrName = "PasswordFailure";
            obj41.ErrMsg = (QUABETRO.StringField)"密码错误";
            obj41.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PasswordFailure] = obj41;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDAlreadyExisted))
            {
            ErrorMessage obj42 = new ErrorMessage();
            obj42.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDAlreadyExisted;
            obj42.ErrName = "LoginIDAlreadyExisted";
            obj42.ErrMsg = (QUABETRO.StringField)"登录账号已存在";
            obj42.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDAlreadyExisted] = obj42;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdatePasswordFailure))
            {
            ErrorMessage obj43 = new ErrorMessage();
            obj43.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdatePasswordFailure;
            obj43.ErrName = "UpdatePasswordFailure";
            obj43.ErrMsg = (QUABETRO.StringField)"修改系统密码错误";
            obj43.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdatePasswordFailure] = obj43;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NewPasswordNotChanged))
            {
            ErrorMessage obj44 = new ErrorMessage();
            obj44.ErrCode = (QUABETRO.StringField)ErrorMessages.NewPasswordNotChanged;
            obj44.ErrName = "NewPasswordNotChanged";
            obj44.ErrMsg = (QUABETRO.StringField)"新系统密码与原系统密码相同,请重新设置";
            obj44.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NewPasswordNotChanged] = obj44;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PasswordExpired))
            {
            ErrorMessage obj45 = new ErrorMessage();
            obj45.ErrCode = (QUABETRO.StringField)ErrorMessages.PasswordExpired;
            obj45.ErrName = "PasswordExpired";
            obj45.ErrMsg = (QUABETRO.StringField)"系统密码已过期，请修改密码";
            obj45.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PasswordExpired] = obj45;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ErrorDataPack))
            {
            ErrorMessage obj46 = new ErrorMessage();
            obj46.ErrCode = (QUABETRO.StringField)ErrorMessages.ErrorDataPack;
            obj46.ErrName = "ErrorDataPack";
            obj46.ErrMsg = (QUABETRO.StringField)"客户端的数据包不正确，缺少送{0}";
            obj46.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ErrorDataPack] = obj46;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundAuthService))
            {
            ErrorMessage obj48 = new ErrorMessage();
            obj48.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundAuthService;
            obj48.ErrName = "NotFoundAuthService";
            obj48.ErrMsg = (QUABETRO.StringField)"无授权连接服务";
            obj48.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundAuthService] = obj48;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoAvaiableGLBInfo))
            {
            ErrorMessage obj49 = new ErrorMessage();
            obj49.ErrCode = (QUABETRO.StringField)ErrorMessages.NoAvaiableGLBInfo;
            obj49.ErrName = "NoAvaiableGLBInfo";
            obj49.ErrMsg = (QUABETRO.StringField)"无可用的连线信息";
            obj49.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoAvaiableGLBInfo] = obj49;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginModeError))
            {
            ErrorMessage obj50 = new ErrorMessage();
            obj50.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginModeError;
            obj50.ErrName = "LoginModeError";
            obj50.ErrMsg = (QUABETRO.StringField)"缺少登录方式或登录方式错误";
            obj50.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginModeError] = obj50;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissLoginID))
            {
            ErrorMessage obj51 = new ErrorMessage();
            obj51.ErrCode = (QUABETRO.StringField)ErrorMessages.MissLoginID;
            obj51.ErrName = "MissLoginID";
            obj51.ErrMsg = (QUABETRO.StringField)"缺少登录用户名";
            obj51.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissLoginID] = obj51;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissAuthCode))
            {
            ErrorMessage obj52 = new ErrorMessage();
            obj52.ErrCode = (QUABETRO.StringField)ErrorMessages.MissAuthCode;
            obj52.ErrName = "MissAuthCode";
            obj52.ErrMsg = (QUABETRO.StringField)"缺少授权码";
            obj52.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissAuthCode] = obj52;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDNotExisted))
            {
            ErrorMessage obj53 = new ErrorMessage();
            obj53.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDNotExisted;
            obj53.ErrName = "LoginIDNotExisted";
            obj53.ErrMsg = (QUABETRO.StringField)"登录用户名不存在";
            obj53.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDNotExisted] = obj53;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FirstTimeLoginPls))
            {
            ErrorMessage obj54 = new ErrorMessage();
            obj54.ErrCode = (QUABETRO.StringField)ErrorMessages.FirstTimeLoginPls;
            obj54.ErrName = "FirstTimeLoginPls";
            obj54.ErrMsg = (QUABETRO.StringField)"第一次使用本系统，请使用【首次登录】方式进行登录";
            obj54.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FirstTimeLoginPls] = obj54;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveLoginInfoFailed))
            {
            ErrorMessage obj55 = new ErrorMessage();
            obj55.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveLoginInfoFailed;
            obj55.ErrName = "SaveLoginInfoFailed";
            obj55.ErrMsg = (QUABETRO.StringField)"保存登录信息失败";
            obj55.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveLoginInfoFailed] = obj55;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InsertAccountFailed))
            {
            ErrorMessage obj56 = new ErrorMessage();
            obj56.ErrCode = (QUABETRO.StringField)ErrorMessages.InsertAccountFailed;
            obj56.ErrName = "InsertAccountFailed";
            obj56.ErrMsg = (QUABETRO.StringField)"记录资金账号失败";
            obj56.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InsertAccountFailed] = obj56;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeAlreadyActivated))
            {
            ErrorMessage obj57 = new ErrorMessage();
            obj57.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeAlreadyActivated;
            obj57.ErrName = "AuthCodeAlreadyActivated";
            obj57.ErrMsg = (QUABETRO.StringField)"授权码已激活";
            obj57.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeAlreadyActivated] = obj57;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidService))
            {
            ErrorMessage obj58 = new ErrorMessage();
            obj58.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidService;
            obj58.ErrName = "InvalidService";
            obj58.ErrMsg = (QUABETRO.StringField)"无效的服务类型";
            obj58.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidService] = obj58;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SessionExpired))
            {
            ErrorMessage obj59 = new ErrorMessage();
            obj59.ErrCode = (QUABETRO.StringField)ErrorMessages.SessionExpired;
            obj59.ErrName = "SessionExpired";
            obj59.ErrMsg = (QUABETRO.StringField)"会话(Session)已过期";
            obj59.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SessionExpired] = obj59;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeNoActivated))
            {
            ErrorMessage obj60 = new ErrorMessage();
            obj60.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeNoActivated;
            obj60.ErrName = "AuthCodeNoActivated";
            obj60.ErrMsg = (QUABETRO.StringField)"授权码还未激活";
            obj60.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeNoActivated] = obj60;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoValidCertificate))
            {
            ErrorMessage obj61 = new ErrorMessage();
            obj61.ErrCode = (QUABETRO.StringField)ErrorMessages.NoValidCertificate;
            obj61.ErrName = "NoValidCertificate";
            obj61.ErrMsg = (QUABETRO.StringField)"缺少有效的数字证书";
            obj61.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoValidCertificate] = obj61;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AnswerWrong))
            {
            ErrorMessage obj62 = new ErrorMessage();
            obj62.ErrCode = (QUABETRO.StringField)ErrorMessages.AnswerWrong;
            obj62.ErrName = "AnswerWrong";
            obj62.ErrMsg = (QUABETRO.StringField)"问题答案不正确";
            obj62.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AnswerWrong] = obj62;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeLoginIdNotMatch))
            {
            ErrorMessage obj63 = new ErrorMessage();
            obj63.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeLoginIdNotMatch;
            obj63.ErrName = "AuthCodeLoginIdNotMatch";
            obj63.ErrMsg = (QUABETRO.StringField)"授权码与登录用户名不匹配";
            obj63.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeLoginIdNotMatch] = obj63;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissCertificate))
            {
            ErrorMessage obj64 = new ErrorMessage();
            obj64.ErrCode = (QUABETRO.StringField)ErrorMessages.MissCertificate;
            obj64.ErrName = "MissCertificate";
            obj64.ErrMsg = (QUABETRO.StringField)"缺少数字证书";
            obj64.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissCertificate] = obj64;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SystemCrossDays))
            {
            ErrorMessage obj65 = new ErrorMessage();
            obj65.ErrCode = (QUABETRO.StringField)ErrorMessages.SystemCrossDays;
            obj65.ErrName = "SystemCrossDays";
            obj65.ErrMsg = (QUABETRO.StringField)"系统已跨日，请重新登录";
            obj65.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SystemCrossDays] = obj65;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDOrPasswordFailure))
            {
            ErrorMessage obj66 = new ErrorMessage();
            obj66.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDOrPasswordFailure;
            obj66.ErrName = "LoginIDOrPasswordFailure";
            obj66.ErrMsg = (QUABETRO.StringField)"登录用户名或密码错误";
            obj66.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDOrPasswordFailure] = obj66;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OriPasswordFailure))
            {
            ErrorMessage obj67 = new ErrorMessage();
            obj67.ErrCode = (QUABETRO.StringField)ErrorMessages.OriPasswordFailure;
            obj67.ErrName = "OriPasswordFailure";
            obj67.ErrMsg = (QUABETRO.StringField)"原密码错误";
            obj67.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OriPasswordFailure] = obj67;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeOrPasswordFailure))
            {
            ErrorMessage obj68 = new ErrorMessage();
            obj68.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeOrPasswordFailure;
            obj68.ErrName = "AuthCodeOrPasswordFailure";
            obj68.ErrMsg = (QUABETRO.StringField)"授权码或密码错误";
            obj68.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeOrPasswordFailure] = obj68;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InternalAcctIDVerifyFailure))
            {
            ErrorMessage obj69 = new ErrorMessage();
            obj69.ErrCode = (QUABETRO.StringField)ErrorMessages.InternalAcctIDVerifyFailure;
            obj69.ErrName = "InternalAcctIDVerifyFailure";
            obj69.ErrMsg = (QUABETRO.StringField)"资金帐户验证失败";
            obj69.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InternalAcctIDVerifyFailure] = obj69;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDVerifyFailure))
            {
            ErrorMessage obj70 = new ErrorMessage();
            obj70.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDVerifyFailure;
            obj70.ErrName = "LoginIDVerifyFailure";
            obj70.ErrMsg = (QUABETRO.StringField)"登录帐户验证失败";
            obj70.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDVerifyFailure] = obj70;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SystemStatusError))
            {
            ErrorMessage obj72 = new ErrorMessage();
            obj72.ErrCode = (QUABETRO.StringField)ErrorMessages.SystemStatusError;
            obj72.ErrName = "SystemStatusError";
            obj72.ErrMsg = (QUABETRO.StringField)"系统当前状态不正常，请稍侯尝试登录";
            obj72.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SystemStatusError] = obj72;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.Unsigned))
            {
            ErrorMessage obj73 = new ErrorMessage();
            obj73.ErrCode = (QUABETRO.StringField)ErrorMessages.Unsigned;
            obj73.ErrName = "Unsigned";
            obj73.ErrMsg = (QUABETRO.StringField)"该帐户未签约，请点击红色【签约】按钮";
            obj73.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.Unsigned] = obj73;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FirstLoginAndModifyPwd))
            {
            ErrorMessage obj74 = new ErrorMessage();
            obj74.ErrCode = (QUABETRO.StringField)ErrorMessages.FirstLoginAndModifyPwd;
            obj74.ErrName = "FirstLoginAndModifyPwd";
            obj74.ErrMsg = (QUABETRO.StringField)"首次登录,需要重新设置密码";
            obj74.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FirstLoginAndModifyPwd] = obj74;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SetArbitrageParamFailure))
            {
            ErrorMessage obj75 = new ErrorMessage();
            obj75.ErrCode = (QUABETRO.StringField)ErrorMessages.SetArbitrageParamFailure;
            obj75.ErrName = "SetArbitrageParamFailure";
            obj75.ErrMsg = (QUABETRO.StringField)"期现套利参数设置错误";
            obj75.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SetArbitrageParamFailure] = obj75;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SelfOptionalNameExisted))
            {
            ErrorMessage obj76 = new ErrorMessage();
            obj76.ErrCode = (QUABETRO.StringField)ErrorMessages.SelfOptionalNameExisted;
            obj76.ErrName = "SelfOptionalNameExisted";
            obj76.ErrMsg = (QUABETRO.StringField)"已有与{0}相同的自选组";
            obj76.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SelfOptionalNameExisted] = obj76;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.StockSymbolExisted))
            {
            ErrorMessage obj77 = new ErrorMessage();
            obj77.ErrCode = (QUABETRO.StringField)ErrorMessages.StockSymbolExisted;
            obj77.ErrName = "StockSymbolExisted";
            obj77.ErrMsg = (QUABETRO.StringField)"证券代码已存在";
            obj77.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.StockSymbolExisted] = obj77;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCodeExisted))
            {
            ErrorMessage obj78 = new ErrorMessage();
            obj78.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCodeExisted;
            obj78.ErrName = "BasketCodeExisted";
            obj78.ErrMsg = (QUABETRO.StringField)"组合代码{0}已存在";
            obj78.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCodeExisted] = obj78;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TargetQtyNotMultipleLowBuyLimit))
            {
            ErrorMessage obj79 = new ErrorMessage();
            obj79.ErrCode = (QUABETRO.StringField)ErrorMessages.TargetQtyNotMultipleLowBuyLimit;
            obj79.ErrName = "TargetQtyNotMultipleLowBuyLimit";
            obj79.ErrMsg = (QUABETRO.StringField)"目标数量必须是买入下限的整数倍";
            obj79.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TargetQtyNotMultipleLowBuyLimit] = obj79;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCodeUsed))
            {
            ErrorMessage obj80 = new ErrorMessage();
            obj80.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCodeUsed;
            obj80.ErrName = "BasketCodeUsed";
            obj80.ErrMsg = (QUABETRO.StringField)"该组合正在使用中，不允许删除!";
            obj80.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCodeUsed] = obj80;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ComboLimitReached))
            {
            ErrorMessage obj81 = new ErrorMessage();
            obj81.ErrCode = (QUABETRO.StringField)ErrorMessages.ComboLimitReached;
            obj81.ErrName = "ComboLimitReached";
            obj81.ErrMsg = (QUABETRO.StringField)"该用户组合数量超过最大数量，不能创建组合";
            obj81.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ComboLimitReached] = obj81;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountNotExisted))
            {
            ErrorMessage obj82 = new ErrorMessage();
            obj82.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountNotExisted;
            obj82.ErrName = "AccountNotExisted";
            obj82.ErrMsg = (QUABETRO.StringField)"资金账号不存在";
            obj82.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountNotExisted] = obj82;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountExisted))
            {
            ErrorMessage obj83 = new ErrorMessage();
            obj83.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountExisted;
            obj83.ErrName = "AccountExisted";
            obj83.ErrMsg = (QUABETRO.StringField)"该资金帐号已存在";
            obj83.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountExisted] = obj83;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProhibitTradingWithoutRegID))
            {
            ErrorMessage obj84 = new ErrorMessage();
            obj84.ErrCode = (QUABETRO.StringField)ErrorMessages.ProhibitTradingWithoutRegID;
            obj84.ErrName = "ProhibitTradingWithoutRegID";
            obj84.ErrMsg = (QUABETRO.StringField)"该资金账号没有股东代码，不允许交易";
            obj84.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProhibitTradingWithoutRegID] = obj84;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OnlySupportDigitalPassword))
            {
            ErrorMessage obj85 = new ErrorMessage();
            obj85.ErrCode = (QUABETRO.StringField)ErrorMessages.OnlySupportDigitalPassword;
            obj85.ErrName = "OnlySupportDigitalPassword";
            obj85.ErrMsg = (QUABETRO.StringField)"只允许设置数字密码";
            obj85.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OnlySupportDigitalPassword] = obj85;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ArbitrageAccountMappingExisted))
            {
            ErrorMessage obj86 = new ErrorMessage();
            obj86.ErrCode = (QUABETRO.StringField)ErrorMessages.ArbitrageAccountMappingExisted;
            obj86.ErrName = "ArbitrageAccountMappingExisted";
            obj86.ErrMsg = (QUABETRO.StringField)"期现套利关系已存在";
            obj86.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ArbitrageAccountMappingExisted] = obj86;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdateAllotProportionFailure))
            {
            ErrorMessage obj87 = new ErrorMessage();
            obj87.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdateAllotProportionFailure;
            obj87.ErrName = "UpdateAllotProportionFailure";
            obj87.ErrMsg = (QUABETRO.StringField)"修改分配比例出错";
            obj87.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdateAllotProportionFailure] = obj87;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AllotProportionOverflow))
            {
            ErrorMessage obj88 = new ErrorMessage();
            obj88.ErrCode = (QUABETRO.StringField)ErrorMessages.AllotProportionOverflow;
            obj88.ErrName = "AllotProportionOverflow";
            obj88.ErrMsg = (QUABETRO.StringField)"设置分配比例超过100%";
            obj88.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AllotProportionOverflow] = obj88;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnSuccessfulSetting))
            {
            ErrorMessage obj89 = new ErrorMessage();
            obj89.ErrCode = (QUABETRO.StringField)ErrorMessages.UnSuccessfulSetting;
            obj89.ErrName = "UnSuccessfulSetting";
            obj89.ErrMsg = (QUABETRO.StringField)"设置失败";
            obj89.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnSuccessfulSetting] = obj89;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QRYRegistrationException))
            {
            ErrorMessage obj90 = new ErrorMessage();
            obj90.ErrCode = (QUABETRO.StringField)ErrorMessages.QRYRegistrationException;
            obj90.ErrName = "QRYRegistrationException";
            obj90.ErrMsg = (QUABETRO.StringField)"查询股东操作失败";
            obj90.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QRYRegistrationException] = obj90;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MultiAccountExisted))
            {
            ErrorMessage obj91 = new ErrorMessage();
            obj91.ErrCode = (QUABETRO.StringField)ErrorMessages.MultiAccountExisted;
            obj91.ErrName = "MultiAccountExisted";
            obj91.ErrMsg = (QUABETRO.StringField)"该资金帐号已存在";
            obj91.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MultiAccountExisted] = obj91;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveAccountExecption))
            {
            ErrorMessage obj92 = new ErrorMessage();
            obj92.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveAccountExecption;
            obj92.ErrName = "SaveAccountExecption";
            obj92.ErrMsg = (QUABETRO.StringField)"保存资金账号失败";
            obj92.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveAccountExecption] = obj92;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveBankAccountExecption))
            {
            ErrorMessage obj93 = new ErrorMessage();
            obj93.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveBankAccountExecption;
            obj93.ErrName = "SaveBankAccountExecption";
            obj93.ErrMsg = (QUABETRO.StringField)"同步银行信息失败";
            obj93.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveBankAccountExecption] = obj93;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveAccountAssetExecption))
            {
            ErrorMessage obj94 = new ErrorMessage();
            obj94.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveAccountAssetExecption;
            obj94.ErrName = "SaveAccountAssetExecption";
            obj94.ErrMsg = (QUABETRO.StringField)"同步期货资金失败";
            obj94.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveAccountAssetExecption] = obj94;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SavePositionExecption))
            {
            ErrorMessage obj95 = new ErrorMessage();
            obj95.ErrCode = (QUABETRO.StringField)ErrorMessages.SavePositionExecption;
            obj95.ErrName = "SavePositionExecption";
            obj95.ErrMsg = (QUABETRO.StringField)"同步持仓失败";
            obj95.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SavePositionExecption] = obj95;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PrepareRequest))
            {
            ErrorMessage obj96 = new ErrorMessage();
            obj96.ErrCode = (QUABETRO.StringField)ErrorMessages.PrepareRequest;
            obj96.ErrName = "PrepareRequest";
            obj96.ErrMsg = (QUABETRO.StringField)"委托请求数据报文设置失败";
            obj96.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PrepareRequest] = obj96;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ExchangePackage))
            {
            ErrorMessage obj97 = new ErrorMessage();
            obj97.ErrCode = (QUABETRO.StringField)ErrorMessages.ExchangePackage;
            obj97.ErrName = "ExchangePackage";
            obj97.ErrMsg = (QUABETRO.StringField)"委托请求数据报文交换失败";
            obj97.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ExchangePackage] = obj97;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.RepeatAddException))
            {
            ErrorMessage obj98 = new ErrorMessage();
            obj98.ErrCode = (QUABETRO.StringField)ErrorMessages.RepeatAddException;
            obj98.ErrName = "RepeatAddException";
            obj98.ErrMsg = (QUABETRO.StringField)"添加失败，该条记录已经存在";
            obj98.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.RepeatAddException] = obj98;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdateException))
            {
            ErrorMessage obj99 = new ErrorMessage();
            obj99.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdateException;
            obj99.ErrName = "UpdateException";
            obj99.ErrMsg = (QUABETRO.StringField)"修改失败";
            obj99.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdateException] = obj99;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DeleteException))
            {
            ErrorMessage obj100 = new ErrorMessage();
            obj100.ErrCode = (QUABETRO.StringField)ErrorMessages.DeleteException;
            obj100.ErrName = "DeleteException";
            obj100.ErrMsg = (QUABETRO.StringField)"删除失败";
            obj100.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DeleteException] = obj100;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AddException))
            {
            ErrorMessage obj101 = new ErrorMessage();
            obj101.ErrCode = (QUABETRO.StringField)ErrorMessages.AddException;
            obj101.ErrName = "AddException";
            obj101.ErrMsg = (QUABETRO.StringField)"添加失败";
            obj101.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AddException] = obj101;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountGroupExisted))
            {
            ErrorMessage obj102 = new ErrorMessage();
            obj102.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountGroupExisted;
            obj102.ErrName = "AccountGroupExisted";
            obj102.ErrMsg = (QUABETRO.StringField)"相同设置的帐号组已存在";
            obj102.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountGroupExisted] = obj102;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.StockSymbolNotExisted))
            {
            ErrorMessage obj103 = new ErrorMessage();
            obj103.ErrCode = (QUABETRO.StringField)ErrorMessages.StockSymbolNotExisted;
            obj103.ErrName = "StockSymbolNotExisted";
            obj103.ErrMsg = (QUABETRO.StringField)"证券代码不存在,证券代码{0}";
            obj103.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.StockSymbolNotExisted] = obj103;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DateFormatFailure))
            {
            ErrorMessage obj105 = new ErrorMessage();
            obj105.ErrCode = (QUABETRO.StringField)ErrorMessages.DateFormatFailure;
            obj105.ErrName = "DateFormatFailure";
            obj105.ErrMsg = (QUABETRO.StringField)"日期格式不正确，应为YYYY-MM-DD";
            obj105.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DateFormatFailure] = obj105;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BeginDateMustBeforeEndDate))
            {
            ErrorMessage obj106 = new ErrorMessage();
            obj106.ErrCode = (QUABETRO.StringField)ErrorMessages.BeginDateMustBeforeEndDate;
            obj106.ErrName = "BeginDateMustBeforeEndDate";
            obj106.ErrMsg = (QUABETRO.StringField)"开始日期不能大于结束日期";
            obj106.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BeginDateMustBeforeEndDate] = obj106;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceOverflow))
            {
            ErrorMessage obj110 = new ErrorMessage();
            obj110.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceOverflow;
            obj110.ErrName = "OrderPriceOverflow";
            obj110.ErrMsg = (QUABETRO.StringField)"委托价格超过涨停价格（{0}）";
            obj110.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceOverflow] = obj110;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceBroken))
            {
            ErrorMessage obj111 = new ErrorMessage();
            obj111.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceBroken;
            obj111.ErrName = "OrderPriceBroken";
            obj111.ErrMsg = (QUABETRO.StringField)"委托价格低于跌停价格（{0}）";
            obj111.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceBroken] = obj111;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceExpectation))
            {
            ErrorMessage obj112 = new ErrorMessage();
            obj112.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceExpectation;
            obj112.ErrName = "OrderPriceExpectation";
            obj112.ErrMsg = (QUABETRO.StringField)"委托价格未输入，不允许报单";
            obj112.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceExpectation] = obj112;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceFormatFailure))
            {
            ErrorMessage obj113 = new ErrorMessage();
            obj113.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceFormatFailure;
            obj113.ErrName = "OrderPriceFormatFailure";
            obj113.ErrMsg = (QUABETRO.StringField)"委托价格小数位不符合交易所规定";
            obj113.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceFormatFailure] = obj113;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MarketOrderTypeFailure))
            {
            ErrorMessage obj114 = new ErrorMessage();
            obj114.ErrCode = (QUABETRO.StringField)ErrorMessages.MarketOrderTypeFailure;
            obj114.ErrName = "MarketOrderTypeFailure";
            obj114.ErrMsg = (QUABETRO.StringField)"市价委托不是交易所规定的市价类型";
            obj114.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MarketOrderTypeFailure] = obj114;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyNotMultipleLowBuyLimit))
            {
            ErrorMessage obj115 = new ErrorMessage();
            obj115.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyNotMultipleLowBuyLimit;
            obj115.ErrName = "OrderQtyNotMultipleLowBuyLimit";
            obj115.ErrMsg = (QUABETRO.StringField)"委托数量必须是买入下限的整数倍";
            obj115.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyNotMultipleLowBuyLimit] = obj115;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyNotMultipleLowSellLimit))
            {
            ErrorMessage obj116 = new ErrorMessage();
            obj116.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyNotMultipleLowSellLimit;
            obj116.ErrName = "OrderQtyNotMultipleLowSellLimit";
            obj116.ErrMsg = (QUABETRO.StringField)"委托数量必须是卖出下限的整数倍";
            obj116.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyNotMultipleLowSellLimit] = obj116;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SellOrderQtyDividedOrNot))
            {
            ErrorMessage obj117 = new ErrorMessage();
            obj117.ErrCode = (QUABETRO.StringField)ErrorMessages.SellOrderQtyDividedOrNot;
            obj117.ErrName = "SellOrderQtyDividedOrNot";
            obj117.ErrMsg = (QUABETRO.StringField)"卖出数量超过委托上限，是否分笔委托";
            obj117.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SellOrderQtyDividedOrNot] = obj117;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BuyOrderQtyDividedOrNot))
            {
            ErrorMessage obj118 = new ErrorMessage();
            obj118.ErrCode = (QUABETRO.StringField)ErrorMessages.BuyOrderQtyDividedOrNot;
            obj118.ErrName = "BuyOrderQtyDividedOrNot";
            obj118.ErrMsg = (QUABETRO.StringField)"买入数量超过委托上限，是否分笔委托";
            obj118.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BuyOrderQtyDividedOrNot] = obj118;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyExpectation))
            {
            ErrorMessage obj119 = new ErrorMessage();
            obj119.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyExpectation;
            obj119.ErrName = "OrderQtyExpectation";
            obj119.ErrMsg = (QUABETRO.StringField)"委托数量有误，不允许报单";
            obj119.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyExpectation] = obj119;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsableQtyNotEnough))
            {
            ErrorMessage obj120 = new ErrorMessage();
            obj120.ErrCode = (QUABETRO.StringField)ErrorMessages.UsableQtyNotEnough;
            obj120.ErrName = "UsableQtyNotEnough";
            obj120.ErrMsg = (QUABETRO.StringField)"股份可用数不足，尚需{0}";
            obj120.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsableQtyNotEnough] = obj120;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissRegID))
            {
            ErrorMessage obj121 = new ErrorMessage();
            obj121.ErrCode = (QUABETRO.StringField)ErrorMessages.MissRegID;
            obj121.ErrName = "MissRegID";
            obj121.ErrMsg = (QUABETRO.StringField)"该资金账号下无市场{0}的股东代码";
            obj121.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissRegID] = obj121;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FullfilledOrWithdraw))
            {
            ErrorMessage obj122 = new ErrorMessage();
            obj122.ErrCode = (QUABETRO.StringField)ErrorMessages.FullfilledOrWithdraw;
            obj122.ErrName = "FullfilledOrWithdraw";
            obj122.ErrMsg = (QUABETRO.StringField)"该笔委托已全部成交或撤单";
            obj122.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FullfilledOrWithdraw] = obj122;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidOrderType))
            {
            ErrorMessage obj123 = new ErrorMessage();
            obj123.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidOrderType;
            obj123.ErrName = "InvalidOrderType";
            obj123.ErrMsg = (QUABETRO.StringField)"无效的委托类别";
            obj123.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidOrderType] = obj123;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProhibitWithdrawForCurrentOrder))
            {
            ErrorMessage obj124 = new ErrorMessage();
            obj124.ErrCode = (QUABETRO.StringField)ErrorMessages.ProhibitWithdrawForCurrentOrder;
            obj124.ErrName = "ProhibitWithdrawForCurrentOrder";
            obj124.ErrMsg = (QUABETRO.StringField)"不能对此单进行撤单处理,请确认当前交易状态";
            obj124.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProhibitWithdrawForCurrentOrder] = obj124;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APGeneratedSeqNoError))
            {
            ErrorMessage obj125 = new ErrorMessage();
            obj125.ErrCode = (QUABETRO.StringField)ErrorMessages.APGeneratedSeqNoError;
            obj125.ErrName = "APGeneratedSeqNoError";
            obj125.ErrMsg = (QUABETRO.StringField)"系统产生的委托流水号错误";
            obj125.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APGeneratedSeqNoError] = obj125;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoOrderTradeDate))
            {
            ErrorMessage obj126 = new ErrorMessage();
            obj126.ErrCode = (QUABETRO.StringField)ErrorMessages.NoOrderTradeDate;
            obj126.ErrName = "NoOrderTradeDate";
            obj126.ErrMsg = (QUABETRO.StringField)"非交易时间，系统不允许下单";
            obj126.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoOrderTradeDate] = obj126;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderConclusion))
            {
            ErrorMessage obj127 = new ErrorMessage();
            obj127.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderConclusion;
            obj127.ErrName = "OrderConclusion";
            // This template uses three placeholders, for example 5, 4 and 1 give "总共委托5笔, 成功4笔,
            // 失败1笔". Fewer than three arguments throws a FormatException.
            obj127.ErrMsg = (QUABETRO.StringField)"总共委托{0}笔, 成功{1}笔, 失败{2}笔";
            obj127.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderConclusion] = obj127;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderAlreadyExist))
            {
            ErrorMessage obj128 = new ErrorMessage();
            obj128.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderAlreadyExist;
            obj128.ErrName = "OrderAlreadyExist";
            obj128.ErrMsg = (QUABETRO.StringField)"重复委托";
            obj128.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderAlreadyExist] = obj128;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundNecessaryFiled))
            {
            ErrorMessage obj129 = new ErrorMessage();
            obj129.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundNecessaryFiled;
            obj129.ErrName = "NotFoundNecessaryFiled";
            obj129.ErrMsg = (QUABETRO.StringField)"缺少必要字段,{0}";
            obj129.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundNecessaryFiled] = obj129;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissPriceStrategy))
            {
            ErrorMessage obj130 = new ErrorMessage();
            obj130.ErrCode = (QUABETRO.StringField)ErrorMessages.MissPriceStrategy;
            obj130.ErrName = "MissPriceStrategy";
            obj130.ErrMsg = (QUABETRO.StringField)"缺少价格策略字段";
            obj130.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissPriceStrategy] = obj130;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnkownPriceStrategy))
            {
            ErrorMessage obj131 = new ErrorMessage();
            obj131.ErrCode = (QUABETRO.StringField)ErrorMessages.UnkownPriceStrategy;
            obj131.ErrName = "UnkownPriceStrategy";
            obj131.ErrMsg = (QUABETRO.StringField)"未知的价格策略类型";
            obj131.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnkownPriceStrategy] = obj131;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PriceStrategyConvertFailed))
            {
            ErrorMessage obj132 = new ErrorMessage();
            obj132.ErrCode = (QUABETRO.StringField)ErrorMessages.PriceStrategyConvertFailed;
            obj132.ErrName = "PriceStrategyConvertFailed";
            obj132.ErrMsg = (QUABETRO.StringField)"根据价格策略转换委托价格失败";
            obj132.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PriceStrategyConvertFailed] = obj132;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidBSType))
            {
            ErrorMessage obj133 = new ErrorMessage();
            obj133.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidBSType;
            obj133.ErrName = "InvalidBSType";
            obj133.ErrMsg = (QUABETRO.StringField)"无效的买卖类别";
            obj133.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidBSType] = obj133;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidBidAskPercent))
            {
            ErrorMessage obj134 = new ErrorMessage();
            obj134.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidBidAskPercent;
            obj134.ErrName = "InvalidBidAskPercent";
            obj134.ErrMsg = (QUABETRO.StringField)"无效的盘口比例";
            obj134.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidBidAskPercent] = obj134;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissOCFlag))
            {
            ErrorMessage obj135 = new ErrorMessage();
            obj135.ErrCode = (QUABETRO.StringField)ErrorMessages.MissOCFlag;
            obj135.ErrName = "MissOCFlag";
            obj135.ErrMsg = (QUABETRO.StringField)"缺少开平标志";
            obj135.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissOCFlag] = obj135;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidETFListInfo))
            {
            ErrorMessage obj136 = new ErrorMessage();
            obj136.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidETFListInfo;
            obj136.ErrName = "InvalidETFListInfo";
            obj136.ErrMsg = (QUABETRO.StringField)"ETF清单信息错误,{0}";
            obj136.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidETFListInfo] = obj136;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotSetNecessaryFee))
            {
            ErrorMessage obj137 = new ErrorMessage();
            obj137.ErrCode = (QUABETRO.StringField)ErrorMessages.NotSetNecessaryFee;
            obj137.ErrName = "NotSetNecessaryFee";
            obj137.ErrMsg = (QUABETRO.StringField)"未设置必要的费率";
            obj137.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotSetNecessaryFee] = obj137;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundRegistrationOrFlag))
            {
            ErrorMessage obj138 = new ErrorMessage();
            obj138.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundRegistrationOrFlag;
            obj138.ErrName = "NotFoundRegistrationOrFlag";
            obj138.ErrMsg = (QUABETRO.StringField)"找不到对应市场下的股东或交易编码信息";
            obj138.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundRegistrationOrFlag] = obj138;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundCurrentOrder))
            {
            ErrorMessage obj139 = new ErrorMessage();
            obj139.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundCurrentOrder;
            obj139.ErrName = "NotFoundCurrentOrder";
            obj139.ErrMsg = (QUABETRO.StringField)"未找到匹配的委托";
            obj139.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundCurrentOrder] = obj139;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyIsLowerBuyLimit))
            {
            ErrorMessage obj140 = new ErrorMessage();
            obj140.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyIsLowerBuyLimit;
            obj140.ErrName = "OrderQtyIsLowerBuyLimit";
            obj140.ErrMsg = (QUABETRO.StringField)"委托数量低于买入下限";
            obj140.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyIsLowerBuyLimit] = obj140;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyIsLowerSellLimit))
            {
            ErrorMessage obj141 = new ErrorMessage();
            obj141.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyIsLowerSellLimit;
            obj141.ErrName = "OrderQtyIsLowerSellLimit";
            obj141.ErrMsg = (QUABETRO.StringField)"委托数量低于卖出下限";
            obj141.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyIsLowerSellLimit] = obj141;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotSetMargin))
            {
            ErrorMessage obj142 = new ErrorMessage();
            obj142.ErrCode = (QUABETRO.StringField)ErrorMessages.NotSetMargin;
            obj142.ErrName = "NotSetMargin";
            obj142.ErrMsg = (QUABETRO.StringField)"未设置保证金率";
            obj142.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotSetMargin] = obj142;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithLock))
            {
            ErrorMessage obj143 = new ErrorMessage();
            obj143.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithLock;
            obj143.ErrName = "NotAllowedToTradeWithLock";
            obj143.ErrMsg = (QUABETRO.StringField)"锁屏不允许交易委托";
            obj143.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithLock] = obj143;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ArbitrageNoError))
            {
            ErrorMessage obj144 = new ErrorMessage();
            obj144.ErrCode = (QUABETRO.StringField)ErrorMessages.ArbitrageNoError;
            obj144.ErrName = "ArbitrageNoError";
            obj144.ErrMsg = (QUABETRO.StringField)"系统产生的套利号错误";
            obj144.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ArbitrageNoError] = obj144;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithUnInitialize))
            {
            ErrorMessage obj145 = new ErrorMessage();
            obj145.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithUnInitialize;
            obj145.ErrName = "NotAllowedToTradeWithUnInitialize";
            obj145.ErrMsg = (QUABETRO.StringField)"系统未初始化到下一交易日，不允许下单!";
            obj145.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithUnInitialize] = obj145;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithReckoning))
            {
            ErrorMessage obj146 = new ErrorMessage();
            obj146.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithReckoning;
            obj146.ErrName = "NotAllowedToTradeWithReckoning";
            obj146.ErrMsg = (QUABETRO.StringField)"系统清算中，不允许下单!";
            obj146.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithReckoning] = obj146;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DirectTrade))
            {
            ErrorMessage obj147 = new ErrorMessage();
            obj147.ErrCode = (QUABETRO.StringField)ErrorMessages.DirectTrade;
            obj147.ErrName = "DirectTrade";
            obj147.ErrMsg = (QUABETRO.StringField)"系统已经跨日，请直接下单!";
            obj147.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DirectTrade] = obj147;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APIPermit))
            {
            ErrorMessage obj148 = new ErrorMessage();
            obj148.ErrCode = (QUABETRO.StringField)ErrorMessages.APIPermit;
            obj148.ErrName = "APIPermit";
            obj148.ErrMsg = (QUABETRO.StringField)"该登录账号无客户端API下单权限，请联系服务人员开通权限";
            obj148.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APIPermit] = obj148;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockQtyMustBePositive))
            {
            ErrorMessage obj149 = new ErrorMessage();
            obj149.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockQtyMustBePositive;
            obj149.ErrName = "KnockQtyMustBePositive";
            obj149.ErrMsg = (QUABETRO.StringField)"成交数量不能小于等于0!";
            obj149.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockQtyMustBePositive] = obj149;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockQtyOverflowOrderQty))
            {
            ErrorMessage obj150 = new ErrorMessage();
            obj150.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockQtyOverflowOrderQty;
            obj150.ErrName = "KnockQtyOverflowOrderQty";
            obj150.ErrMsg = (QUABETRO.StringField)"成交数量大于委托数量!";
            obj150.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockQtyOverflowOrderQty] = obj150;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockPriceMustBePositive))
            {
            ErrorMessage obj152 = new ErrorMessage();
            obj152.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockPriceMustBePositive;
            obj152.ErrName = "KnockPriceMustBePositive";
            obj152.ErrMsg = (QUABETRO.StringField)"成交价格不能小于等于0";
            obj152.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockPriceMustBePositive] = obj152;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TheKnockOrderDuplicated))
            {
            ErrorMessage obj153 = new ErrorMessage();
            obj153.ErrCode = (QUABETRO.StringField)ErrorMessages.TheKnockOrderDuplicated;
            obj153.ErrName = "TheKnockOrderDuplicated";
            obj153.ErrMsg = (QUABETRO.StringField)"该笔成交数据重复";
            obj153.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TheKnockOrderDuplicated] = obj153;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCancelledBecauseOfPartialFailed))
            {
            ErrorMessage obj154 = new ErrorMessage();
            obj154.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCancelledBecauseOfPartialFailed;
            obj154.ErrName = "BasketCancelledBecauseOfPartialFailed";
            obj154.ErrMsg = (QUABETRO.StringField)"因篮子中有{0}只证券不能委托，导致该篮子中全体股票下单失败";
            obj154.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCancelledBecauseOfPartialFailed] = obj154;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissBankAccountInfo))
            {
            ErrorMessage obj155 = new ErrorMessage();
            obj155.ErrCode = (QUABETRO.StringField)ErrorMessages.MissBankAccountInfo;
            obj155.ErrName = "MissBankAccountInfo";
            obj155.ErrMsg = (QUABETRO.StringField)"取不到可用的银证转账信息";
            obj155.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissBankAccountInfo] = obj155;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotValidTransferDate))
            {
            ErrorMessage obj156 = new ErrorMessage();
            obj156.ErrCode = (QUABETRO.StringField)ErrorMessages.NotValidTransferDate;
            obj156.ErrName = "NotValidTransferDate";
            obj156.ErrMsg = (QUABETRO.StringField)"委托日期不是当天,不能进行转账处理";
            obj156.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotValidTransferDate] = obj156;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TransferAmountFormatFailure))
            {
            ErrorMessage obj157 = new ErrorMessage();
            obj157.ErrCode = (QUABETRO.StringField)ErrorMessages.TransferAmountFormatFailure;
            obj157.ErrName = "TransferAmountFormatFailure";
            obj157.ErrMsg = (QUABETRO.StringField)"输入资金的小数位不允许超过两位";
            obj157.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TransferAmountFormatFailure] = obj157;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BankAndBrokerMappingNotExisted))
            {
            ErrorMessage obj158 = new ErrorMessage();
            obj158.ErrCode = (QUABETRO.StringField)ErrorMessages.BankAndBrokerMappingNotExisted;
            obj158.ErrName = "BankAndBrokerMappingNotExisted";
            obj158.ErrMsg = (QUABETRO.StringField)"银证关系不存在，银行代码{0}";
            obj158.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BankAndBrokerMappingNotExisted] = obj158;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QuotationException))
            {
            ErrorMessage obj159 = new ErrorMessage();
            obj159.ErrCode = (QUABETRO.StringField)ErrorMessages.QuotationException;
            obj159.ErrName = "QuotationException";
            obj159.ErrMsg = (QUABETRO.StringField)"行情信息出错";
            obj159.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QuotationException] = obj159;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundQuotation))
            {
            ErrorMessage obj160 = new ErrorMessage();
            obj160.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundQuotation;
            obj160.ErrName = "NotFoundQuotation";
            obj160.ErrMsg = (QUABETRO.StringField)"未找到{0}的行情信息";
            obj160.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundQuotation] = obj160;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundQuotBasicInfo))
            {
            ErrorMessage obj161 = new ErrorMessage();
            obj161.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundQuotBasicInfo;
            obj161.ErrName = "NotFoundQuotBasicInfo";
            obj161.ErrMsg = (QUABETRO.StringField)"未找到{0}的行情基本信息";
            obj161.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundQuotBasicInfo] = obj161;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountIDExpectation))
            {
            ErrorMessage obj162 = new ErrorMessage();
            obj162.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountIDExpectation;
            obj162.ErrName = "AccountIDExpectation";
            obj162.ErrMsg = (QUABETRO.StringField)"资金帐号为空，不允许查询";
            obj162.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountIDExpectation] = obj162;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.CurrencyIDExpectation))
            {
            ErrorMessage obj163 = new ErrorMessage();
            obj163.ErrCode = (QUABETRO.StringField)ErrorMessages.CurrencyIDExpectation;
            obj163.ErrName = "CurrencyIDExpectation";
            obj163.ErrMsg = (QUABETRO.StringField)"币种不允许为空";
            obj163.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.CurrencyIDExpectation] = obj163;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BeginDateError))
            {
            ErrorMessage obj164 = new ErrorMessage();
            obj164.ErrCode = (QUABETRO.StringField)ErrorMessages.BeginDateError;
            obj164.ErrName = "BeginDateError";
            obj164.ErrMsg = (QUABETRO.StringField)"日期不合法，开始时间不能大于今天";
            obj164.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BeginDateError] = obj164;
            }
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QueryFailed))
            {
            ErrorMessage obj165 = new ErrorMessage();
            obj165.ErrCode = (QUABETRO.StringField)ErrorMessages.QueryFailed;
            obj165.ErrName = "QueryFailed";
            obj165.ErrMsg = (QUABETRO.StringField)"查询失败";
            obj165.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QueryFailed] = obj165;
            }
            #endregion

        }


        /// <summary>
        /// Returns the entry for an exact code match, or null when the code is not registered. A
        /// null ErrCode makes Dictionary.TryGetValue throw ArgumentNullException rather than return
        /// null.
        /// </summary>
        public static ErrorMessage GetErrorMessage(String ErrCode)
        {
            ErrorMessage objErrorMessage;
            // TryGetValue does a single hash lookup, so a missing code falls straight through to
            // the null return.
            if (ErrorMessageDictionary.TryGetValue(ErrCode, out objErrorMessage))
            {
                // All registered values are non-null objects, but the check means a null entry
                // would also come back as null instead of failing on Clone.
                if (objErrorMessage != null)
                {
                    // Returns the result of Clone rather than the stored instance, so whatever the
                    // caller does to the returned object is applied to what Clone produced.
                    return objErrorMessage.Clone();
                }
            }
            // Null is the only signal for an unknown code, so callers must check for it before
            // reading ErrMsg.
            return null;
        }
        #endregion
    }
}
