// Stands in for the broker's servers: the users, accounts and symbols they keep, read from the data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TradingServer
{
    public sealed class TradingData
    {
        public string ServiceCenterName;
        public readonly List<User> Users = new List<User>();
        public readonly List<Market> Markets = new List<Market>();
        public readonly List<Etf> Etfs = new List<Etf>();
        public readonly List<GlobalConst> GlobalConsts = new List<GlobalConst>();

        public sealed class User
        {
            public string LoginID, Password, AuthCode;
            public readonly List<Account> Accounts = new List<Account>();
            public readonly List<string> MenuKeys = new List<string>();
            /// <summary>The menu caption of each key (the key itself where the data file names none).</summary>
            public readonly Dictionary<string, string> MenuNames = new Dictionary<string, string>();
        }

        public sealed class Account
        {
            public long InternalAcctId;
            public string AcctID, AcctName, CurrencyID, ThirdSystemId;
            public char Attribute;
            public double CurrentAmt, UsableAmt, FrozenAmt;
            /// <summary>Futures margin: held now, and held at the start of the day.</summary>
            public double MarginUsedAmt, YdMarginUsedAmt;
            public readonly Dictionary<char, string> RegIDs = new Dictionary<char, string>();
            public readonly List<Position> Positions = new List<Position>();
        }

        public sealed class Position
        {
            public char ExchID, BSType;
            public string StkID, RegID;
            /// <summary>Held at the start of the day; today's opens and closes are counted apart.</summary>
            public long Qty, TdOpen, TdClose;
            /// <summary>Cost: the average of the lots held now; YdCost: that of the start of the day.</summary>
            public double Cost, YdCost, TdOpenAmt, TdCloseAmt;
            /// <summary>The futures margin its lots hold, as booked when they open and close.</summary>
            public double Margin;

            public long RealTimeQty { get { return Qty + TdOpen - TdClose; } }

            /// <summary>Closes take yesterday's lots first; the rest come off today's.</summary>
            public long YdUsableQty { get { return Qty - Math.Min(Qty, TdClose); } }

            public long TdUsableQty { get { return RealTimeQty - YdUsableQty; } }
        }

        public sealed class Market
        {
            public string Code, ExchName, MarketTime;
            public int Service;
            public char TradeStatus;
            public readonly List<Symbol> Symbols = new List<Symbol>();
        }

        public sealed class Symbol
        {
            public Market Market;
            public char ExchID;
            public string StkID, StkName, StkType, TradeType, ProductId;
            public double Price, PrevClose, PriceUnit, High, Low;
            public int Decimal, TradeUnit, ContractTimes, SequenceNo;
            public long TotalQty;
            public double TotalAmt;
            public readonly List<Tick> Ticks = new List<Tick>();

            /// <summary>The program's code of the symbol: the exchange followed by the code (orders and positions carry them apart).</summary>
            public string ServerCode { get { return ExchID + StkID; } }

            public string Topic { get { return Market.Code + ":03:" + ServerCode.PadLeft(10, '#'); } }
        }

        public sealed class Tick
        {
            public int SequenceNo;
            public long Time, Qty, TotalQty;
            public double Price, TotalAmt;
        }

        public sealed class Etf
        {
            public string FundID, StkID, FundName;
            public char Market;
            public int Unit;
        }

        /// <summary>A lookup constant of the server: its group (the name the program asks for), code, shown name and order.</summary>
        public sealed class GlobalConst
        {
            public string Group, Id, Name;
            public int Sort;
        }

        private static double D(XElement e, string name)
        {
            var a = e.Attribute(name);
            return a == null ? 0 : double.Parse(a.Value, CultureInfo.InvariantCulture);
        }

        private static string S(XElement e, string name)
        {
            var a = e.Attribute(name);
            return a == null ? null : a.Value;
        }

        public static TradingData Load(string path)
        {
            var root = XDocument.Load(path).Root;
            var data = new TradingData { ServiceCenterName = S(root, "ServiceCenterName") };
            foreach (var u in root.Elements("User"))
            {
                var user = new User { LoginID = S(u, "LoginID"), Password = S(u, "Password"), AuthCode = S(u, "AuthCode") };
                user.MenuKeys.AddRange(u.Elements("Menu").Select(x => S(x, "Key")));
                foreach (var m in u.Elements("Menu"))
                    user.MenuNames[S(m, "Key")] = S(m, "Name") ?? S(m, "Key");
                foreach (var a in u.Elements("Account"))
                {
                    var acct = new Account
                    {
                        InternalAcctId = (long)D(a, "InternalAcctId"), AcctID = S(a, "AcctID"), AcctName = S(a, "AcctName"),
                        CurrencyID = S(a, "CurrencyID"), ThirdSystemId = S(a, "ThirdSystemId"), Attribute = S(a, "Attribute")[0],
                        CurrentAmt = D(a, "CurrentAmt"), UsableAmt = D(a, "UsableAmt")
                    };
                    foreach (var r in a.Elements("Registration"))
                        acct.RegIDs[S(r, "ExchID")[0]] = S(r, "RegID");
                    foreach (var p in a.Elements("Position"))
                        acct.Positions.Add(new Position { ExchID = S(p, "ExchID")[0], StkID = S(p, "StkID"), RegID = S(p, "RegID"), BSType = (S(p, "BSType") ?? "B")[0], Qty = (long)D(p, "Qty"), Cost = D(p, "Cost"), YdCost = D(p, "Cost") });
                    user.Accounts.Add(acct);
                }
                data.Users.Add(user);
            }
            foreach (var m in root.Elements("Market"))
            {
                var market = new Market { Code = S(m, "Code"), ExchName = S(m, "ExchName"), MarketTime = S(m, "MarketTime"), Service = (int)D(m, "Service"), TradeStatus = (char)(int)D(m, "TradeStatus") };
                foreach (var s in m.Elements("Symbol"))
                {
                    double price = D(s, "Price");
                    market.Symbols.Add(new Symbol
                    {
                        Market = market, ExchID = S(s, "ExchID")[0], StkID = S(s, "StkID"), StkName = S(s, "StkName"), StkType = S(s, "StkType"),
                        TradeType = S(s, "TradeType"), ProductId = S(s, "ProductId"), Price = price, PrevClose = price, High = price, Low = price,
                        PriceUnit = D(s, "PriceUnit"), Decimal = (int)D(s, "Decimal"), TradeUnit = (int)D(s, "TradeUnit"),
                        ContractTimes = Math.Max(1, (int)D(s, "ContractTimes"))
                    });
                }
                data.Markets.Add(market);
            }
            foreach (var e in root.Elements("ETF"))
                data.Etfs.Add(new Etf { FundID = S(e, "FundID"), StkID = S(e, "StkID"), FundName = S(e, "FundName"), Market = S(e, "Market")[0], Unit = (int)D(e, "Unit") });
            foreach (var g in root.Elements("GlobalConst"))
                data.GlobalConsts.Add(new GlobalConst { Group = S(g, "Group"), Id = S(g, "Id"), Name = S(g, "Name"), Sort = (int)D(g, "Sort") });
            return data;
        }

        public Symbol FindSymbol(char exchID, string stkID)
        {
            return Markets.SelectMany(x => x.Symbols).FirstOrDefault(x => x.ExchID == exchID && x.StkID == stkID);
        }
    }
}
