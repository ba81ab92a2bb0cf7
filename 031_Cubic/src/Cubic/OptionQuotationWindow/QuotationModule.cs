/*
 * Computes a VIX-style volatility index from option quotes and keeps the computed points in a
 * per-code cache. ComputeVIX groups quotes by expiry date and turns each strike row into an
 * OptionDetailInfo with its seconds to expiry and e^(rT). For each of the two nearest expiries it
 * then finds a forward price, selects out-of-the-money contracts, sums their strike-weighted
 * contributions and turns the sum into a variance. CalculateVIXByVolatility interpolates the two
 * variances to the VIXParameter.CalculateDays horizon and scales the result to an index.
 * VIXParameter.MarketTimes must be filled with its open and close entries before any
 * time-to-expiry or cache lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Wizard;
using Cubic.QuotationComponents;
using System.Windows;
using Cubic.Quotation;
using Cubic.CommonComponents;
using System.Windows.Controls;
using System.Security.Policy;
using System.Linq.Expressions;
using QuadeRia.Common;
using System.Windows.Threading;


namespace Cubic.OptionQuotationWindow
{
    public class OptionBidAskInfo
    {
        public string OptionCode { get; set; }
        public double BidPrice { get; set; }
        public double AskPrice { get; set; }
        public DateTime OccurTime { get; set; }

    }

    public class OptionDetailInfo
    {
        public DateTime Time { get; set; }
        public ExDouble Strike { get; set; }
        public string CallOptionCode { get; set; }
        public ExDouble CallBidPrice { get; set; }
        public ExDouble CallAskPrice { get; set; }
        public string PutOptionCode { get; set; }
        public ExDouble PutBidPrice { get; set; }
        public ExDouble PutAskPrice { get; set; }
        /// <summary>
        /// Seconds from the quote time to the close on the expiry day, as produced by
        /// CalculateSecondsToExpire.
        /// </summary>
        public long SecondsToExpire { get; set; }
        /// <summary>
        /// e^(rT), with r = VIXParameter.NonRiskRate and T in years of 365 days.
        /// </summary>
        public ExDouble EPowRT { get; set; }
    }

    /// <summary>
    /// One selected contract: a put below the forward strike, a call above it, or the averaged
    /// call/put pair at the forward strike, whose OptionCode is "call/put".
    /// </summary>
    public class OptionInfo
    {
        public DateTime Time { get; set; }
        public ExDouble Strike { get; set; }
        public string OptionCode { get; set; }
        public ExDouble BidPrice { get; set; }
        public ExDouble AskPrice { get; set; }
        public long SecondsToExpire { get; set; }
        public ExDouble EPowRT { get; set; }
    }

    /// <summary>
    /// Contribution is DeltaStrike * e^(rT) * QPrice / Strike², one term of the variance sum for
    /// one expiry.
    /// </summary>
    public class VIXContribution
    {
        public double Strike { get; set; }
        public double DeltaStrike { get; set; }
        public double QPrice { get; set; }
        public long SecondsToExpire { get; set; }
        public double Contribution { get; set; }

    }

    /// <summary>
    /// Strike is the row whose call and put mids are closest; Forward is derived from that row.
    /// </summary>
    public class ForwardPrice
    {
        public ExDouble Forward { get; set; }
        public ExDouble Strike { get; set; }
    }

    /// <summary>
    /// Volatility holds a variance (σ²) for one expiry, not its square root; the root is taken only
    /// in CalculateVIXByVolatility.
    /// </summary>
    public class VIXInfo
    {
        public long SecondsToExpire { get; set; }
        public double Volatility { get; set; }
    }
    public class VIXData
    {
        public DateTime OccurTime { get; set; }
        public double VIXValue { get; set; }
    }
    public class TimeUtils
    {
        /// <summary>
        /// Counts whole days in either order and drops any partial day, so a gap of 2 days 23 hours
        /// gives 2.
        /// </summary>
        public static int GetDaysDiff(DateTime dateTime1, DateTime dateTime2)
        {
            return Math.Abs((dateTime1 - dateTime2).Days);
        }

        /// <summary>
        /// Seconds since midnight, ignoring milliseconds; 14:30:15 gives 52215.
        /// </summary>
        public static int GetSecondsToday(DateTime refTime)
        {
            int secondsToday = refTime.Hour * 3600 + refTime.Minute * 60 + refTime.Second;
            return secondsToday;
        }

        /// <summary>
        /// Seconds until the next midnight; at 14:30:15 that is 86400 - 52215 = 34185, and at
        /// exactly midnight it is a full 86400.
        /// </summary>
        public static int GetSecondsLeft(DateTime reftime)
        {
            int secondsPerDay = 3600 * 24;
            return secondsPerDay - GetSecondsToday(reftime);
        }

        public static int GetWholeDaySeconds(int days)
        {
            int secondsPerDay = 3600 * 24;
            return days * secondsPerDay;
        }
    }



    public class VIXComputation
    {
        //1. Find the corresponding contracts on a monthly basis, for instance 3 months.
        public static double ComputeVIX(List<OptionQuotationData> options, DateTime occurTime)
        {
            // Keys are exact expiry dates, and only the first three dates in ascending order are
            // kept.
            var yearMonthOptionDict = PrepareMonthlyOptions(options, occurTime);
            // Relies on the dictionary yielding keys in insertion order, which is ascending expiry
            // because of the OrderBy in PrepareMonthlyOptions. The next term is the second expiry;
            // with a single expiry, both are the same list.
            List<OptionQuotationData> month1Options = yearMonthOptionDict.Values.First();
            List<OptionQuotationData> month2Options = yearMonthOptionDict.Values.Take(2).Last();
            var VIXOfMonth = ComputeVIXImpl(month1Options, occurTime);
            var VIXOfNextMonth = ComputeVIXImpl(month2Options, occurTime);
            return CalculateVIXByVolatility(VIXOfMonth, VIXOfNextMonth);
        }

       
        /// <summary>
        /// Overload for callers that have already built the strike rows. It returns 0 when either
        /// list is empty, or when either expiry yields no contributions (two or fewer selected
        /// contracts).
        /// </summary>
        public static double ComputeVIX(List<OptionDetailInfo> month1Options, List<OptionDetailInfo> month2Option, DateTime occurTime)
        {
            if(month1Options.Count == 0 || month2Option.Count == 0)
            {
                return 0;
            }

            var VIXOfMonth = ComputeVIXImpl(month1Options, occurTime);
            var VIXOfNextMonth = ComputeVIXImpl(month2Option, occurTime);
            if(VIXOfMonth == null || VIXOfNextMonth == null)
            {
                return 0;
            }
            return CalculateVIXByVolatility(VIXOfMonth, VIXOfNextMonth);
        }

        /// <summary>
        /// Interpolates total variance in seconds: σ² = [T1σ1²(N2−N30) + T2σ2²(N30−N1)]/(N2−N1) ·
        /// N365/N30, and index = 100·√σ². Example: N1 = 20 days, N2 = 50 days and both variances
        /// 0.04 give weights 2/3 and 1/3, so σ² = 0.04 and the index is 20. It returns 0 unless the
        /// horizon lies between the two expiries, which includes the case where the near term is
        /// already past it.
        /// </summary>
        private static double CalculateVIXByVolatility(VIXInfo VIXOfMonth, VIXInfo VIXOfNextMonth)
        {
            double ret = 0;
            double secondsPerDay = 24 * 3600;
            double secondsPerYear = 365 * secondsPerDay;
            // CalculateDays defaults to 30, so this is the 30-day horizon in seconds.
            double seconds30Days = VIXParameter.CalculateDays * secondsPerDay;
            if (seconds30Days >= VIXOfMonth.SecondsToExpire && seconds30Days <= VIXOfNextMonth.SecondsToExpire)
            {
                double coefficient = secondsPerYear / seconds30Days;
                double secondsDelta = VIXOfNextMonth.SecondsToExpire - VIXOfMonth.SecondsToExpire;
                double thisMonthPart = VIXOfMonth.SecondsToExpire / secondsPerYear * VIXOfMonth.Volatility * (VIXOfNextMonth.SecondsToExpire - seconds30Days) / secondsDelta;
                double nextMonthPart = VIXOfNextMonth.SecondsToExpire / secondsPerYear * VIXOfNextMonth.Volatility * (seconds30Days - VIXOfMonth.SecondsToExpire) / secondsDelta;
                ret = 100 * Math.Sqrt((thisMonthPart + nextMonthPart) * coefficient);
            }
            return ret;
        }

        private static VIXInfo ComputeVIXImpl(List<OptionQuotationData> options, DateTime occurTime)
        {
            //GetOptionDetailInfo
            List<OptionDetailInfo> optionDetails = GetOptionDetailInfo(options, occurTime);

            return ComputeVIXImpl(optionDetails, occurTime);
        }

        /// <summary>
        /// The steps depend on one another in this order: forward, selection around the forward
        /// strike, contributions, then variance. It returns null when there are no contributions.
        /// </summary>
        private static VIXInfo ComputeVIXImpl(List<OptionDetailInfo> optionDetails, DateTime occurTime)
        {
            //computerForward
            ForwardPrice forwardPrice = ComputeForward(optionDetails);

            //ContractsSelection
            List<OptionInfo> selectedOption = ContractsSelection(optionDetails, forwardPrice);

            //CalculateVIXContribution
            List<VIXContribution> conributions = CalculateVIXContribution(selectedOption);

            //CalculateVolatility
            if (conributions.Count > 0)
            {
                double volatility = CalculateVolatility(conributions, forwardPrice);
                // Every row of one expiry has the same SecondsToExpire, so the first contribution
                // (the lowest strike) stands for the whole expiry.
                return new VIXInfo { SecondsToExpire = conributions[0].SecondsToExpire, Volatility = volatility };
            }
            return null;
        }

        /// <summary>
        /// Sorts by EndDate and groups quotes under the key year*10000 + month*100 + day, which is
        /// a whole expiry date. Once three dates exist, quotes for later dates are dropped. Casting
        /// a null EndDate throws.
        /// </summary>
        public static Dictionary<int, List<OptionQuotationData>> PrepareMonthlyOptions(List<OptionQuotationData> options, DateTime occurTime)
        {

            Dictionary<int, List<OptionQuotationData>> yearMonthOptionsDict = new Dictionary<int, List<OptionQuotationData>>();
            foreach (var p in options.OrderBy(p => p.EndDate))
            {
                var endDate = (DateTime)p.EndDate;
                int yearMonth = endDate.Year * 10000 + endDate.Month * 100 + endDate.Day;
                if (yearMonthOptionsDict.ContainsKey(yearMonth))
                {
                    yearMonthOptionsDict[yearMonth].Add(p);
                }
                else if (yearMonthOptionsDict.Count < 3)
                {
                    var list = new List<OptionQuotationData>();
                    list.Add(p);
                    yearMonthOptionsDict.Add(yearMonth, list);
                }
            }

            return yearMonthOptionsDict;
        }

        /// <summary>
        /// Keeps the input order. ContractsSelection treats neighbouring list positions as
        /// neighbouring strikes, scanning puts from the end and calls from the start, so rows are
        /// expected in ascending strike order.
        /// </summary>
        private static List<OptionDetailInfo> GetOptionDetailInfo(List<OptionQuotationData> optionsByMonth, DateTime occurTime)
        {
            List<OptionDetailInfo> rst = new List<OptionDetailInfo>();
            foreach (var p in optionsByMonth)
            {
                rst.Add(GetOptionDetailInfo((DateTime)p.EndDate, p.ExecPrice, p.CallSymbol, p.PutSymbol, occurTime));
            }
            return rst;
        }

        /// <summary>
        /// One strike row of an expiry: the call and put quotes, the time to expiry and e^(rT).
        /// </summary>
        public static OptionDetailInfo GetOptionDetailInfo(DateTime endDate, double execPrice, CNOSymbol callSymbol, CNOSymbol putSymbol, DateTime occurTime)
        {
            var optionDetail = new OptionDetailInfo();
            optionDetail.Time = endDate;
            optionDetail.Strike = execPrice;
            optionDetail.CallBidPrice = callSymbol.BuyPrice1;
            optionDetail.CallAskPrice = callSymbol.SellPrice1;
            optionDetail.CallOptionCode = callSymbol.ServerCode;
            optionDetail.PutBidPrice = putSymbol.BuyPrice1;
            optionDetail.PutAskPrice = putSymbol.SellPrice1;
            optionDetail.PutOptionCode = putSymbol.ServerCode;

            var diffDays = TimeUtils.GetDaysDiff(occurTime, endDate);
            // Reads the close entry of VIXParameter.MarketTimes, which must be assigned before
            // this runs.
            optionDetail.SecondsToExpire = CalculateSecondsToExpire(occurTime, diffDays, VIXParameter.MarketTimes[(int)status.close]);

            var x = optionDetail.SecondsToExpire / (365.0 * 24 * 3600);
            optionDetail.EPowRT = (ExDouble)Math.Exp(VIXParameter.NonRiskRate * x);
            return optionDetail;
        }

        //2. Find Forward Price
        public static ForwardPrice ComputeForward(List<OptionDetailInfo> optionsByMonth)
        {
            var callPrices = new double[optionsByMonth.Count];
            var putPrices = new double[optionsByMonth.Count];
            var strikePrices = new double[optionsByMonth.Count];
            for (int i = 0; i < optionsByMonth.Count; i++)
            {
                callPrices[i] = (double)((optionsByMonth[i].CallBidPrice + optionsByMonth[i].CallAskPrice) / 2);
                putPrices[i] = (double)((optionsByMonth[i].PutBidPrice + optionsByMonth[i].PutAskPrice) / 2);
                strikePrices[i] = (double)optionsByMonth[i].Strike;
            }
            ForwardPrice fp = new ForwardPrice();
            fp.Strike = (ExDouble)strikePrices[0];
            double dMinStrike = Math.Abs(callPrices[0] - putPrices[0]);
            double dCallPut = callPrices[0] - putPrices[0];
            for (int i = 1; i < callPrices.Length; i++)
            {
                var dvalue = Math.Abs(callPrices[i] - putPrices[i]);
                if (dvalue < dMinStrike)
                {
                    dMinStrike = dvalue;
                    dCallPut = callPrices[i] - putPrices[i];
                    fp.Strike = (ExDouble)strikePrices[i];
                }
            }
            // F = K + e^(rT)*(C - P). Every row of an expiry is given the same EPowRT, so row 0
            // stands for all of them.
            fp.Forward = fp.Strike + optionsByMonth[0].EPowRT * (ExDouble)dCallPut;
            return fp;
        }

        //3. Check selected contracts
        public static List<OptionInfo> ContractsSelection(List<OptionDetailInfo> optionsByMonth, ForwardPrice forwardPrice)
        {
            List<OptionInfo> rst = new List<OptionInfo>();
            ExDouble zero = 0;
            //put options below forward price
            for (int i = optionsByMonth.Count - 1; i >= 0; i--)
            {
                int preIndex = i, afterIndex = i - 1;
                // For the lowest row, the "next" index is clamped to the row itself, so the stop
                // test there looks at a single zero bid.
                if (afterIndex < 0)
                {
                    afterIndex = 0;
                }
                // The scan runs down from the forward strike and stops at the first pair of adjacent
                // rows below it that both have a zero put bid. Any lower strike is never included,
                // even one with a quote.
                if (optionsByMonth[i].Strike < forwardPrice.Strike && optionsByMonth[preIndex].PutBidPrice == zero && optionsByMonth[afterIndex].PutBidPrice == zero) //0/0  two continious strikes, the former and the latter strike, where bid price is zero
                {
                    break;
                }
                if (optionsByMonth[i].Strike < forwardPrice.Strike && optionsByMonth[i].PutBidPrice != zero)
                {
                    OptionInfo oi = new OptionInfo();
                    oi.Time = optionsByMonth[i].Time;
                    oi.Strike = optionsByMonth[i].Strike;
                    oi.OptionCode = optionsByMonth[i].PutOptionCode;
                    oi.BidPrice = optionsByMonth[i].PutBidPrice;
                    oi.AskPrice = optionsByMonth[i].PutAskPrice;
                    oi.SecondsToExpire = optionsByMonth[i].SecondsToExpire;
                    oi.EPowRT = optionsByMonth[i].EPowRT;
                    rst.Add(oi);
                }
            }

            //call and put at the forward strike
            for (int i = 0; i < optionsByMonth.Count; i++)
            {
                // The forward-strike row is taken only when both its call and put bids are
                // nonzero. Averaging the bids and the asks makes its mid equal to the mean of the
                // call mid and the put mid.
                if (optionsByMonth[i].Strike == forwardPrice.Strike && optionsByMonth[i].CallBidPrice != zero && optionsByMonth[i].PutBidPrice != zero)
                {
                    OptionInfo oi = new OptionInfo();
                    oi.Time = optionsByMonth[i].Time;
                    oi.Strike = optionsByMonth[i].Strike;
                    oi.OptionCode = optionsByMonth[i].CallOptionCode + "/" + optionsByMonth[i].PutOptionCode;
                    oi.BidPrice = (optionsByMonth[i].CallBidPrice + optionsByMonth[i].PutBidPrice) / 2;
                    oi.AskPrice = (optionsByMonth[i].CallAskPrice + optionsByMonth[i].PutAskPrice) / 2;
                    oi.SecondsToExpire = optionsByMonth[i].SecondsToExpire;
                    oi.EPowRT = optionsByMonth[i].EPowRT;
                    rst.Add(oi);
                }
            }

            //call options above forward price
            for (int i = 0; i < optionsByMonth.Count; i++)
            {
                // At the top row, the "next" index is clamped to the row itself, mirroring the put
                // scan.
                int preIndex = i, afterIndex = i + 1;
                if (afterIndex >= optionsByMonth.Count)
                {
                    afterIndex = optionsByMonth.Count - 1;
                }
                // The stop test applies only above the forward strike, scanning upward from it.
                if (optionsByMonth[i].Strike > forwardPrice.Strike && optionsByMonth[preIndex].CallBidPrice == zero && optionsByMonth[afterIndex].CallBidPrice == zero) //0/0  two continious strikes, the former and the latter strike, where bid price is zero
                {
                    break;
                }
                if (optionsByMonth[i].Strike > forwardPrice.Strike && optionsByMonth[i].CallBidPrice != zero)
                {
                    OptionInfo oi = new OptionInfo();
                    oi.Time = optionsByMonth[i].Time;
                    oi.Strike = optionsByMonth[i].Strike;
                    oi.OptionCode = optionsByMonth[i].CallOptionCode;
                    oi.BidPrice = optionsByMonth[i].CallBidPrice;
                    oi.AskPrice = optionsByMonth[i].CallAskPrice;
                    oi.SecondsToExpire = optionsByMonth[i].SecondsToExpire;
                    oi.EPowRT = optionsByMonth[i].EPowRT;
                    rst.Add(oi);
                }
            }
            return rst;
        }

        //4. compute contributions
        public static double CalculateVolatility(List<VIXContribution> contributions, ForwardPrice forwardPrice)
        {
            if (contributions.Count == 0)
            {
                return 0;
            }
            double sum_v = contributions.Sum(p => p.Contribution);
            double timeElapse = contributions[0].SecondsToExpire / (365.0 * 24 * 3600);
            double part1 = 2 * sum_v / timeElapse;
            ExDouble part2 = forwardPrice.Forward/forwardPrice.Strike - (ExDouble)1;
            part2 = part2 * part2 / (ExDouble)timeElapse;
            ExDouble dRet = (ExDouble)part1 - part2;
            return (double)dRet;
        }

        /// <summary>
        /// Sorts by strike. ΔK is half the gap between the two neighbours for an inner strike and
        /// the one-sided gap at each end: strikes 2.5, 2.6 and 2.8 give 0.1, 0.15 and 0.2. Three or
        /// more contracts are needed; otherwise the list is empty and ComputeVIXImpl returns null.
        /// </summary>
        public static List<VIXContribution> CalculateVIXContribution(List<OptionInfo> selectedOptions)
        {
            List<VIXContribution> contributions = new List<VIXContribution>();
            List<OptionInfo> options = selectedOptions.OrderBy(p => p.Strike).ToList();
            if (options.Count <= 2)
            {
                return contributions;
            }
            for (int i = 0; i < options.Count; i++)
            {
                VIXContribution vc = new VIXContribution();
                var option = options[i];
                vc.Strike = (double)option.Strike;
                // Q is the bid/ask mid of the selected contract, and for the forward-strike pair
                // that is the call/put average.
                vc.QPrice = (double)((option.BidPrice + option.AskPrice) / 2);
                vc.SecondsToExpire = option.SecondsToExpire;
                if (i == 0)
                {
                    vc.DeltaStrike = (double)(options[1].Strike - options[0].Strike);
                }
                else if (i == options.Count - 1)
                {
                    vc.DeltaStrike = (double)(options[options.Count - 1].Strike - options[options.Count - 2].Strike);
                }
                else
                {
                    vc.DeltaStrike = (double)((options[i + 1].Strike - options[i - 1].Strike) / 2);
                }
                vc.Contribution = (double)((ExDouble)vc.DeltaStrike * option.EPowRT * (ExDouble)vc.QPrice / (ExDouble)(vc.Strike * vc.Strike));
                contributions.Add(vc);

            }
            return contributions;
        }

        /// <summary>
        /// Adds the seconds left today, the whole days and the close time of day. Example: at
        /// 14:30:15 with 10 days and a 15:00:00 close, the result is 34185 + 864000 + 54000 =
        /// 952185.
        /// </summary>
        public static int CalculateSecondsToExpire(DateTime occurTime, int daysToExpire, DateTime timeToClose)
        {
            int secondsLeftToday = TimeUtils.GetSecondsLeft(occurTime);
            int daysToExpireInSeconds = TimeUtils.GetWholeDaySeconds(daysToExpire);
            int markCloseTimeSeconds = TimeUtils.GetSecondsToday(timeToClose);
            return secondsLeftToday + daysToExpireInSeconds + markCloseTimeSeconds;
        }

        /// <summary>
        /// Builds rows like GetOptionDetailInfo but sets Time to occurTime and leaves EPowRT unset.
        /// EndDate.Value throws when EndDate is null.
        /// </summary>
        private static List<OptionDetailInfo> GetOptionInfo(List<OptionQuotationData> optionGroup, DateTime occurTime)
        {
            List<OptionDetailInfo> optionList = new List<OptionDetailInfo>();
            foreach (var option in optionGroup)
            {
                var optionInfo = new OptionDetailInfo();
                optionInfo.Time = occurTime;
                optionInfo.Strike = option.ExecPrice;
                optionInfo.CallOptionCode = option.CallSymbol.ServerCode;
                optionInfo.CallAskPrice = option.CallSymbol.SellPrice1;
                optionInfo.CallBidPrice = option.CallSymbol.BuyPrice1;
                optionInfo.PutOptionCode = option.PutSymbol.ServerCode;
                optionInfo.PutBidPrice = option.PutSymbol.BuyPrice1;
                optionInfo.PutAskPrice = option.PutSymbol.SellPrice1;
                var diffDays = TimeUtils.GetDaysDiff(option.EndDate.Value, occurTime);
                optionInfo.SecondsToExpire = CalculateSecondsToExpire(occurTime, diffDays, VIXParameter.MarketTimes[(int)status.close]);
                optionList.Add(optionInfo);
            }
            return optionList;
        }
    }
    public class VIXDataManager
    {
        /// <summary>
        /// A static map from target code to its computed points, shared by every caller in the
        /// process.
        /// </summary>
        static Dictionary<string, List<VIXData>> VIXDataCache;
        static VIXDataManager()
        {
            VIXDataCache = new Dictionary<string, List<VIXData>>();
        }

        /// <summary>
        /// Returns the latest OccurTime in the cached list by scanning all entries, without
        /// assuming any order. It falls back to the market-open entry when the code is absent or
        /// its list is null or empty.
        /// </summary>
        public static DateTime GetLastCachedTime(string targetCode)
        {
            DateTime dtMarketOpen = VIXParameter.MarketTimes[(int)status.open];
            if (VIXDataCache.ContainsKey(targetCode) == false)
            {
                return dtMarketOpen;
            }
            List<VIXData> lstVIXData = VIXDataCache[targetCode];
            if (lstVIXData == null || lstVIXData.Count == 0)
            {
                return dtMarketOpen;
            }
            DateTime lastTime = new DateTime();
            foreach (var p in lstVIXData)
            {
                if (p.OccurTime > lastTime)
                {
                    lastTime = p.OccurTime;
                }
            }
            return lastTime;
        }

        /// <summary>
        /// The first call stores the caller's list object itself, and later calls append into that
        /// same list, so the caller's list and the cache entry are one object.
        /// </summary>
        public static void Append(string targetCode, List<VIXData> vixItems)
        {
            if (VIXDataCache.ContainsKey(targetCode) == false)
            {
                VIXDataCache.Add(targetCode, vixItems);
            }
            else
            {
                VIXDataCache[targetCode].AddRange(vixItems);
            }
        }

        /// <summary>
        /// Returns the cached list itself, so changes by the caller show up in the cache; an
        /// unknown code gets a new empty list that is not stored.
        /// </summary>
        public static List<VIXData> Get(string targetCode)
        {
            List<VIXData> VIXDatas = new List<VIXData>();
            if (VIXDataCache.ContainsKey(targetCode))
            {
                VIXDatas = VIXDataCache[targetCode];
            }
            return VIXDatas;
        }
    }

    /// <summary>
    /// Mutable static settings read by VIXComputation and VIXDataManager.
    /// </summary>
    public class VIXParameter
    {
        /// <summary>
        /// Annual rate r in e^(rT).
        /// </summary>
        public static double NonRiskRate = 0.05;
        public static int DaysPerMonth = 30;        //30 days per month
        public static int DaysTwoMonths = 60;
        public static int VIXQueryInterval = 60000;     //ms
        public static int VIXSnapInterval = 5000;       //ms
        public static int CalculateDays = 30;        //30 days per month

        /// <summary>
        /// Indexed by the open and close values of status; it stays null until assigned.
        /// </summary>
        public static List<DateTime> MarketTimes;
    }
}
