// Stands in for the broker's servers (login, query, trade, quotation): what they answer and push.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Encryption;
using Protocol;
using QUABETRO;
using Package = Protocol.Package;

namespace TradingServer
{
    /// <summary>
    /// Serves every service of the program on one MPS port: the logon sequence, the service lines,
    /// the server menu, account and position queries, quotes with their pushes, orders with their
    /// confirm and knock pushes on the account's topic. Any other request gets an error answer
    /// (InvalidMessageCode) in the answer message of its code, so the caller's error path runs.
    /// </summary>
    public sealed class Broker : IDisposable
    {
        /// <summary>Margin taken on a futures position (share of its value).</summary>
        private const double FutureMarginRate = 0.1;

        private sealed class Session
        {
            public TradingData.User User;
            public readonly HashSet<string> Topics = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        private sealed class Order
        {
            public long SerialNo, InternalAcctId, Qty, KnockQty, WithdrawQty, Time;
            public string StkID, RegID, ContractNo, StatusCode, HedgeFlag;
            public char ExchID, BSType, OCFlag, MktOrderFlag;
            public double Price, Frozen;
        }

        private readonly TradingData data;
        private readonly IEncryptUtil passwordCipher;
        private readonly MpsServer server;
        private readonly Dictionary<string, TradingData.User> sessionKeys = new Dictionary<string, TradingData.User>();
        private readonly List<Order> orders = new List<Order>();
        private readonly Dictionary<long, int> rtsSequence = new Dictionary<long, int>();
        private readonly Random random = new Random();
        private readonly Timer timer;
        private long serialNo = 100000;
        private long stamp = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss")) * 1000;

        /// <param name="passwordCipher">The AES the program encrypts passwords with (its AES_KEY_BASE64).</param>
        public Broker(TradingData data, IEncryptUtil passwordCipher, IPAddress address, int port, int pushInterval)
        {
            this.data = data;
            this.passwordCipher = passwordCipher;
            foreach (var a in data.Users.SelectMany(x => x.Accounts).Where(x => x.Attribute == 'F'))
                a.MarginUsedAmt = a.YdMarginUsedAmt = a.Positions.Sum(p => p.Margin = DayCost(data.FindSymbol(p.ExchID, p.StkID), p, p.Qty, 0) * FutureMarginRate);
            server = new MpsServer(address, port);
            server.OnRequest = OnRequest;
            timer = new Timer(x => MovePrices(), null, pushInterval, pushInterval);
        }

        public IPEndPoint EndPoint { get { return server.EndPoint; } }

        public void Dispose()
        {
            timer.Dispose();
            server.Dispose();
        }

        /// <summary>Each request, as it came: its code and message name.</summary>
        public event Action<uint, string> Requested;

        private static long Now { get { return long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss")); } }

        private static int Today { get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); } }

        private long Stamp() { return Interlocked.Increment(ref stamp); }

        private static byte[] Answer(IBusinessMessage message)
        {
            return new Package(message).GetBytes();
        }

        private static byte[] Error(uint code, string errCode)
        {
            var answer = MessageFactory.CreatMessage(code + 1) as IBusinessMessage ?? new BizAckMsg();
            answer.ErrorMessage = ErrorMessages.GetErrorMessage(errCode);
            return Answer(answer);
        }

        private byte[] OnRequest(uint code, byte[] bytes)
        {
            var client = MpsServer.Current;
            var session = client.State as Session;
            if (session == null)
                client.State = session = new Session();
            IBusinessMessage request = new Package(bytes, 0).Message;
            var requested = Requested;
            if (requested != null)
                requested(code, request == null ? "?" : request.GetType().Name);
            try
            {
                if (code == CubicLoginREQ.MSGCODE)
                    return Login(session, (CubicLoginREQ)request);
                if (session.User == null)
                    return Error(code, ErrorMessages.Unauthorized);
                switch (code)
                {
                    case QRYLoginInfoREQ.MSGCODE: return LoginInfo(session.User);
                    case CubicAccountLoginREQ.MSGCODE: return AccountLogin(session.User, (CubicAccountLoginREQ)request);
                    case QRYGLBREQ.MSGCODE: return Glb(client);
                    case QRYExchsTimeREQ.MSGCODE: return ExchsTime((QRYExchsTimeREQ)request);
                    case QRYExchangeStatusREQ.MSGCODE: return ExchangeStatus();
                    case QRYSysMenuREQ.MSGCODE: return SysMenu(session.User);
                    case QRYMultiAccountREQ.MSGCODE: return MultiAccount(session.User, (QRYMultiAccountREQ)request);
                    case QRYAccountGroupREQ.MSGCODE: return AccountGroups(session.User);
                    case QRYStockPositionREQ.MSGCODE: return StockPosition(Account(session, ((QRYStockPositionREQ)request).InternalAcctId));
                    case QRYFuturePositionREQ.MSGCODE: return FuturePosition(Account(session, ((QRYFuturePositionREQ)request).InternalAcctId));
                    case QRYFutureCustMarginREQ.MSGCODE: return Answer(new QRYFutureCustMarginANS());
                    case QryCreditStksDiffREQ.MSGCODE: return Answer(new QryCreditStksDiffANS());
                    case QRYAcctOrderREQ.MSGCODE: return AcctOrders(Account(session, ((QRYAcctOrderREQ)request).InternalAcctId));
                    case QRYNoOrderKnockExecutionREQ.MSGCODE: return Answer(new QRYNoOrderKnockExecutionANS());
                    case QRYSelfStockItemsREQ.MSGCODE: return Answer(new QRYSelfStockItemsANS());
                    case MKTGetBasicInfoREQ.MSGCODE: return BasicInfo((MKTGetBasicInfoREQ)request);
                    case MKTGetETFListREQ.MSGCODE: return EtfList();
                    case SubscribeREQ.MSGCODE: return Subscribe(client, session, (SubscribeREQ)request);
                    case MKTGetKnockPriceREQ.MSGCODE: return KnockPrice((MKTGetKnockPriceREQ)request);
                    case MKTGetTickREQ.MSGCODE: return Ticks((MKTGetTickREQ)request);
                    case MKTGetKDataREQ.MSGCODE: return KData((MKTGetKDataREQ)request);
                    case TRDTradeOrderREQ.MSGCODE: return TradeOrder(client, session, (TRDTradeOrderREQ)request);
                    case TRDCancelOrderREQ.MSGCODE: return CancelOrder(client, session, (TRDCancelOrderREQ)request);
                    case QRYGlobalConstREQ.MSGCODE: return GlobalConsts();
                    case QRYThirdSystemInfoREQ.MSGCODE: return ThirdSystems(session.User);
                    case QRYCubicProductInfoREQ.MSGCODE: return Answer(new QRYCubicProductInfoANS { CubicProductInfoGroup = new QRYCubicProductInfoANS.CubicProductInfo() });
                    case QRYProductAuthCodeREQ.MSGCODE: return Answer(new QRYProductAuthCodeANS { ProductAuthCodeGroup = new QRYProductAuthCodeANS.ProductAuthCode() });
                }
            }
            catch (KeyNotFoundException)
            {
                return Error(code, ErrorMessages.InvalidParameter);
            }
            return Error(code, ErrorMessages.InvalidMessageCode);
        }

        #region logon
        private byte[] Login(Session session, CubicLoginREQ req)
        {
            var user = data.Users.FirstOrDefault(x => x.LoginID == (string)req.LoginID);
            if (user == null || passwordCipher.Encrypt(user.Password) != (string)req.LoginPwd)
                return Answer(new CubicLoginANS { ErrorMessage = ErrorMessages.GetErrorMessage(ErrorMessages.LoginIDOrPasswordFailure) });
            string key;
            if ((char)req.LoginMode == 'S')
            {
                TradingData.User owner;
                lock (sessionKeys)
                    sessionKeys.TryGetValue((string)req.SessionIDKey ?? "", out owner);
                if (owner != user)
                    return Answer(new CubicLoginANS { ErrorMessage = ErrorMessages.GetErrorMessage(ErrorMessages.Unauthorized) });
                key = req.SessionIDKey;
            }
            else
            {
                key = Guid.NewGuid().ToString("N");
                lock (sessionKeys)
                    sessionKeys[key] = user;
            }
            session.User = user;
            return Answer(new CubicLoginANS { AuthCode = user.AuthCode, SessionIDKey = key, CertificateText = "", FirstLoginModifyPwdFlag = 'N', LoginErrorCount = 0 });
        }

        private byte[] LoginInfo(TradingData.User user)
        {
            var ans = new QRYLoginInfoANS
            {
                LoginMode = 'L', AuthCode = user.AuthCode, LoginID = user.LoginID, SysTime = Now, ClientType = 1,
                AcctIdNum = (short)user.Accounts.Count, AcctGroupNum = 1,
                LoginMultiAccountGroup = new QRYLoginInfoANS.LoginMultiAccount(), GrantMarketGroupGroup = new QRYLoginInfoANS.GrantMarketGroup()
            };
            foreach (var a in user.Accounts)
                ans.LoginMultiAccountGroup.Add(new QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem
                {
                    InternalAcctId = a.InternalAcctId, AcctID = a.AcctID, AcctName = a.AcctName, AcctAttribute = a.Attribute,
                    ThirdSystemId = a.ThirdSystemId, CurrencyID = a.CurrencyID, LastLoginValidFlag = 'Y'
                });
            foreach (var m in data.Markets)
                ans.GrantMarketGroupGroup.Add(new QRYLoginInfoANS.GrantMarketGroup.GrantMarketGroupItem { QuotationSource = m.Code, ExchName = m.ExchName, Service = m.Service });
            return Answer(ans);
        }

        /// <summary>The fund-account logon (012 AccountLoginWindow): each requested account of the user is valid, any other not.</summary>
        private byte[] AccountLogin(TradingData.User user, CubicAccountLoginREQ req)
        {
            var ans = new CubicAccountLoginANS { AccountLoginANSGroupGroup = new CubicAccountLoginANS.AccountLoginANSGroup() };
            foreach (var item in req.AccountLoginGroupGroup.Items)
            {
                bool valid = user.Accounts.Any(x => x.InternalAcctId == (long)item.InternalAcctId);
                ans.AccountLoginANSGroupGroup.Add(new CubicAccountLoginANS.AccountLoginANSGroup.AccountLoginANSGroupItem
                {
                    InternalAcctId = item.InternalAcctId, ValidFlag = valid ? 'Y' : 'N', SignFlag = 'N',
                    ErrMsg = valid ? "" : ErrorMessages.GetErrorMessage(ErrorMessages.InternalAcctIDVerifyFailure).ErrMsg
                });
            }
            return Answer(ans);
        }

        /// <summary>One service line for every service: this server, at the address the client reached it on.</summary>
        private byte[] Glb(MpsServer.Client client)
        {
            var ans = new QRYGLBANS { ServiceCenterName = data.ServiceCenterName, GlbDetailsGroup = new QRYGLBANS.GlbDetails() };
            ans.GlbDetailsGroup.Add(new QRYGLBANS.GlbDetails.GlbDetailsItem
            {
                Service = 0x1133, ServerIP = client.LocalEndPoint.Address.ToString(), ServerPort = client.LocalEndPoint.Port,
                ConnectionName = "all", ServerName = data.ServiceCenterName
            });
            return Answer(ans);
        }

        private byte[] ExchsTime(QRYExchsTimeREQ req)
        {
            var codes = ((string)req.GrantExchList ?? "").Split('^', ',');
            var ans = new QRYExchsTimeANS { ExchsTimeGroupGroup = new QRYExchsTimeANS.ExchsTimeGroup() };
            foreach (var m in data.Markets.Where(x => codes.Contains(x.Code)))
                ans.ExchsTimeGroupGroup.Add(new QRYExchsTimeANS.ExchsTimeGroup.ExchsTimeGroupItem { QuotationSource = m.Code, TradeStatus = m.TradeStatus, TradeDate = Today, TradeTime = Now });
            return Answer(ans);
        }

        private byte[] ExchangeStatus()
        {
            var ans = new QRYExchangeStatusANS { ExchangeStatusInfoGroup = new QRYExchangeStatusANS.ExchangeStatusInfo() };
            foreach (var m in data.Markets)
                foreach (var exch in m.Symbols.Select(x => x.ExchID).Distinct())
                    ans.ExchangeStatusInfoGroup.Add(new QRYExchangeStatusANS.ExchangeStatusInfo.ExchangeStatusInfoItem { ExchID = exch, MarketStatus = ((int)m.TradeStatus).ToString() });
            return Answer(ans);
        }

        /// <summary>The menu keys the user may open, as the server's menu list (CubicRelation is the 088 Menu.cs key, funcName its caption).</summary>
        private byte[] SysMenu(TradingData.User user)
        {
            var ans = new QRYSysMenuANS { SysMenuGroup = new QRYSysMenuANS.SysMenu() };
            foreach (var key in user.MenuKeys)
                ans.SysMenuGroup.Add(new QRYSysMenuANS.SysMenu.SysMenuItem
                {
                    ProductId = "P1", ProductName = data.ServiceCenterName, ProductType = 'S', funcCode = key, funcName = user.MenuNames[key],
                    funcType = 1, funclevel = 1, isDisplay = 'Y', CubicRelation = key, DisplayCategory = 1, IsReadOnly = 'N'
                });
            return Answer(ans);
        }
        #endregion

        #region global data
        /// <summary>The server's lookup constants, every one of the data file's.</summary>
        private byte[] GlobalConsts()
        {
            var ans = new QRYGlobalConstANS { GROUPGlobalConstGroup = new QRYGlobalConstANS.GROUPGlobalConst() };
            foreach (var c in data.GlobalConsts)
                ans.GROUPGlobalConstGroup.Add(new QRYGlobalConstANS.GROUPGlobalConst.GROUPGlobalConstItem { globalConst = c.Group, interiorId = c.Id, constDisplayName = c.Name, memo = "", sortSerial = c.Sort });
            return Answer(ans);
        }

        /// <summary>
        /// One item per third system (trading system) of the user's accounts, trading today: the
        /// attributes of its accounts as its supported list, no control times (no pre-order or
        /// overnight cutoff), no public parameters.
        /// </summary>
        private byte[] ThirdSystems(TradingData.User user)
        {
            var ans = new QRYThirdSystemInfoANS { ThirdSystemInfoGroup = new QRYThirdSystemInfoANS.ThirdSystemInfo() };
            foreach (var system in user.Accounts.GroupBy(x => x.ThirdSystemId))
                ans.ThirdSystemInfoGroup.Add(new QRYThirdSystemInfoANS.ThirdSystemInfo.ThirdSystemInfoItem
                {
                    ThirdSystemId = system.Key, ThirdSystemName = data.ServiceCenterName + " " + system.Key, memo = "", ChangeTradeUnitFlag = 'N', ProcessTime = "",
                    FutMultiAttributRegFlag = 'N', PrevTradeDate = int.Parse(DateTime.Today.AddDays(-1).ToString("yyyyMMdd")), TradeDate = Today,
                    CreditDetailReturnFlag = 0, CreditStkAcctFlag = 0, SupportAttributeList = string.Join(",", system.Select(x => x.Attribute).Distinct()),
                    PublicParaValue = "", TradeControlTime = "", NextDayOrderControlTime = ""
                });
            return Answer(ans);
        }
        #endregion

        #region accounts
        private static TradingData.Account Account(Session session, long internalAcctId)
        {
            var acct = session.User.Accounts.FirstOrDefault(x => x.InternalAcctId == internalAcctId);
            if (acct == null)
                throw new KeyNotFoundException();
            return acct;
        }

        private byte[] MultiAccount(TradingData.User user, QRYMultiAccountREQ req)
        {
            var ids = req.AccountInfoGroupGroup == null ? new List<long>() : req.AccountInfoGroupGroup.Items.Select(x => (long)x.InternalAcctId).ToList();
            var ans = new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() };
            foreach (var a in user.Accounts.Where(x => ids.Count == 0 || ids.Contains(x.InternalAcctId)))
            {
                lock (a)
                {
                    // The risk degree as the program counts its own (004 FAccountInfo): margin used over equity.
                    double usable = Usable(a), equity = usable + a.MarginUsedAmt + a.FrozenAmt;
                    var item = new QRYMultiAccountANS.MultiAccount.MultiAccountItem
                    {
                        InternalAcctId = a.InternalAcctId, LastModifyTime = Stamp(), CurrentAmt = a.CurrentAmt, UsableAmt = usable,
                        TradeFrozenAmt = a.FrozenAmt, MarginUsedAmt = a.MarginUsedAmt, YdMarginUsedAmt = a.YdMarginUsedAmt,
                        RealRiskDegree = equity == 0 ? 0 : a.MarginUsedAmt / equity, MultiRegistrationGroup = new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration()
                    };
                    foreach (var r in a.RegIDs)
                        item.MultiRegistrationGroup.Add(new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration.MultiRegistrationItem { ExchID = r.Key, RegID = r.Value });
                    ans.MultiAccountGroup.Add(item);
                }
            }
            return Answer(ans);
        }

        /// <summary>One group: all the user's accounts.</summary>
        private byte[] AccountGroups(TradingData.User user)
        {
            var group = new QRYAccountGroupANS.GroupAccountANS.GroupAccountANSItem
            {
                AcctGroupId = 1, GroupName = user.LoginID, SequenceNo = 1, GroupAccountDetailANSGroup = new QRYAccountGroupANS.GroupAccountANS.GroupAccountANSItem.GroupAccountDetailANS()
            };
            int n = 0;
            foreach (var a in user.Accounts)
                group.GroupAccountDetailANSGroup.Add(new QRYAccountGroupANS.GroupAccountANS.GroupAccountANSItem.GroupAccountDetailANS.GroupAccountDetailANSItem { InternalAcctId = a.InternalAcctId, AcctName = a.AcctName, SequenceNo = ++n });
            var ans = new QRYAccountGroupANS { GroupAccountANSGroup = new QRYAccountGroupANS.GroupAccountANS() };
            ans.GroupAccountANSGroup.Add(group);
            return Answer(ans);
        }

        private byte[] StockPosition(TradingData.Account a)
        {
            var ans = new QRYStockPositionANS { StockPositionGroupGroup = new QRYStockPositionANS.StockPositionGroup() };
            if (a.Attribute == 'F')
                return Answer(ans); // a futures account holds no stock: its lots are answered by the futures position query
            lock (a)
                foreach (var p in a.Positions)
                {
                    var symbol = data.FindSymbol(p.ExchID, p.StkID);
                    ans.StockPositionGroupGroup.Add(new QRYStockPositionANS.StockPositionGroup.StockPositionGroupItem
                    {
                        AcctID = a.AcctID, ExchID = p.ExchID, StkID = p.StkID, RegID = p.RegID, StkName = symbol == null ? p.StkID : symbol.StkName,
                        PreviousQty = p.Qty, CurrentQty = p.Qty, UsableQty = p.Qty - p.TdClose, TDOpenQty = p.TdOpen, TDTotalOpenQty = p.TdOpen, TDTotalCloseQty = p.TdClose, CurrentPositionQty = p.RealTimeQty, PreviousCostAmt = p.Qty * p.YdCost,
                        TDTotalOpenAmt = p.TdOpenAmt, TDTotalCloseAmt = p.TdCloseAmt, LastModifyTime = Stamp()
                    });
                }
            return Answer(ans);
        }

        private byte[] FuturePosition(TradingData.Account a)
        {
            var ans = new QRYFuturePositionANS { FuturePositionGroupGroup = new QRYFuturePositionANS.FuturePositionGroup() };
            lock (a)
                foreach (var p in a.Positions)
                {
                    var symbol = data.FindSymbol(p.ExchID, p.StkID);
                    ans.FuturePositionGroupGroup.Add(new QRYFuturePositionANS.FuturePositionGroup.FuturePositionGroupItem
                    {
                        AcctID = a.AcctID, ExchID = p.ExchID, StkID = p.StkID, RegID = p.RegID, BSType = p.BSType, F_hedgeFlag = "SPEC",
                        StkName = symbol == null ? p.StkID : symbol.StkName, PreviousQty = p.Qty, CurrentQty = p.Qty, YDUsableQty = p.YdUsableQty, TDUsableQty = p.TdUsableQty,
                        TDTotalOpenQty = p.TdOpen, TDTotalOpenAmt = p.TdOpenAmt, TDTotalCloseQty = p.TdClose, TDTotalCloseAmt = p.TdCloseAmt, FIFOCost = p.Cost,
                        TDOpenAvgPrice = AvgPrice(p.TdOpenAmt, p.TdOpen, symbol), TDCloseAvgPrice = AvgPrice(p.TdCloseAmt, p.TdClose, symbol), MarginUsedAmt = p.Margin,
                        PreviousCostAmt = p.Qty * p.YdCost * (symbol == null ? 1 : symbol.ContractTimes), LastModifyTime = Stamp()
                    });
                }
            return Answer(ans);
        }

        private byte[] AcctOrders(TradingData.Account a)
        {
            var ans = new QRYAcctOrderANS { AcctOrderInfoGroup = new QRYAcctOrderANS.AcctOrderInfo() };
            lock (orders)
                foreach (var o in orders.Where(x => x.InternalAcctId == a.InternalAcctId))
                    ans.AcctOrderInfoGroup.Add(new QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem
                    {
                        InternalAcctId = o.InternalAcctId, OrderTime = o.Time, StatusCode = o.StatusCode, AcctID = a.AcctID, RegID = o.RegID, ExchID = o.ExchID,
                        StkID = o.StkID, BSType = o.BSType, OrderPrice = o.Price, MktOrderFlag = o.MktOrderFlag, OCFlag = o.OCFlag, OrderQty = o.Qty,
                        KnockQty = o.KnockQty, WithdrawQty = o.WithdrawQty, knockAvgPrice = o.Price, KnockAmt = o.KnockQty * o.Price, ContractNo = o.ContractNo,
                        OrigSerialNo = o.SerialNo, F_hedgeFlag = o.HedgeFlag
                    });
            return Answer(ans);
        }
        #endregion

        #region quotes
        private TradingData.Market Market(string code)
        {
            var market = data.Markets.FirstOrDefault(x => x.Code == code);
            if (market == null)
                throw new KeyNotFoundException();
            return market;
        }

        private TradingData.Symbol Symbol(string market, string stkID)
        {
            var symbol = Market(market).Symbols.FirstOrDefault(x => x.ServerCode == stkID);
            if (symbol == null)
                throw new KeyNotFoundException();
            return symbol;
        }

        private byte[] BasicInfo(MKTGetBasicInfoREQ req)
        {
            var market = Market(req.QuotationSource);
            var ans = new MKTGetBasicInfoANS
            {
                QuotationSource = market.Code, MarketTime = market.MarketTime, MarketQuotationChartTimes = market.MarketTime, TradeDay = Today,
                StockBasicInfoStaticVer = 1, StockBasicInfoDynamicVer = 1, SymbolBasicInfoGroup = new MKTGetBasicInfoANS.SymbolBasicInfo()
            };
            foreach (var s in market.Symbols)
                lock (s)
                    ans.SymbolBasicInfoGroup.Add(new MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem
                    {
                        ActionFlag = '\x03', ExchID = s.ExchID, StkID = s.ServerCode, StkName = s.StkName, StkType = s.StkType, TradeType = s.TradeType,
                        OrderPriceUnit = s.PriceUnit, Decimal = s.Decimal, TradeUnit = s.TradeUnit, ContractTimes = s.ContractTimes, TradeStatus = market.TradeStatus, SuspendedFlag = 'N',
                        LowBuyQtyLimit = s.TradeUnit, LowSellQtyLimit = 1, HighBuyQtyLimit = 1000000, HighSellQtyLimit = 1000000,
                        MaxOrderPrice = Math.Round(s.PrevClose * 1.1, s.Decimal), MinOrderPrice = Math.Round(s.PrevClose * 0.9, s.Decimal),
                        Closeprice = s.PrevClose, OpenPrice = s.PrevClose, PreSettlementPrice = s.PrevClose, F_productId = s.ProductId,
                        MarketTime = market.MarketTime, MarketQuotationChartTimes = market.MarketTime
                    });
            return Answer(ans);
        }

        private byte[] EtfList()
        {
            var ans = new MKTGetETFListANS { StockBasicInfoStaticVer = 1, ETFListGroup = new MKTGetETFListANS.ETFList() };
            foreach (var e in data.Etfs)
                ans.ETFListGroup.Add(new MKTGetETFListANS.ETFList.ETFListItem
                {
                    FundMarketID = e.Market, FundID = e.FundID, StkID = e.StkID, FundName = e.FundName, CreationRedemptionUnit = e.Unit,
                    CreationFlag = 1, RedemptionFlag = 1, TradeDate = Today
                });
            return Answer(ans);
        }

        /// <summary>
        /// Keeps the client's topics; a symbol topic ("Q01:03:###1600000") gets its snapshot and a
        /// market topic ("Q01:01") its trade status, pushed right after the answer.
        /// </summary>
        private byte[] Subscribe(MpsServer.Client client, Session session, SubscribeREQ req)
        {
            var topics = req.SubscribeItemGroup == null ? new List<string>() : req.SubscribeItemGroup.Items.Select(x => (string)x.SubscribeSymbol).ToList();
            lock (session.Topics)
            {
                foreach (var topic in topics)
                {
                    if ((int)req.Flag == 0)
                    {
                        session.Topics.Remove(topic);
                        continue;
                    }
                    session.Topics.Add(topic);
                    var symbol = data.Markets.SelectMany(x => x.Symbols).FirstOrDefault(x => string.Equals(x.Topic, topic, StringComparison.OrdinalIgnoreCase));
                    if (symbol != null)
                        client.AfterAnswer.Add(() => MpsServer.Send(client, MpsServer.Broadcast(symbol.Topic, Answer(Quotation(symbol)))));
                    var market = data.Markets.FirstOrDefault(x => string.Equals(x.Code + ":01", topic, StringComparison.OrdinalIgnoreCase));
                    if (market != null)
                        client.AfterAnswer.Add(() => MpsServer.Send(client, MpsServer.Broadcast(topic, Answer(new MKTSubscribeTradeStatusANS { QuotationSource = market.Code, TradeStatus = market.TradeStatus, TradeDate = Today }))));
                }
            }
            return Answer(new SubscribeANS());
        }

        private static MKTSubscribeQuotationANS Quotation(TradingData.Symbol s)
        {
            lock (s)
                return new MKTSubscribeQuotationANS
                {
                    SequenceNo = s.SequenceNo, TickSequenceNo = s.SequenceNo, ExchID = s.ExchID, StkID = s.ServerCode, OccurTime = Now, KnockTime = Now,
                    KnockPrice = s.Price, KnockQty = s.Ticks.Count == 0 ? 0 : s.Ticks.Last().Qty, ExchTotalKnockQty = s.TotalQty, ExchTotalKnockAmt = s.TotalAmt,
                    BuyPrice1 = Math.Round(s.Price - s.PriceUnit, s.Decimal), BuyQty1 = 10 * s.TradeUnit,
                    SellPrice1 = Math.Round(s.Price + s.PriceUnit, s.Decimal), SellQty1 = 10 * s.TradeUnit,
                    HighPrice = s.High, Lowprice = s.Low, DiffPrice = Math.Round(s.Price - s.PrevClose, s.Decimal),
                    DiffRate = s.PrevClose == 0 ? 0 : (s.Price - s.PrevClose) / s.PrevClose * 100
                };
        }

        /// <summary>Every symbol moves by up to one price unit and trades; subscribers get the new quote.</summary>
        private void MovePrices()
        {
            foreach (var s in data.Markets.SelectMany(x => x.Symbols))
            {
                lock (s)
                {
                    s.Price = Math.Round(Math.Max(s.PriceUnit, s.Price + (random.Next(3) - 1) * s.PriceUnit), s.Decimal);
                    s.High = Math.Max(s.High, s.Price);
                    s.Low = Math.Min(s.Low, s.Price);
                    long qty = s.TradeUnit * (1 + random.Next(10));
                    s.TotalQty += qty;
                    s.TotalAmt += qty * s.Price;
                    s.SequenceNo++;
                    s.Ticks.Add(new TradingData.Tick { SequenceNo = s.SequenceNo, Time = Now, Price = s.Price, Qty = qty, TotalQty = s.TotalQty, TotalAmt = s.TotalAmt });
                }
                Push(s.Topic, Quotation(s));
            }
        }

        /// <summary>Broadcasts to every client subscribed to the topic.</summary>
        private void Push(string topic, IBusinessMessage message)
        {
            byte[] frame = MpsServer.Broadcast(topic, Answer(message));
            foreach (var client in server.Clients)
            {
                var session = client.State as Session;
                bool subscribed;
                if (session == null)
                    continue;
                lock (session.Topics)
                    subscribed = session.Topics.Contains(topic);
                if (subscribed)
                    MpsServer.Send(client, frame);
            }
        }

        private byte[] KnockPrice(MKTGetKnockPriceREQ req)
        {
            var ans = new MKTGetKnockPriceANS { GetKnockPriceANSGroupGroup = new MKTGetKnockPriceANS.GetKnockPriceANSGroup() };
            // Each item names the codes of one market joined by '^' ("1600000^1510300^").
            foreach (var item in req.GetKnockPriceReqGroupGroup.Items)
                foreach (var code in ((string)item.StkID).Split(new[] { '^' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var s = Symbol(item.QuotationSource, code);
                    lock (s)
                        ans.GetKnockPriceANSGroupGroup.Add(new MKTGetKnockPriceANS.GetKnockPriceANSGroup.GetKnockPriceANSGroupItem { ExchID = s.ExchID, StkID = s.ServerCode, KnockPrice = s.Price });
                }
            return Answer(ans);
        }

        private byte[] Ticks(MKTGetTickREQ req)
        {
            var s = Symbol(req.QuotationSource, req.StkID);
            var ans = new MKTGetTickANS { QuotationSource = req.QuotationSource, StkID = s.ServerCode, TradeDate = Today, SymbolTickGroup = new MKTGetTickANS.SymbolTick() };
            int start = req.StartSeqNo == null ? 0 : (int)req.StartSeqNo;
            lock (s)
                foreach (var t in s.Ticks.Where(x => x.SequenceNo >= start))
                    ans.SymbolTickGroup.Add(new MKTGetTickANS.SymbolTick.SymbolTickItem
                    {
                        SequenceNo = t.SequenceNo, ExchID = s.ExchID, StkID = s.StkID, KnockTime = t.Time, KnockPrice = t.Price,
                        DiffPrice = Math.Round(t.Price - s.PrevClose, s.Decimal), CurrentVolume = t.Qty, TotalVolume = t.TotalQty, TotalAmt = t.TotalAmt
                    });
            return Answer(ans);
        }

        /// <summary>Today's bar, from the data file's price and the moves since.</summary>
        private byte[] KData(MKTGetKDataREQ req)
        {
            var s = Symbol(req.QuotationSource, req.StkID);
            var ans = new MKTGetKDataANS
            {
                QuotationSource = req.QuotationSource, StkID = s.ServerCode, ActionFlag = req.ActionFlag, IntParam = req.IntParam,
                BeginDate = req.BeginDate, EndDate = req.EndDate, KDataDetail2Group = new MKTGetKDataANS.KDataDetail2()
            };
            lock (s)
            {
                ans.TickSequenceNo = s.SequenceNo;
                ans.KDataDetail2Group.Add(new MKTGetKDataANS.KDataDetail2.KDataDetail2Item
                {
                    SequenceNo = 1, KnockTime = Now, OpenPrice = s.PrevClose, HighPrice = s.High, Lowprice = s.Low, Closeprice = s.Price,
                    TotalVolume = s.TotalQty, TotalKnockAmt = s.TotalAmt, knockAvgPrice = s.TotalQty == 0 ? s.Price : s.TotalAmt / s.TotalQty, TickSequenceNo = s.SequenceNo
                });
            }
            return Answer(ans);
        }
        #endregion

        #region orders
        /// <summary>
        /// Each order is numbered and answered; then, on the account's topic, its confirm and,
        /// for a market order or a limit price at or through the last price, its whole fill at
        /// the order price. Other limit orders stay open (cash frozen) until cancelled.
        /// </summary>
        private byte[] TradeOrder(MpsServer.Client client, Session session, TRDTradeOrderREQ req)
        {
            var ans = new TRDTradeOrderANS { BatchSerialNo = req.BatchSerialNo, TradeOrderDetailsGroup = new TRDTradeOrderANS.TradeOrderDetails() };
            int failed = 0;
            foreach (var d in req.OrderDetailsGroup.Items)
            {
                var acct = session.User.Accounts.FirstOrDefault(x => x.InternalAcctId == (long)d.InternalAcctId);
                var symbol = data.FindSymbol((char)d.ExchID, (string)d.StkID);
                var order = new Order
                {
                    SerialNo = Interlocked.Increment(ref serialNo), InternalAcctId = d.InternalAcctId, StkID = d.StkID, RegID = d.RegID, ExchID = d.ExchID,
                    BSType = d.BSType, OCFlag = d.OCFlag == null ? 'O' : (char)d.OCFlag, MktOrderFlag = d.MktOrderFlag == null ? '0' : (char)d.MktOrderFlag,
                    Qty = d.OrderQty, Price = d.OrderPrice == null ? 0 : (double)d.OrderPrice, HedgeFlag = acct != null && acct.Attribute == 'F' && string.IsNullOrEmpty(d.F_hedgeFlag) ? "SPEC" : (string)d.F_hedgeFlag, Time = Now, StatusCode = "NS"
                };
                order.ContractNo = "C" + order.SerialNo;
                string err = acct == null ? ErrorMessages.InvalidParameter : symbol == null ? ErrorMessages.InvalidParameter : order.Qty <= 0 ? ErrorMessages.InvalidParameter : null;
                bool fill = false;
                if (err == null)
                {
                    lock (symbol)
                    {
                        if (order.MktOrderFlag != '0' || order.Price == 0)
                            order.Price = symbol.Price;
                        fill = order.BSType == 'B' ? order.Price >= symbol.Price : order.Price <= symbol.Price;
                    }
                    err = Reserve(acct, symbol, order);
                }
                var detail = new TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem
                {
                    SerialNo = order.SerialNo, ExchID = order.ExchID, RegID = order.RegID, InternalAcctId = order.InternalAcctId, OrderQty = order.Qty,
                    StkID = order.StkID, BSType = order.BSType, OCFlag = order.OCFlag, MktOrderFlag = order.MktOrderFlag, OrderPrice = order.Price,
                    OrderTime = order.Time, StatusCode = err == null ? "NS" : "NF", OccurTime = order.Time
                };
                if (err != null)
                {
                    failed++;
                    var message = ErrorMessages.GetErrorMessage(err);
                    detail.ErrCode = message.ErrCode;
                    detail.ErrMsg = message.ErrMsg;
                    if (ans.ErrorMessage == null)
                        ans.ErrorMessage = message;
                    ans.TradeOrderDetailsGroup.Add(detail);
                    continue;
                }
                detail.ErrCode = ErrorMessages.SUCCESS;
                ans.TradeOrderDetailsGroup.Add(detail);
                lock (orders)
                    orders.Add(order);
                client.AfterAnswer.Add(() =>
                {
                    Push(order.InternalAcctId.ToString(), Confirm(acct, order, session.User));
                    if (fill)
                        Push(order.InternalAcctId.ToString(), Knock(acct, symbol, order, session.User));
                });
            }
            ans.FailCount = failed;
            ans.SuccessCount = ans.TradeOrderDetailsGroup.Count - failed;
            return Answer(ans);
        }

        private static double Value(TradingData.Account acct, TradingData.Symbol symbol, double price, long qty)
        {
            return acct.Attribute == 'F' ? price * qty * symbol.ContractTimes * FutureMarginRate : price * qty;
        }

        /// <summary>An average price of lots from their amount (price × lots × multiplier); 0 with no lots.</summary>
        private static double AvgPrice(double amt, long qty, TradingData.Symbol symbol)
        {
            return qty == 0 ? 0 : amt / qty / symbol.ContractTimes;
        }

        /// <summary>
        /// What yd of yesterday's lots and td of today's stand at in the day's terms (the program's, 004
        /// FPositionRecord): yesterday's at the previous settlement price (PrevClose, sent as
        /// PreSettlementPrice), today's at today's open average.
        /// </summary>
        private static double DayCost(TradingData.Symbol symbol, TradingData.Position p, long yd, long td)
        {
            return (yd * symbol.PrevClose + td * AvgPrice(p.TdOpenAmt, p.TdOpen, symbol)) * symbol.ContractTimes;
        }

        /// <summary>
        /// Usable funds as the program counts them (004 FAccountInfo): a futures account's also count
        /// the lots held, at the last price against their DayCost.
        /// </summary>
        private double Usable(TradingData.Account acct)
        {
            return acct.UsableAmt + (acct.Attribute != 'F' ? 0 : acct.Positions.Sum(p =>
            {
                var symbol = data.FindSymbol(p.ExchID, p.StkID);
                return (symbol.Price * p.RealTimeQty * symbol.ContractTimes - DayCost(symbol, p, p.YdUsableQty, p.TdUsableQty)) * (p.BSType == 'S' ? -1 : 1);
            }));
        }

        /// <summary>Freezes the cash a buy or an opening needs; a sell or close needs the position.</summary>
        private static string Reserve(TradingData.Account acct, TradingData.Symbol symbol, Order order)
        {
            lock (acct)
            {
                bool takesCash = acct.Attribute == 'F' ? order.OCFlag == 'O' : order.BSType == 'B';
                if (takesCash)
                {
                    double need = Value(acct, symbol, order.Price, order.Qty);
                    if (need > acct.UsableAmt)
                        return ErrorMessages.InvalidParameter;
                    acct.UsableAmt -= need;
                    acct.FrozenAmt += need;
                    order.Frozen = need;
                    return null;
                }
                char side = acct.Attribute == 'F' ? (order.BSType == 'B' ? 'S' : 'B') : 'B';
                var position = acct.Positions.FirstOrDefault(x => x.ExchID == order.ExchID && x.StkID == order.StkID && x.BSType == side);
                return position == null || position.RealTimeQty < order.Qty ? ErrorMessages.InvalidParameter : null;
            }
        }

        private int NextRtsSequence(long internalAcctId)
        {
            lock (rtsSequence)
            {
                int n;
                rtsSequence.TryGetValue(internalAcctId, out n);
                return rtsSequence[internalAcctId] = n + 1;
            }
        }

        /// <summary>The account's funds as a push carries them (AccountRealTimeInfo); the caller holds the account's lock.</summary>
        private AccountRealTimeInfo RealTime(TradingData.Account acct)
        {
            return new AccountRealTimeInfo
            {
                LastModifyTime = Stamp(), InternalAcctId = acct.InternalAcctId, CurrentAmt = acct.CurrentAmt, UsableAmt = Usable(acct),
                TradeFrozenAmt = acct.FrozenAmt, MarginUsedAmt = acct.MarginUsedAmt, YdMarginUsedAmt = acct.YdMarginUsedAmt
            };
        }

        /// <summary>The order's state, with the account's funds as they stand (cash frozen or freed).</summary>
        private TRDOrderConfirmANS Confirm(TradingData.Account acct, Order o, TradingData.User user)
        {
            AccountRealTimeInfo realtime;
            lock (acct)
                realtime = RealTime(acct);
            var confirm = new TRDOrderConfirmANS
            {
                SequenceNo = NextRtsSequence(o.InternalAcctId), OrigSerialNo = o.SerialNo, SerialNo = o.SerialNo, ContractNo = o.ContractNo, Source = 'C', Channel = 'E',
                ExchID = o.ExchID, InternalAcctId = o.InternalAcctId, RegID = o.RegID, LoginID = user.LoginID, OrderTime = o.Time, OrderPrice = o.Price, StkID = o.StkID,
                StkName = data.FindSymbol(o.ExchID, o.StkID).StkName, OrderQty = o.Qty, TotalWithdrawQty = o.WithdrawQty, TotalKnockQty = o.KnockQty, BSType = o.BSType, MktOrderFlag = o.MktOrderFlag, OCFlag = o.OCFlag,
                AuthCode = user.AuthCode, StatusCode = o.StatusCode, OccurTime = Now, F_hedgeFlag = o.HedgeFlag
            };
            confirm.SetField(realtime);
            return confirm;
        }

        /// <summary>
        /// The whole order fills at its price: cash (futures: margin) and position change, and the
        /// knock carries both.
        /// </summary>
        private TRDKnockExecutionANS Knock(TradingData.Account acct, TradingData.Symbol symbol, Order o, TradingData.User user)
        {
            var holding = new ShareHoldingDetail { GroupShareHoldingDetailsGroup = new ShareHoldingDetail.GroupShareHoldingDetails() };
            AccountRealTimeInfo realtime;
            lock (acct)
            {
                double value = Value(acct, symbol, o.Price, o.Qty);
                acct.FrozenAmt -= o.Frozen;
                bool opens = acct.Attribute == 'F' ? o.OCFlag == 'O' : o.BSType == 'B';
                char side = acct.Attribute == 'F' ? (opens ? o.BSType : (o.BSType == 'B' ? 'S' : 'B')) : 'B';
                var position = acct.Positions.FirstOrDefault(x => x.ExchID == o.ExchID && x.StkID == o.StkID && x.BSType == side);
                if (position == null)
                    acct.Positions.Add(position = new TradingData.Position { ExchID = o.ExchID, StkID = o.StkID, RegID = o.RegID, BSType = side });
                if (opens)
                {
                    acct.UsableAmt += o.Frozen - value;
                    if (acct.Attribute == 'F')
                    {
                        acct.MarginUsedAmt += value;
                        position.Margin += value;
                    }
                    else
                        acct.CurrentAmt -= value;
                    position.Cost = (position.Cost * position.RealTimeQty + o.Price * o.Qty) / (position.RealTimeQty + o.Qty);
                    double tdAvg = AvgPrice(position.TdOpenAmt, position.TdOpen, symbol);
                    position.TdOpen += o.Qty;
                    position.TdOpenAmt += o.Price * o.Qty * symbol.ContractTimes;
                    // Today's lots closed before were booked at today's open average (DayCost), which this open moves.
                    if (acct.Attribute == 'F')
                        acct.UsableAmt -= (AvgPrice(position.TdOpenAmt, position.TdOpen, symbol) - tdAvg) * (position.TdClose - position.Qty + position.YdUsableQty) * symbol.ContractTimes * (side == 'B' ? 1 : -1);
                }
                else
                {
                    // A futures close takes yesterday's lots first: it frees the margin they held and books
                    // their profit or loss, both from what they stand at in the day's terms (DayCost).
                    if (acct.Attribute == 'F')
                    {
                        long yd = Math.Min(o.Qty, position.YdUsableQty);
                        double cost = DayCost(symbol, position, yd, o.Qty - yd);
                        acct.MarginUsedAmt -= value = Math.Min(acct.MarginUsedAmt, cost * FutureMarginRate);
                        position.Margin -= value;
                        value += (o.Price * o.Qty * symbol.ContractTimes - cost) * (side == 'B' ? 1 : -1);
                    }
                    else
                        acct.CurrentAmt += value;
                    acct.UsableAmt += value;
                    position.TdClose += o.Qty;
                    position.TdCloseAmt += o.Price * o.Qty * symbol.ContractTimes;
                    position.Cost = position.RealTimeQty == 0 ? 0 : (position.YdUsableQty * position.YdCost + position.TdUsableQty * AvgPrice(position.TdOpenAmt, position.TdOpen, symbol)) / position.RealTimeQty;
                }
                o.KnockQty = o.Qty;
                o.StatusCode = "EA";
                realtime = RealTime(acct);
                holding.GroupShareHoldingDetailsGroup.Add(new ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem
                {
                    LastModifyTime = realtime.LastModifyTime, ExchID = o.ExchID, InternalAcctId = acct.InternalAcctId, RegID = o.RegID, StkID = o.StkID, StkName = symbol.StkName,
                    BSType = side, PreviousQty = position.Qty, CurrentQty = position.Qty, UsableQty = position.Qty - position.TdClose, TDOpenQty = position.TdOpen,
                    YDUsableQty = position.YdUsableQty, TDUsableQty = position.TdUsableQty, FIFOCost = position.Cost,
                    TDOpenAvgPrice = AvgPrice(position.TdOpenAmt, position.TdOpen, symbol), TDCloseAvgPrice = AvgPrice(position.TdCloseAmt, position.TdClose, symbol),
                    PreviousCostAmt = position.Qty * position.YdCost * symbol.ContractTimes, MarginUsedAmt = position.Margin,
                    TDTotalOpenQty = position.TdOpen, TDTotalOpenAmt = position.TdOpenAmt, TDTotalCloseQty = position.TdClose,
                    TDTotalCloseAmt = position.TdCloseAmt, F_hedgeFlag = o.HedgeFlag
                });
            }
            var knock = new TRDKnockExecutionANS
            {
                SequenceNo = NextRtsSequence(o.InternalAcctId), OrigSerialNo = o.SerialNo, ContractNo = o.ContractNo, Source = 'C', Channel = 'E', ExchID = o.ExchID,
                BSType = o.BSType, MktOrderFlag = o.MktOrderFlag, InternalAcctId = o.InternalAcctId, RegID = o.RegID, KnockCode = "K" + o.SerialNo,
                OrderQty = o.Qty, TotalKnockQty = o.Qty, KnockPrice = o.Price, KnockTime = Now, StkID = o.StkID, StkName = symbol.StkName, OCFlag = o.OCFlag,
                AuthCode = user.AuthCode, StatusCode = "EA", KnockAmt = o.Price * o.Qty, KnockQty = o.Qty, knockAvgPrice = o.Price,
                TotalKnockAmt = o.Price * o.Qty, OrderPrice = o.Price, OccurTime = Now, F_hedgeFlag = o.HedgeFlag
            };
            knock.SetField(realtime);
            knock.SetField(holding);
            return knock;
        }

        /// <summary>An open order is withdrawn: its cash unfrozen and a confirm with status DS pushed; anything else is refused.</summary>
        private byte[] CancelOrder(MpsServer.Client client, Session session, TRDCancelOrderREQ req)
        {
            var cancelled = new List<Order>();
            foreach (var item in req.CancelOrderDetailsGroup.Items)
            {
                Order order;
                lock (orders)
                    order = orders.FirstOrDefault(x => x.SerialNo == (long)item.OrigSerialNo && x.InternalAcctId == (long)item.InternalAcctId && x.StatusCode == "NS");
                var acct = session.User.Accounts.FirstOrDefault(x => x.InternalAcctId == (long)item.InternalAcctId);
                if (order == null || acct == null)
                    return Error(TRDCancelOrderREQ.MSGCODE, ErrorMessages.NoFoundOrderSysID);
                cancelled.Add(order);
            }
            foreach (var order in cancelled)
            {
                var acct = session.User.Accounts.First(x => x.InternalAcctId == order.InternalAcctId);
                lock (acct)
                {
                    acct.UsableAmt += order.Frozen;
                    acct.FrozenAmt -= order.Frozen;
                    order.Frozen = 0;
                }
                order.WithdrawQty = order.Qty;
                order.StatusCode = "DS";
                client.AfterAnswer.Add(() => Push(order.InternalAcctId.ToString(), Confirm(acct, order, session.User)));
            }
            return Answer(new BizAckMsg());
        }
        #endregion
    }
}
