/*
 * Maps six-character error-code strings to prebuilt ErrorMessage records and returns copies of
 * them on request. Each public static string field holds one code. The static constructor runs
 * once, before any member of the class is first used. It builds one ErrorMessage per code, filling
 * in the code, a literal name and a Chinese message text, and stores it in a private dictionary
 * keyed by that code. GetErrorMessage then looks a caller's code up in that dictionary and returns
 * the stored entry's Clone(), or null when the code is unknown; no other member writes to the
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Protocol
{
    /// <summary>
    /// Because the class declares an explicit static constructor, the first touch of any static
    /// member runs that constructor and builds every entry first, even a plain read of a code field
    /// such as SUCCESS.
    /// </summary>
    public static class ErrorMessages
    {
		#region 业务错误代码

        /// <summary>
        /// These are mutable static fields, not const. C# runs their initializers before the static
        /// constructor body, so the constructor keys the dictionary by these values. A later
        /// reassignment leaves the keys unchanged: setting SUCCESS to "1" afterwards makes
        /// GetErrorMessage(SUCCESS) return null, while GetErrorMessage("000000") still finds the
        /// entry.
        /// </summary>
        public static string SUCCESS = "000000";
        /// <summary>
        /// Keys are compared as exact strings with the default comparer, so all six characters must
        /// match. "999999" finds this entry; " 999999" with a leading space does not.
        /// </summary>
        public static string UNSUCCESS = "999999";
        /// <summary>
        /// Each value keeps its leading zero, so "010001" and "10001" are different keys. A caller
        /// that turns a code into a number and back loses the zero, and the lookup returns null.
        /// </summary>
        public static string APMaintaining = "010001";
        public static string APStatusError = "010002";
        public static string DBConnecting = "010003";
        public static string DBDisconnected = "010004";
        public static string ProcessError = "010005";
        /// <summary>
        /// The values are not contiguous: "010005" is followed by "010007", and "010006" has no
        /// field or entry. Code therefore cannot step through codes by incrementing a number; it
        /// has to name the fields.
        /// </summary>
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
        /// The list jumps from "010034" to "010101" here; any code in between gets null from
        /// GetErrorMessage.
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
        public static string SetArbitrageParamFailure = "010201";
        public static string SelfOptionalNameExisted = "010202";
        public static string StockSymbolExisted = "010203";
        public static string BasketCodeExisted = "010204";
        public static string TargetQtyNotMultipleLowBuyLimit = "010205";
        public static string BasketCodeUsed = "010206";
        public static string ComboLimitReached = "010207";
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
        /// The field list is not sorted by value: "030122" is followed by "020001", and later
        /// "080003" by "060001". The constructor registers entries in field order, and that order
        /// has no effect on lookups because each code is distinct.
        /// </summary>
        public static string StockSymbolNotExisted = "020001";
        public static string DateFormatFailure = "020010";
        public static string BeginDateMustBeforeEndDate = "020011";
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
        public static string KnockQtyMustBePositive = "040102";
        public static string KnockQtyOverflowOrderQty = "040103";
        public static string KnockPriceMustBePositive = "040105";
        public static string TheKnockOrderDuplicated = "040106";
        public static string BasketCancelledBecauseOfPartialFailed = "040201";
        public static string MissBankAccountInfo = "040501";
        public static string NotValidTransferDate = "040502";
        public static string TransferAmountFormatFailure = "040503";
        public static string BankAndBrokerMappingNotExisted = "040504";
        public static string QuotationException = "080001";
        public static string NotFoundQuotation = "080002";
        public static string NotFoundQuotBasicInfo = "080003";
        public static string AccountIDExpectation = "060001";
        public static string CurrencyIDExpectation = "060002";
        public static string BeginDateError = "060003";
        public static string QueryFailed = "060101";


        #endregion

        #region 错误代码与错误信息对应列表
        /// <summary>
        /// This is the only store of entries, and only the static constructor assigns and fills it.
        /// It uses the default string comparer, so matching is ordinal and case-sensitive. That
        /// makes no difference for these digit-only codes, but surrounding whitespace does.
        /// </summary>
        private static Dictionary<string, ErrorMessage> ErrorMessageDictionary
        {
            get;
            set;
        }
        /// <summary>
        /// The CLR runs this once per process, before the first access to any static member. If any
        /// block threw, type initialization would fail, and every later use of ErrorMessages would
        /// raise TypeInitializationException.
        /// </summary>
        static ErrorMessages()
        {
            // The dictionary is created before the first ContainsKey call needs it, so it starts
            // empty and holds exactly what the blocks below add.
            ErrorMessageDictionary = new Dictionary<string, ErrorMessage>();
            #region 交易系统共用
            // Every block below has this shape: test the code, build a new ErrorMessage, set four
            // members and store it under the code. In a fresh dictionary the test fails only when
            // an earlier field already used the same code; the earlier entry would then be kept
            // and this block skipped silently.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SUCCESS))
            {
            // A new object is created per code, so no two keys share one ErrorMessage instance.
            ErrorMessage errorMessage = new ErrorMessage();
            // ErrCode and ErrMsg go through an explicit conversion to QUABETRO.StringField, while
            // ErrName and ErrDescr take plain strings. The value placed in ErrCode is the same
            // string used as the dictionary key below.
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SUCCESS;
            // ErrName is a string literal copied from the field name, not produced with nameof.
            // Renaming a field leaves this text unchanged, so it has to be edited by hand to stay
            // in step.
            errorMessage.ErrName = "SUCCESS";
            // The message texts are Chinese strings; this one means success.
            // GetErrorMessage("000000") returns it through the same path as any failure entry.
            errorMessage.ErrMsg = (QUABETRO.StringField)"成功";
            errorMessage.ErrDescr = "";
            // The indexer adds or overwrites, but behind the ContainsKey guard it can only add.
            // With Add instead, a repeated code would throw and abort type initialization.
            ErrorMessageDictionary[ErrorMessages.SUCCESS] = errorMessage;
            }
            // "999999" gets a text meaning failure. GetErrorMessage("999999") yields a clone whose
            // ErrName is "UNSUCCESS".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UNSUCCESS))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UNSUCCESS;
            errorMessage.ErrName = "UNSUCCESS";
            errorMessage.ErrMsg = (QUABETRO.StringField)"失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UNSUCCESS] = errorMessage;
            }
            // "010001" gets a text saying the trading system is under maintenance and to retry
            // later. The trailing "!" is part of the stored message.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APMaintaining))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.APMaintaining;
            errorMessage.ErrName = "APMaintaining";
            errorMessage.ErrMsg = (QUABETRO.StringField)"交易系统维护中，请稍后再试!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APMaintaining] = errorMessage;
            }
            // "010002" gets a text saying the trading system's status is abnormal, with no retry
            // advice, unlike "010001".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APStatusError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.APStatusError;
            errorMessage.ErrName = "APStatusError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"交易系统状态不正常";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APStatusError] = errorMessage;
            }
            // "010003" gets a text saying the system is trying to connect to the database and to
            // retry later. "010004" below reports that the connection could not be made at all.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DBConnecting))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.DBConnecting;
            errorMessage.ErrName = "DBConnecting";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统正在尝试与数据库连接,请稍后再试!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DBConnecting] = errorMessage;
            }
            // "010004" gets a text saying the system cannot establish a connection with the
            // database.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DBDisconnected))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.DBDisconnected;
            errorMessage.ErrName = "DBDisconnected";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统无法和数据库建立连接";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DBDisconnected] = errorMessage;
            }
            // "010005" gets a text saying an exception occurred while processing the request. The
            // next code registered is "010007", so GetErrorMessage("010006") returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProcessError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ProcessError;
            errorMessage.ErrName = "ProcessError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统处理请求发生异常";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProcessError] = errorMessage;
            }
            // "010007" gets a text saying the connection to a third-party system failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartyDisconnected))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartyDisconnected;
            errorMessage.ErrName = "ThirdPartyDisconnected";
            errorMessage.ErrMsg = (QUABETRO.StringField)"与第三方系统连线失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartyDisconnected] = errorMessage;
            }
            // "010008" gets a text saying the quote server cannot be reached.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MDSDisconnected))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MDSDisconnected;
            errorMessage.ErrName = "MDSDisconnected";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无法连接行情服务器";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MDSDisconnected] = errorMessage;
            }
            // "010009" gets a text saying a database write failed and asking the user to contact
            // support. The next two entries differ from this one only in the words for update and
            // read.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoWriteFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoWriteFailure;
            errorMessage.ErrName = "InfoWriteFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资料库写入失败，请与客服人员联系";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoWriteFailure] = errorMessage;
            }
            // "010010" gets the update form of the text, saying a database update failed and to
            // contact support.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoUpdateFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoUpdateFailure;
            errorMessage.ErrName = "InfoUpdateFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资料库更新失败，请与客服人员联系";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoUpdateFailure] = errorMessage;
            }
            // "010011" gets the read form of the text, saying a database read failed and to
            // contact support.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InfoReadFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InfoReadFailure;
            errorMessage.ErrName = "InfoReadFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资料库读取失败，请与客服人员联系";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InfoReadFailure] = errorMessage;
            }
            // "010012" gets a text saying the username does not exist. LoginIDNotExisted,
            // "010118", has a similar text under another code, so callers choose the entry by
            // code, not by wording.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetUsernameNotExist))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NetUsernameNotExist;
            errorMessage.ErrName = "NetUsernameNotExist";
            errorMessage.ErrMsg = (QUABETRO.StringField)"用户名不存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetUsernameNotExist] = errorMessage;
            }
            // "010013" gets a text saying the login password is wrong. It is separate from
            // PasswordFailure "010106" and OriPasswordFailure "010132".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetPasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NetPasswordFailure;
            errorMessage.ErrName = "NetPasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"登录密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetPasswordFailure] = errorMessage;
            }
            // "010014" gets a text saying the physical (MAC) address is not authorized.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NetMacAddressUnauthorized))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NetMacAddressUnauthorized;
            errorMessage.ErrName = "NetMacAddressUnauthorized";
            errorMessage.ErrMsg = (QUABETRO.StringField)"物理地址(MAC)未授权";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NetMacAddressUnauthorized] = errorMessage;
            }
            // "010015" gets a text saying data exchange with a third-party system failed. The
            // ErrName literal keeps the field's spelling exactly, and any renaming must keep the
            // two in step.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartyCommiuncationFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartyCommiuncationFailed;
            errorMessage.ErrName = "ThirdPartyCommiuncationFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"与第三方系统交换数据失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartyCommiuncationFailed] = errorMessage;
            }
            // "010016" gets a text saying the third-party system identifier is missing.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissThirdPartySystemID))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissThirdPartySystemID;
            errorMessage.ErrName = "MissThirdPartySystemID";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少第三方系统标识";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissThirdPartySystemID] = errorMessage;
            }
            // "010017" gets a text saying no matching third-party system was found.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundThirdPartySystem))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundThirdPartySystem;
            errorMessage.ErrName = "NotFoundThirdPartySystem";
            errorMessage.ErrMsg = (QUABETRO.StringField)"没有找到对应的第三方系统";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundThirdPartySystem] = errorMessage;
            }
            // "010018" gets a text saying no usable database connection was obtained.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundUsableDBConnection))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundUsableDBConnection;
            errorMessage.ErrName = "NotFoundUsableDBConnection";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未取得可用的数据库连接";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundUsableDBConnection] = errorMessage;
            }
            // "010019" gets a text saying the server-side quote service cannot be reached. That is
            // a different code from MDSDisconnected "010008", whose text names the quote server.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QDALDisconnected))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.QDALDisconnected;
            errorMessage.ErrName = "QDALDisconnected";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无法连接服务器端行情服务";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QDALDisconnected] = errorMessage;
            }
            // "010020" gets a text saying preparing data for the exchange with a third-party
            // system failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PrepareThirdPartyPackageFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PrepareThirdPartyPackageFailed;
            errorMessage.ErrName = "PrepareThirdPartyPackageFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"准备第三方系统交互数据失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PrepareThirdPartyPackageFailed] = errorMessage;
            }
            // "010021" gets a text saying the username already exists and a repeated login is not
            // allowed. Entries "010021" to "010023" all refuse a repeated login and differ only in
            // the state they report.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameExisted;
            errorMessage.ErrName = "UsernameExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户名已存在,不允许重复登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameExisted] = errorMessage;
            }
            // "010022" gets a text saying the user is already in the middle of logging in.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameAlreadyLogining))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameAlreadyLogining;
            errorMessage.ErrName = "UsernameAlreadyLogining";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户已登录中,不允许重复登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameAlreadyLogining] = errorMessage;
            }
            // "010023" gets a text saying the user is already logged in.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameAlreadyLogon))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameAlreadyLogon;
            errorMessage.ErrName = "UsernameAlreadyLogon";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户已登录,不允许重复登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameAlreadyLogon] = errorMessage;
            }
            // "010024" gets a text saying the user is disconnected, this request is not allowed,
            // and the user should log in again.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameDisconnected))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameDisconnected;
            errorMessage.ErrName = "UsernameDisconnected";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户已断线,不允许发送此请求,请重新登陆";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameDisconnected] = errorMessage;
            }
            // "010025" gets a text saying the user's current state does not allow trading.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameNotTradable))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameNotTradable;
            errorMessage.ErrName = "UsernameNotTradable";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户当前状态不允许交易";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameNotTradable] = errorMessage;
            }
            // "010026" gets a text saying confirming the user's settlement result failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsernameSettlementConfirmFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsernameSettlementConfirmFailed;
            errorMessage.ErrName = "UsernameSettlementConfirmFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"用户清算结果确认失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsernameSettlementConfirmFailed] = errorMessage;
            }
            // "010027" gets a text about a cancel request whose original OrderSysID was not found,
            // ending with a contract number slot {0}. Nothing here fills the slot, so
            // GetErrorMessage returns the text with {0} still in it.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoFoundOrderSysID))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NoFoundOrderSysID;
            errorMessage.ErrName = "NoFoundOrderSysID";
            errorMessage.ErrMsg = (QUABETRO.StringField)"撤单请求，查不到原OrderSysID,合同号{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoFoundOrderSysID] = errorMessage;
            }
            // "010028" gets a text saying the user has no permission for the requested function.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PermissionDenied))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PermissionDenied;
            errorMessage.ErrName = "PermissionDenied";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无本次请求的功能权限";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PermissionDenied] = errorMessage;
            }
            // "010029" gets a text saying unpacking the request data failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnPackageFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UnPackageFailed;
            errorMessage.ErrName = "UnPackageFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"请求数据解包失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnPackageFailed] = errorMessage;
            }
            // "010030" gets a text saying a request parameter is wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidParameter))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidParameter;
            errorMessage.ErrName = "InvalidParameter";
            errorMessage.ErrMsg = (QUABETRO.StringField)"请求数据参数错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidParameter] = errorMessage;
            }
            // "010031" gets a text saying the request message code is wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidMessageCode))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidMessageCode;
            errorMessage.ErrName = "InvalidMessageCode";
            errorMessage.ErrMsg = (QUABETRO.StringField)"请求消息代码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidMessageCode] = errorMessage;
            }
            // "010032" gets a text saying third-party validation failed, followed by a comma and a
            // {0} slot for the reason. Unless the caller fills that slot, the braces show in the
            // text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdSystemValidationFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdSystemValidationFailed;
            errorMessage.ErrName = "ThirdSystemValidationFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"第三方验证失败,{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdSystemValidationFailed] = errorMessage;
            }
            // "010033" gets a text saying data synchronization with a third-party system failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ThirdPartySynchronousFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ThirdPartySynchronousFailed;
            errorMessage.ErrName = "ThirdPartySynchronousFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"与第三方系统同步数据失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ThirdPartySynchronousFailed] = errorMessage;
            }
            // "010034" gets a text saying the current operator has no connected system configured.
            // It is the last entry before the numbering resumes at "010101".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OptNoneThirdParty))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OptNoneThirdParty;
            errorMessage.ErrName = "OptNoneThirdParty";
            errorMessage.ErrMsg = (QUABETRO.StringField)"当前操作员未配置连接的系统!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OptNoneThirdParty] = errorMessage;
            }
            // "010101" gets a text saying the product has not been licensed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.Unauthorized))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.Unauthorized;
            errorMessage.ErrName = "Unauthorized";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该产品尚未进行授权";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.Unauthorized] = errorMessage;
            }
            // "010102" gets a text saying the authorization code does not exist. This begins a run
            // of authorization-code states: expired, frozen, already activated and not activated.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeNotExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeNotExisted;
            errorMessage.ErrName = "AuthCodeNotExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码不存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeNotExisted] = errorMessage;
            }
            // "010103" gets a text saying the authorization code has expired.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeExpired))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeExpired;
            errorMessage.ErrName = "AuthCodeExpired";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码已过期";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeExpired] = errorMessage;
            }
            // "010104" gets a text saying the authorization code is frozen.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeFrozen))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeFrozen;
            errorMessage.ErrName = "AuthCodeFrozen";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码已冻结";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeFrozen] = errorMessage;
            }
            // "010105" gets a text saying the system does not support this function.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FuncNotSupported))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.FuncNotSupported;
            errorMessage.ErrName = "FuncNotSupported";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统不支持该功能";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FuncNotSupported] = errorMessage;
            }
            // "010106" gets a bare "wrong password" text. That is broader than the login-specific
            // "010013" and the original-password "010132".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PasswordFailure;
            errorMessage.ErrName = "PasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PasswordFailure] = errorMessage;
            }
            // "010107" gets a text saying the login account already exists.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDAlreadyExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDAlreadyExisted;
            errorMessage.ErrName = "LoginIDAlreadyExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"登录账号已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDAlreadyExisted] = errorMessage;
            }
            // "010108" gets a text saying changing the system password went wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdatePasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdatePasswordFailure;
            errorMessage.ErrName = "UpdatePasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"修改系统密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdatePasswordFailure] = errorMessage;
            }
            // "010109" gets a text saying the new system password equals the old one and must be
            // set again.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NewPasswordNotChanged))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NewPasswordNotChanged;
            errorMessage.ErrName = "NewPasswordNotChanged";
            errorMessage.ErrMsg = (QUABETRO.StringField)"新系统密码与原系统密码相同,请重新设置";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NewPasswordNotChanged] = errorMessage;
            }
            // "010110" gets a text saying the system password has expired and must be changed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PasswordExpired))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PasswordExpired;
            errorMessage.ErrName = "PasswordExpired";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统密码已过期，请修改密码";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PasswordExpired] = errorMessage;
            }
            // "010111" gets a text saying the client's data packet is incorrect, followed by a {0}
            // slot for what was missing. "010112" is skipped, so looking it up returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ErrorDataPack))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ErrorDataPack;
            errorMessage.ErrName = "ErrorDataPack";
            errorMessage.ErrMsg = (QUABETRO.StringField)"客户端的数据包不正确，缺少送{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ErrorDataPack] = errorMessage;
            }
            // "010113" gets a text saying there is no authorization connection service.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundAuthService))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundAuthService;
            errorMessage.ErrName = "NotFoundAuthService";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无授权连接服务";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundAuthService] = errorMessage;
            }
            // "010114" gets a text saying no usable connection information is available.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoAvaiableGLBInfo))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NoAvaiableGLBInfo;
            errorMessage.ErrName = "NoAvaiableGLBInfo";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无可用的连线信息";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoAvaiableGLBInfo] = errorMessage;
            }
            // "010115" gets a text saying the login mode is missing or wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginModeError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginModeError;
            errorMessage.ErrName = "LoginModeError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少登录方式或登录方式错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginModeError] = errorMessage;
            }
            // "010116" gets a text saying the login username is missing.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissLoginID))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissLoginID;
            errorMessage.ErrName = "MissLoginID";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少登录用户名";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissLoginID] = errorMessage;
            }
            // "010117" gets a text saying the authorization code is missing.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissAuthCode))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissAuthCode;
            errorMessage.ErrName = "MissAuthCode";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少授权码";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissAuthCode] = errorMessage;
            }
            // "010118" gets a text saying the login username does not exist.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDNotExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDNotExisted;
            errorMessage.ErrName = "LoginIDNotExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"登录用户名不存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDNotExisted] = errorMessage;
            }
            // "010119" gets a text telling a first-time user to log in through the 【首次登录】 (first
            // login) mode. The mode name sits in full-width brackets inside the text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FirstTimeLoginPls))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.FirstTimeLoginPls;
            errorMessage.ErrName = "FirstTimeLoginPls";
            errorMessage.ErrMsg = (QUABETRO.StringField)"第一次使用本系统，请使用【首次登录】方式进行登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FirstTimeLoginPls] = errorMessage;
            }
            // "010120" gets a text saying saving the login information failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveLoginInfoFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveLoginInfoFailed;
            errorMessage.ErrName = "SaveLoginInfoFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"保存登录信息失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveLoginInfoFailed] = errorMessage;
            }
            // "010121" gets a text saying recording the fund account failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InsertAccountFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InsertAccountFailed;
            errorMessage.ErrName = "InsertAccountFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"记录资金账号失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InsertAccountFailed] = errorMessage;
            }
            // "010122" gets a text saying the authorization code is already activated. Its
            // counterpart, "not yet activated", is "010125".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeAlreadyActivated))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeAlreadyActivated;
            errorMessage.ErrName = "AuthCodeAlreadyActivated";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码已激活";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeAlreadyActivated] = errorMessage;
            }
            // "010123" gets a text saying the service type is invalid.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidService))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidService;
            errorMessage.ErrName = "InvalidService";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无效的服务类型";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidService] = errorMessage;
            }
            // "010124" gets a text saying the session has expired.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SessionExpired))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SessionExpired;
            errorMessage.ErrName = "SessionExpired";
            errorMessage.ErrMsg = (QUABETRO.StringField)"会话(Session)已过期";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SessionExpired] = errorMessage;
            }
            // "010125" gets a text saying the authorization code has not been activated yet.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeNoActivated))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeNoActivated;
            errorMessage.ErrName = "AuthCodeNoActivated";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码还未激活";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeNoActivated] = errorMessage;
            }
            // "010126" gets a text saying a valid digital certificate is missing. "010129" below
            // drops the word valid and reports a missing certificate in general.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoValidCertificate))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NoValidCertificate;
            errorMessage.ErrName = "NoValidCertificate";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少有效的数字证书";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoValidCertificate] = errorMessage;
            }
            // "010127" gets a text saying the answer to the question is incorrect.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AnswerWrong))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AnswerWrong;
            errorMessage.ErrName = "AnswerWrong";
            errorMessage.ErrMsg = (QUABETRO.StringField)"问题答案不正确";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AnswerWrong] = errorMessage;
            }
            // "010128" gets a text saying the authorization code does not match the login
            // username.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeLoginIdNotMatch))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeLoginIdNotMatch;
            errorMessage.ErrName = "AuthCodeLoginIdNotMatch";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码与登录用户名不匹配";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeLoginIdNotMatch] = errorMessage;
            }
            // "010129" gets a text saying the digital certificate is missing.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissCertificate))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissCertificate;
            errorMessage.ErrName = "MissCertificate";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少数字证书";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissCertificate] = errorMessage;
            }
            // "010130" gets a text saying the system has crossed into a new day and the user must
            // log in again. DirectTrade, "040039", reports the same day change but tells the user
            // to place orders directly.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SystemCrossDays))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SystemCrossDays;
            errorMessage.ErrName = "SystemCrossDays";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统已跨日，请重新登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SystemCrossDays] = errorMessage;
            }
            // "010131" gets a combined text saying the login username or the password is wrong,
            // without saying which.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDOrPasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDOrPasswordFailure;
            errorMessage.ErrName = "LoginIDOrPasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"登录用户名或密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDOrPasswordFailure] = errorMessage;
            }
            // "010132" gets a text saying the original password is wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OriPasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OriPasswordFailure;
            errorMessage.ErrName = "OriPasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"原密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OriPasswordFailure] = errorMessage;
            }
            // "010133" gets a combined text saying the authorization code or the password is
            // wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AuthCodeOrPasswordFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AuthCodeOrPasswordFailure;
            errorMessage.ErrName = "AuthCodeOrPasswordFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"授权码或密码错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AuthCodeOrPasswordFailure] = errorMessage;
            }
            // "010134" gets a text saying fund account verification failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InternalAcctIDVerifyFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InternalAcctIDVerifyFailure;
            errorMessage.ErrName = "InternalAcctIDVerifyFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资金帐户验证失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InternalAcctIDVerifyFailure] = errorMessage;
            }
            // "010135" gets a text saying login account verification failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.LoginIDVerifyFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.LoginIDVerifyFailure;
            errorMessage.ErrName = "LoginIDVerifyFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"登录帐户验证失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.LoginIDVerifyFailure] = errorMessage;
            }
            // "010136" gets a text saying the system's current state is abnormal and to try
            // logging in later.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SystemStatusError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SystemStatusError;
            errorMessage.ErrName = "SystemStatusError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统当前状态不正常，请稍侯尝试登录";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SystemStatusError] = errorMessage;
            }
            // "010137" gets a text saying the account is not signed up and telling the user to
            // click the red 【签约】 (sign) button.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.Unsigned))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.Unsigned;
            errorMessage.ErrName = "Unsigned";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该帐户未签约，请点击红色【签约】按钮";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.Unsigned] = errorMessage;
            }
            // "010138" gets a text saying this is the first login and the password must be reset.
            // It is the last entry in the "0101" run.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FirstLoginAndModifyPwd))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.FirstLoginAndModifyPwd;
            errorMessage.ErrName = "FirstLoginAndModifyPwd";
            errorMessage.ErrMsg = (QUABETRO.StringField)"首次登录,需要重新设置密码";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FirstLoginAndModifyPwd] = errorMessage;
            }
            // "010201" gets a text saying the futures-spot arbitrage parameters were set
            // incorrectly.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SetArbitrageParamFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SetArbitrageParamFailure;
            errorMessage.ErrName = "SetArbitrageParamFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"期现套利参数设置错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SetArbitrageParamFailure] = errorMessage;
            }
            // "010202" gets a text saying a watchlist group with the same name as {0} already
            // exists. The slot holds the conflicting name when a caller fills it.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SelfOptionalNameExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SelfOptionalNameExisted;
            errorMessage.ErrName = "SelfOptionalNameExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"已有与{0}相同的自选组";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SelfOptionalNameExisted] = errorMessage;
            }
            // "010203" gets a text saying the security code already exists. Its opposite,
            // StockSymbolNotExisted, is registered later under "020001".
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.StockSymbolExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.StockSymbolExisted;
            errorMessage.ErrName = "StockSymbolExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"证券代码已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.StockSymbolExisted] = errorMessage;
            }
            // "010204" gets a text saying combination code {0} already exists, with the slot
            // inside the sentence rather than after a comma.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCodeExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCodeExisted;
            errorMessage.ErrName = "BasketCodeExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"组合代码{0}已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCodeExisted] = errorMessage;
            }
            // "010205" gets a text saying the target quantity must be a whole multiple of the buy
            // lower limit. That is the same rule "040006" states for the order quantity.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TargetQtyNotMultipleLowBuyLimit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.TargetQtyNotMultipleLowBuyLimit;
            errorMessage.ErrName = "TargetQtyNotMultipleLowBuyLimit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"目标数量必须是买入下限的整数倍";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TargetQtyNotMultipleLowBuyLimit] = errorMessage;
            }
            // "010206" gets a text saying the combination is in use and may not be deleted.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCodeUsed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCodeUsed;
            errorMessage.ErrName = "BasketCodeUsed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该组合正在使用中，不允许删除!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCodeUsed] = errorMessage;
            }
            // "010207" gets a text saying the user's number of combinations exceeds the maximum,
            // so no new one can be created.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ComboLimitReached))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ComboLimitReached;
            errorMessage.ErrName = "ComboLimitReached";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该用户组合数量超过最大数量，不能创建组合";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ComboLimitReached] = errorMessage;
            }
            // "030101" gets a text saying the fund account does not exist.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountNotExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountNotExisted;
            errorMessage.ErrName = "AccountNotExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资金账号不存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountNotExisted] = errorMessage;
            }
            // "030102" gets a text saying this fund account already exists. "030110" below carries
            // the same wording under a different code.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountExisted;
            errorMessage.ErrName = "AccountExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该资金帐号已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountExisted] = errorMessage;
            }
            // "030103" gets a text saying the fund account has no shareholder code and trading is
            // not allowed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProhibitTradingWithoutRegID))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ProhibitTradingWithoutRegID;
            errorMessage.ErrName = "ProhibitTradingWithoutRegID";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该资金账号没有股东代码，不允许交易";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProhibitTradingWithoutRegID] = errorMessage;
            }
            // "030104" gets a text saying only numeric passwords may be set.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OnlySupportDigitalPassword))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OnlySupportDigitalPassword;
            errorMessage.ErrName = "OnlySupportDigitalPassword";
            errorMessage.ErrMsg = (QUABETRO.StringField)"只允许设置数字密码";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OnlySupportDigitalPassword] = errorMessage;
            }
            // "030105" gets a text saying the futures-spot arbitrage relationship already exists.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ArbitrageAccountMappingExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ArbitrageAccountMappingExisted;
            errorMessage.ErrName = "ArbitrageAccountMappingExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"期现套利关系已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ArbitrageAccountMappingExisted] = errorMessage;
            }
            // "030106" gets a text saying changing the allocation ratio went wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdateAllotProportionFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdateAllotProportionFailure;
            errorMessage.ErrName = "UpdateAllotProportionFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"修改分配比例出错";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdateAllotProportionFailure] = errorMessage;
            }
            // "030107" gets a text saying the allocation ratio exceeds 100%. The percent sign is
            // plain text; in composite formatting only braces are special, so it needs no
            // escaping.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AllotProportionOverflow))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AllotProportionOverflow;
            errorMessage.ErrName = "AllotProportionOverflow";
            errorMessage.ErrMsg = (QUABETRO.StringField)"设置分配比例超过100%";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AllotProportionOverflow] = errorMessage;
            }
            // "030108" gets a bare "setting failed" text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnSuccessfulSetting))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UnSuccessfulSetting;
            errorMessage.ErrName = "UnSuccessfulSetting";
            errorMessage.ErrMsg = (QUABETRO.StringField)"设置失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnSuccessfulSetting] = errorMessage;
            }
            // "030109" gets a text saying the shareholder query operation failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QRYRegistrationException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.QRYRegistrationException;
            errorMessage.ErrName = "QRYRegistrationException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"查询股东操作失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QRYRegistrationException] = errorMessage;
            }
            // "030110" stores exactly the same ErrMsg as "030102". Holders of the two clones can
            // tell them apart only by ErrCode and ErrName.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MultiAccountExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MultiAccountExisted;
            errorMessage.ErrName = "MultiAccountExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该资金帐号已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MultiAccountExisted] = errorMessage;
            }
            // "030111" gets a text saying saving the fund account failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveAccountExecption))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveAccountExecption;
            errorMessage.ErrName = "SaveAccountExecption";
            errorMessage.ErrMsg = (QUABETRO.StringField)"保存资金账号失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveAccountExecption] = errorMessage;
            }
            // "030112" gets a text saying synchronizing bank information failed. The next code
            // registered is "030114", so "030113" returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveBankAccountExecption))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveBankAccountExecption;
            errorMessage.ErrName = "SaveBankAccountExecption";
            errorMessage.ErrMsg = (QUABETRO.StringField)"同步银行信息失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveBankAccountExecption] = errorMessage;
            }
            // "030114" gets a text saying synchronizing futures funds failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SaveAccountAssetExecption))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SaveAccountAssetExecption;
            errorMessage.ErrName = "SaveAccountAssetExecption";
            errorMessage.ErrMsg = (QUABETRO.StringField)"同步期货资金失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SaveAccountAssetExecption] = errorMessage;
            }
            // "030115" gets a text saying synchronizing positions failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SavePositionExecption))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SavePositionExecption;
            errorMessage.ErrName = "SavePositionExecption";
            errorMessage.ErrMsg = (QUABETRO.StringField)"同步持仓失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SavePositionExecption] = errorMessage;
            }
            // "030116" gets a text saying setting up the order request message failed. "030117"
            // below covers the exchange of that message.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PrepareRequest))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PrepareRequest;
            errorMessage.ErrName = "PrepareRequest";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托请求数据报文设置失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PrepareRequest] = errorMessage;
            }
            // "030117" gets a text saying exchanging the order request message failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ExchangePackage))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ExchangePackage;
            errorMessage.ErrName = "ExchangePackage";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托请求数据报文交换失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ExchangePackage] = errorMessage;
            }
            // "030118" gets a text saying an add failed because the record already exists.
            // AddException, "030121", gives no reason.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.RepeatAddException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.RepeatAddException;
            errorMessage.ErrName = "RepeatAddException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"添加失败，该条记录已经存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.RepeatAddException] = errorMessage;
            }
            // "030119" gets a bare "modify failed" text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UpdateException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UpdateException;
            errorMessage.ErrName = "UpdateException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"修改失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UpdateException] = errorMessage;
            }
            // "030120" gets a bare "delete failed" text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DeleteException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.DeleteException;
            errorMessage.ErrName = "DeleteException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"删除失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DeleteException] = errorMessage;
            }
            // "030121" gets a bare "add failed" text.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AddException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AddException;
            errorMessage.ErrName = "AddException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"添加失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AddException] = errorMessage;
            }
            // "030122" gets a text saying an account group with the same settings already exists.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountGroupExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountGroupExisted;
            errorMessage.ErrName = "AccountGroupExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"相同设置的帐号组已存在";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountGroupExisted] = errorMessage;
            }
            // "020001" gets a text saying the security code does not exist, followed by a {0} slot
            // for the code. It is registered after the "0301" entries because it follows them in
            // the field list.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.StockSymbolNotExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.StockSymbolNotExisted;
            errorMessage.ErrName = "StockSymbolNotExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"证券代码不存在,证券代码{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.StockSymbolNotExisted] = errorMessage;
            }
            // "020010" gets a text saying the date format is wrong and should be YYYY-MM-DD. The
            // pattern is only part of the message; nothing here checks a date.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DateFormatFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.DateFormatFailure;
            errorMessage.ErrName = "DateFormatFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"日期格式不正确，应为YYYY-MM-DD";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DateFormatFailure] = errorMessage;
            }
            // "020011" gets a text saying the begin date cannot be later than the end date.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BeginDateMustBeforeEndDate))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BeginDateMustBeforeEndDate;
            errorMessage.ErrName = "BeginDateMustBeforeEndDate";
            errorMessage.ErrMsg = (QUABETRO.StringField)"开始日期不能大于结束日期";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BeginDateMustBeforeEndDate] = errorMessage;
            }
            // "040001" gets a text saying the order price exceeds the limit-up price, with the
            // slot inside full-width parentheses. Filled with 10.50 it would read 超过涨停价格（10.50）.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceOverflow))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceOverflow;
            errorMessage.ErrName = "OrderPriceOverflow";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托价格超过涨停价格（{0}）";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceOverflow] = errorMessage;
            }
            // "040002" gets the matching text for a price below the limit-down price, with the
            // same full-width parentheses around its {0} slot.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceBroken))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceBroken;
            errorMessage.ErrName = "OrderPriceBroken";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托价格低于跌停价格（{0}）";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceBroken] = errorMessage;
            }
            // "040003" gets a text saying no order price was entered and the order cannot be
            // placed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceExpectation))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceExpectation;
            errorMessage.ErrName = "OrderPriceExpectation";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托价格未输入，不允许报单";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceExpectation] = errorMessage;
            }
            // "040004" gets a text saying the order price's decimal places do not meet the
            // exchange's rules.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderPriceFormatFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderPriceFormatFailure;
            errorMessage.ErrName = "OrderPriceFormatFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托价格小数位不符合交易所规定";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderPriceFormatFailure] = errorMessage;
            }
            // "040005" gets a text saying a market order is not of a market type the exchange
            // defines.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MarketOrderTypeFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MarketOrderTypeFailure;
            errorMessage.ErrName = "MarketOrderTypeFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"市价委托不是交易所规定的市价类型";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MarketOrderTypeFailure] = errorMessage;
            }
            // "040006" gets a text saying the order quantity must be a whole multiple of the buy
            // lower limit. "040007" states the same rule for selling.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyNotMultipleLowBuyLimit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyNotMultipleLowBuyLimit;
            errorMessage.ErrName = "OrderQtyNotMultipleLowBuyLimit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托数量必须是买入下限的整数倍";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyNotMultipleLowBuyLimit] = errorMessage;
            }
            // "040007" gets the sell-side form: the order quantity must be a whole multiple of the
            // sell lower limit.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyNotMultipleLowSellLimit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyNotMultipleLowSellLimit;
            errorMessage.ErrName = "OrderQtyNotMultipleLowSellLimit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托数量必须是卖出下限的整数倍";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyNotMultipleLowSellLimit] = errorMessage;
            }
            // "040008" gets a text phrased as a question, saying the sell quantity exceeds the
            // order upper limit and asking whether to split it into several orders.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.SellOrderQtyDividedOrNot))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.SellOrderQtyDividedOrNot;
            errorMessage.ErrName = "SellOrderQtyDividedOrNot";
            errorMessage.ErrMsg = (QUABETRO.StringField)"卖出数量超过委托上限，是否分笔委托";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.SellOrderQtyDividedOrNot] = errorMessage;
            }
            // "040009" gets the buy-side form of the split question. The next code registered is
            // "040011", so "040010" returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BuyOrderQtyDividedOrNot))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BuyOrderQtyDividedOrNot;
            errorMessage.ErrName = "BuyOrderQtyDividedOrNot";
            errorMessage.ErrMsg = (QUABETRO.StringField)"买入数量超过委托上限，是否分笔委托";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BuyOrderQtyDividedOrNot] = errorMessage;
            }
            // "040011" gets a text saying the order quantity is wrong and the order cannot be
            // placed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyExpectation))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyExpectation;
            errorMessage.ErrName = "OrderQtyExpectation";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托数量有误，不允许报单";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyExpectation] = errorMessage;
            }
            // "040012" gets a text saying the available shares are insufficient, followed by a {0}
            // slot for the shortfall. Filled with 300, the text would end 尚需300.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UsableQtyNotEnough))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UsableQtyNotEnough;
            errorMessage.ErrName = "UsableQtyNotEnough";
            errorMessage.ErrMsg = (QUABETRO.StringField)"股份可用数不足，尚需{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UsableQtyNotEnough] = errorMessage;
            }
            // "040013" gets a text saying the fund account has no shareholder code for market {0},
            // so the slot names the market.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissRegID))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissRegID;
            errorMessage.ErrName = "MissRegID";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该资金账号下无市场{0}的股东代码";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissRegID] = errorMessage;
            }
            // "040014" gets a text saying the order is already fully filled or cancelled.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.FullfilledOrWithdraw))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.FullfilledOrWithdraw;
            errorMessage.ErrName = "FullfilledOrWithdraw";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该笔委托已全部成交或撤单";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.FullfilledOrWithdraw] = errorMessage;
            }
            // "040015" gets a text saying the order category is invalid.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidOrderType))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidOrderType;
            errorMessage.ErrName = "InvalidOrderType";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无效的委托类别";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidOrderType] = errorMessage;
            }
            // "040016" gets a text saying this order cannot be cancelled and the user should check
            // the current trading state.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ProhibitWithdrawForCurrentOrder))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ProhibitWithdrawForCurrentOrder;
            errorMessage.ErrName = "ProhibitWithdrawForCurrentOrder";
            errorMessage.ErrMsg = (QUABETRO.StringField)"不能对此单进行撤单处理,请确认当前交易状态";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ProhibitWithdrawForCurrentOrder] = errorMessage;
            }
            // "040017" gets a text saying the order serial number the system generated is wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APGeneratedSeqNoError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.APGeneratedSeqNoError;
            errorMessage.ErrName = "APGeneratedSeqNoError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统产生的委托流水号错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APGeneratedSeqNoError] = errorMessage;
            }
            // "040018" gets a text saying it is outside trading time and the system does not
            // accept orders.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NoOrderTradeDate))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NoOrderTradeDate;
            errorMessage.ErrName = "NoOrderTradeDate";
            errorMessage.ErrMsg = (QUABETRO.StringField)"非交易时间，系统不允许下单";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NoOrderTradeDate] = errorMessage;
            }
            // "040019" holds a summary text with three slots, for total, succeeded and failed
            // orders. Filled with 10, 8 and 2 in that order, it reads 总共委托10笔, 成功8笔, 失败2笔.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderConclusion))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderConclusion;
            errorMessage.ErrName = "OrderConclusion";
            errorMessage.ErrMsg = (QUABETRO.StringField)"总共委托{0}笔, 成功{1}笔, 失败{2}笔";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderConclusion] = errorMessage;
            }
            // "040020" gets a text saying the order is a duplicate.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderAlreadyExist))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderAlreadyExist;
            errorMessage.ErrName = "OrderAlreadyExist";
            errorMessage.ErrMsg = (QUABETRO.StringField)"重复委托";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderAlreadyExist] = errorMessage;
            }
            // "040021" gets a text saying a required field is missing, followed by a comma and a
            // {0} slot for the field name.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundNecessaryFiled))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundNecessaryFiled;
            errorMessage.ErrName = "NotFoundNecessaryFiled";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少必要字段,{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundNecessaryFiled] = errorMessage;
            }
            // "040022" gets a text saying the price strategy field is missing. "040023" and
            // "040024" cover an unknown strategy and a failed conversion.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissPriceStrategy))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissPriceStrategy;
            errorMessage.ErrName = "MissPriceStrategy";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少价格策略字段";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissPriceStrategy] = errorMessage;
            }
            // "040023" gets a text saying the price strategy type is unknown.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.UnkownPriceStrategy))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.UnkownPriceStrategy;
            errorMessage.ErrName = "UnkownPriceStrategy";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未知的价格策略类型";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.UnkownPriceStrategy] = errorMessage;
            }
            // "040024" gets a text saying converting the order price from the price strategy
            // failed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.PriceStrategyConvertFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.PriceStrategyConvertFailed;
            errorMessage.ErrName = "PriceStrategyConvertFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"根据价格策略转换委托价格失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.PriceStrategyConvertFailed] = errorMessage;
            }
            // "040025" gets a text saying the buy/sell type is invalid.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidBSType))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidBSType;
            errorMessage.ErrName = "InvalidBSType";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无效的买卖类别";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidBSType] = errorMessage;
            }
            // "040026" gets a text saying the order-book (bid/ask) ratio is invalid.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidBidAskPercent))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidBidAskPercent;
            errorMessage.ErrName = "InvalidBidAskPercent";
            errorMessage.ErrMsg = (QUABETRO.StringField)"无效的盘口比例";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidBidAskPercent] = errorMessage;
            }
            // "040027" gets a text saying the open/close flag is missing.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissOCFlag))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissOCFlag;
            errorMessage.ErrName = "MissOCFlag";
            errorMessage.ErrMsg = (QUABETRO.StringField)"缺少开平标志";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissOCFlag] = errorMessage;
            }
            // "040028" gets a text saying the ETF list information is wrong, followed by a comma
            // and a {0} slot for the detail.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.InvalidETFListInfo))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.InvalidETFListInfo;
            errorMessage.ErrName = "InvalidETFListInfo";
            errorMessage.ErrMsg = (QUABETRO.StringField)"ETF清单信息错误,{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.InvalidETFListInfo] = errorMessage;
            }
            // "040029" gets a text saying a required fee rate has not been set.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotSetNecessaryFee))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotSetNecessaryFee;
            errorMessage.ErrName = "NotSetNecessaryFee";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未设置必要的费率";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotSetNecessaryFee] = errorMessage;
            }
            // "040030" gets a text saying no shareholder or trading code information was found for
            // the market.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundRegistrationOrFlag))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundRegistrationOrFlag;
            errorMessage.ErrName = "NotFoundRegistrationOrFlag";
            errorMessage.ErrMsg = (QUABETRO.StringField)"找不到对应市场下的股东或交易编码信息";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundRegistrationOrFlag] = errorMessage;
            }
            // "040031" gets a text saying no matching order was found.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundCurrentOrder))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundCurrentOrder;
            errorMessage.ErrName = "NotFoundCurrentOrder";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未找到匹配的委托";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundCurrentOrder] = errorMessage;
            }
            // "040032" gets a text saying the order quantity is below the buy lower limit. It
            // pairs with "040006", which concerns whole multiples of that limit.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyIsLowerBuyLimit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyIsLowerBuyLimit;
            errorMessage.ErrName = "OrderQtyIsLowerBuyLimit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托数量低于买入下限";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyIsLowerBuyLimit] = errorMessage;
            }
            // "040033" gets the sell-side form: the order quantity is below the sell lower limit.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.OrderQtyIsLowerSellLimit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.OrderQtyIsLowerSellLimit;
            errorMessage.ErrName = "OrderQtyIsLowerSellLimit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托数量低于卖出下限";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.OrderQtyIsLowerSellLimit] = errorMessage;
            }
            // "040034" gets a text saying the margin rate has not been set.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotSetMargin))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotSetMargin;
            errorMessage.ErrName = "NotSetMargin";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未设置保证金率";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotSetMargin] = errorMessage;
            }
            // "040035" gets a text saying orders are not allowed while the screen is locked.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithLock))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithLock;
            errorMessage.ErrName = "NotAllowedToTradeWithLock";
            errorMessage.ErrMsg = (QUABETRO.StringField)"锁屏不允许交易委托";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithLock] = errorMessage;
            }
            // "040036" gets a text saying the arbitrage number the system generated is wrong.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.ArbitrageNoError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.ArbitrageNoError;
            errorMessage.ErrName = "ArbitrageNoError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统产生的套利号错误";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.ArbitrageNoError] = errorMessage;
            }
            // "040037" gets a text saying the system has not been initialized to the next trading
            // day, so orders are refused.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithUnInitialize))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithUnInitialize;
            errorMessage.ErrName = "NotAllowedToTradeWithUnInitialize";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统未初始化到下一交易日，不允许下单!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithUnInitialize] = errorMessage;
            }
            // "040038" gets a text saying the system is in settlement and orders are refused.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotAllowedToTradeWithReckoning))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotAllowedToTradeWithReckoning;
            errorMessage.ErrName = "NotAllowedToTradeWithReckoning";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统清算中，不允许下单!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotAllowedToTradeWithReckoning] = errorMessage;
            }
            // "040039" gets a text saying the system has already crossed into a new day and the
            // user should place orders directly.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.DirectTrade))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.DirectTrade;
            errorMessage.ErrName = "DirectTrade";
            errorMessage.ErrMsg = (QUABETRO.StringField)"系统已经跨日，请直接下单!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.DirectTrade] = errorMessage;
            }
            // "040040" gets a text saying the login account has no permission to place orders
            // through the client API and should ask service staff to enable it.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.APIPermit))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.APIPermit;
            errorMessage.ErrName = "APIPermit";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该登录账号无客户端API下单权限，请联系服务人员开通权限";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.APIPermit] = errorMessage;
            }
            // "040102" gets a text saying the fill quantity may not be less than or equal to 0.
            // "040101" has no entry and returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockQtyMustBePositive))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockQtyMustBePositive;
            errorMessage.ErrName = "KnockQtyMustBePositive";
            errorMessage.ErrMsg = (QUABETRO.StringField)"成交数量不能小于等于0!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockQtyMustBePositive] = errorMessage;
            }
            // "040103" gets a text saying the fill quantity is greater than the order quantity.
            // The next code registered is "040105", so "040104" returns null.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockQtyOverflowOrderQty))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockQtyOverflowOrderQty;
            errorMessage.ErrName = "KnockQtyOverflowOrderQty";
            errorMessage.ErrMsg = (QUABETRO.StringField)"成交数量大于委托数量!";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockQtyOverflowOrderQty] = errorMessage;
            }
            // "040105" gets a text saying the fill price may not be less than or equal to 0.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.KnockPriceMustBePositive))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.KnockPriceMustBePositive;
            errorMessage.ErrName = "KnockPriceMustBePositive";
            errorMessage.ErrMsg = (QUABETRO.StringField)"成交价格不能小于等于0";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.KnockPriceMustBePositive] = errorMessage;
            }
            // "040106" gets a text saying this fill record is a duplicate.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TheKnockOrderDuplicated))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.TheKnockOrderDuplicated;
            errorMessage.ErrName = "TheKnockOrderDuplicated";
            errorMessage.ErrMsg = (QUABETRO.StringField)"该笔成交数据重复";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TheKnockOrderDuplicated] = errorMessage;
            }
            // "040201" gets a text saying the whole basket failed because {0} securities in it
            // could not be ordered, so the slot takes a count.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BasketCancelledBecauseOfPartialFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BasketCancelledBecauseOfPartialFailed;
            errorMessage.ErrName = "BasketCancelledBecauseOfPartialFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"因篮子中有{0}只证券不能委托，导致该篮子中全体股票下单失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BasketCancelledBecauseOfPartialFailed] = errorMessage;
            }
            // "040501" gets a text saying no usable bank-securities transfer information could be
            // obtained.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.MissBankAccountInfo))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.MissBankAccountInfo;
            errorMessage.ErrName = "MissBankAccountInfo";
            errorMessage.ErrMsg = (QUABETRO.StringField)"取不到可用的银证转账信息";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.MissBankAccountInfo] = errorMessage;
            }
            // "040502" gets a text saying the order date is not today, so the transfer cannot be
            // processed.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotValidTransferDate))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotValidTransferDate;
            errorMessage.ErrName = "NotValidTransferDate";
            errorMessage.ErrMsg = (QUABETRO.StringField)"委托日期不是当天,不能进行转账处理";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotValidTransferDate] = errorMessage;
            }
            // "040503" gets a text saying the entered amount may have at most two decimal places.
            // Nothing here checks amounts.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.TransferAmountFormatFailure))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.TransferAmountFormatFailure;
            errorMessage.ErrName = "TransferAmountFormatFailure";
            errorMessage.ErrMsg = (QUABETRO.StringField)"输入资金的小数位不允许超过两位";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.TransferAmountFormatFailure] = errorMessage;
            }
            // "040504" gets a text saying the bank-securities relationship does not exist, with a
            // {0} slot for the bank code.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BankAndBrokerMappingNotExisted))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BankAndBrokerMappingNotExisted;
            errorMessage.ErrName = "BankAndBrokerMappingNotExisted";
            errorMessage.ErrMsg = (QUABETRO.StringField)"银证关系不存在，银行代码{0}";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BankAndBrokerMappingNotExisted] = errorMessage;
            }
            // "080001" gets a text saying the quote information is wrong. The "0800" entries are
            // registered before the "0600" ones only because of field order.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QuotationException))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.QuotationException;
            errorMessage.ErrName = "QuotationException";
            errorMessage.ErrMsg = (QUABETRO.StringField)"行情信息出错";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QuotationException] = errorMessage;
            }
            // "080002" gets a text saying no quote information was found for {0}; the slot
            // precedes the noun, so the filled value belongs mid-sentence.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundQuotation))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundQuotation;
            errorMessage.ErrName = "NotFoundQuotation";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未找到{0}的行情信息";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundQuotation] = errorMessage;
            }
            // "080003" gets the same shape as "080002", but for the basic quote information.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.NotFoundQuotBasicInfo))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.NotFoundQuotBasicInfo;
            errorMessage.ErrName = "NotFoundQuotBasicInfo";
            errorMessage.ErrMsg = (QUABETRO.StringField)"未找到{0}的行情基本信息";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.NotFoundQuotBasicInfo] = errorMessage;
            }
            // "060001" gets a text saying the fund account is empty, so the query is refused.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.AccountIDExpectation))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.AccountIDExpectation;
            errorMessage.ErrName = "AccountIDExpectation";
            errorMessage.ErrMsg = (QUABETRO.StringField)"资金帐号为空，不允许查询";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.AccountIDExpectation] = errorMessage;
            }
            // "060002" gets a text saying the currency may not be empty.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.CurrencyIDExpectation))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.CurrencyIDExpectation;
            errorMessage.ErrName = "CurrencyIDExpectation";
            errorMessage.ErrMsg = (QUABETRO.StringField)"币种不允许为空";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.CurrencyIDExpectation] = errorMessage;
            }
            // "060003" gets a text saying the date is invalid because the start cannot be later
            // than today. It is a separate code from "020011", which compares the start and end
            // dates.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.BeginDateError))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.BeginDateError;
            errorMessage.ErrName = "BeginDateError";
            errorMessage.ErrMsg = (QUABETRO.StringField)"日期不合法，开始时间不能大于今天";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.BeginDateError] = errorMessage;
            }
            // "060101" gets a bare "query failed" text. It is the last entry, and after it the
            // dictionary is never written again.
            if (!ErrorMessageDictionary.ContainsKey(ErrorMessages.QueryFailed))
            {
            ErrorMessage errorMessage = new ErrorMessage();
            errorMessage.ErrCode = (QUABETRO.StringField)ErrorMessages.QueryFailed;
            errorMessage.ErrName = "QueryFailed";
            errorMessage.ErrMsg = (QUABETRO.StringField)"查询失败";
            errorMessage.ErrDescr = "";
            ErrorMessageDictionary[ErrorMessages.QueryFailed] = errorMessage;
            }
            #endregion

        }


        /// <summary>
        /// Looks up ErrCode in the dictionary and returns the stored entry's Clone(), never the
        /// stored instance itself. GetErrorMessage("040012") returns a clone whose ErrName is
        /// "UsableQtyNotEnough". An unknown code such as "40012", missing its leading zero, returns
        /// null. A null ErrCode makes Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        public static ErrorMessage GetErrorMessage(String ErrCode)
        {
            ErrorMessage objErrorMessage;
            // TryGetValue finds and reads the entry in a single lookup. It leaves objErrorMessage
            // null when the key is absent.
            if (ErrorMessageDictionary.TryGetValue(ErrCode, out objErrorMessage))
            {
                // The constructor stores only new objects, but a null value would also fall
                // through to the null return instead of failing on Clone().
                if (objErrorMessage != null)
                {
                    // Handing out Clone() keeps callers from receiving the dictionary's own
                    // instance, so the stored entry that later lookups clone from is never the
                    // object a caller changes.
                    return objErrorMessage.Clone();
                }
            }
            // Null is the only signal for an unknown code, so callers must check for it before
            // reading ErrCode or ErrMsg.
            return null;
        }
        #endregion
    }
}
