/*
 * Prices European options with QLNet's analytic Black-Scholes-Merton engine, annualises historical
 * volatility from a price series, and computes the profit or loss of a position held to expiry.
 * Calculate sets QLNet's evaluation date to the start date, builds flat rate, dividend and
 * volatility curves from it, and fills an OptionPrice one field at a time. GetExercisePnl works
 * only from intrinsic value and premium.
 */
using System;
using System.Collections.Generic;
using QLNet;

namespace StockCalc
{
    public class OptionPriceCalc
    {
        /// <summary>
        /// Sample standard deviation (divisor k − 1) in one pass, keeping Welford's running mean M
        /// and sum of squared deviations S; fewer than two values give 0.
        /// </summary>
        private static double StdDev(IEnumerable<double> values)
        {
            double M = 0.0;
            double S = 0.0;
            double result = 0;
            int k = 0;

            foreach (double value in values)
            {
                k++;
                double tmpM = M;
                M = (tmpM + (value - tmpM) / k);
                S = S + (value - tmpM) * (value - M);
            }

            if (k > 1)
            {
                result = Math.Sqrt(S / (k - 1));
            }

            return result;
        }

        public static double GetHisVolatility(double[] prices)
        {
            if (prices == null)
            {
                throw new ArgumentNullException("prices");
            }

            if (prices.Length == 0)
            {
                return 0;
            }

            int length = prices.Length;
            // n prices yield n − 1 log returns, so a single price leaves the array empty and the
            // result 0.
            double[] logR = new double[length - 1];

            for (int i = 0; i < length - 1; i++)
            {
                logR[i] = Math.Log(prices[i + 1] / prices[i]);
            }

            double stdDay = StdDev(logR);
            // Annualises with 250 trading days. For prices 100, 110, 99 the returns are about
            // 0.0953 and −0.1054, their sample deviation about 0.1419, and times √250 ≈ 15.81 the
            // result is about 2.24.
            double stdYear = Math.Sqrt(250d);
            return stdDay * stdYear;
        }

        public static OptionPrice Calculate(double hisVolatility, double underlying, double strike, DateTime startDate, DateTime maturity, OptionType optionType, double riskFreeRate, double knockPrice, double dividendYield = 0)
        {
            // A start after maturity yields zero price and Greeks with a null implied volatility.
            if (startDate > maturity)
                return new OptionPrice();

            QLNet.Calendar calendar = new TARGET();

            // Holds the start date, which serves as the reference date of all three flat curves.
            QLNet.Date maturityDate = startDate;
            QLNet.Settings.setEvaluationDate(startDate);
            QLNet.DayCounter dayCounter = new QLNet.Actual365Fixed();
            QLNet.Exercise exercise = new QLNet.EuropeanExercise(maturity);

            QLNet.Handle<Quote> underlyingH = new QLNet.Handle<QLNet.Quote>(new QLNet.SimpleQuote(underlying));
            QLNet.Handle<QLNet.YieldTermStructure> flatTermStructure = new QLNet.Handle<QLNet.YieldTermStructure>(new QLNet.FlatForward(maturityDate, riskFreeRate, dayCounter));
            QLNet.Handle<QLNet.YieldTermStructure> flatDividendTS = new QLNet.Handle<QLNet.YieldTermStructure>(new QLNet.FlatForward(maturityDate, dividendYield, dayCounter));
            QLNet.Handle<QLNet.BlackVolTermStructure> flatVolTS = new QLNet.Handle<QLNet.BlackVolTermStructure>(new QLNet.BlackConstantVol(maturityDate, calendar, hisVolatility, dayCounter));
            // Casts the local OptionType straight to QLNet's Option.Type, so both enums must share
            // numeric values.
            QLNet.StrikedTypePayoff payoff = new QLNet.PlainVanillaPayoff((QLNet.Option.Type)optionType, strike);
            QLNet.BlackScholesMertonProcess bsmProcess = new QLNet.BlackScholesMertonProcess(underlyingH, flatDividendTS, flatTermStructure, flatVolTS);
            VanillaOption european = new VanillaOption(payoff, exercise);

            OptionPrice op = new OptionPrice();

            european.setPricingEngine(new AnalyticEuropeanEngine(bsmProcess));
            // Each figure has its own try block, so one failure leaves only that field at its
            // default (0, or null for implied volatility); NaN results become 0.
            try
            {
                op.Price = european.NPV();
                if (double.IsNaN(op.Price))
                {
                    op.Price = 0;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // Solves for the volatility that reproduces knockPrice, to accuracy 0.0001 within
                // 100 evaluations, searching between 0.0000001 and 4.
                op.ImpliedVolatility = european.impliedVolatility(knockPrice, bsmProcess, 0.0001, 100, 0.0000001, 4);
                if (op.ImpliedVolatility != null) 
                    if (double.IsNaN(op.ImpliedVolatility.Value))
                    {
                        op.ImpliedVolatility = null;
                    }
            }
            catch (Exception)
            {
            }

            try
            {

                op.Delta = european.delta();
                if (double.IsNaN(op.Delta))
                {
                    op.Delta = 0;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                op.Gamma = european.gamma();
                if (double.IsNaN(op.Gamma))
                {
                    op.Gamma = 0;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                op.Vega = european.vega();
                if (double.IsNaN(op.Vega))
                {
                    op.Vega = 0;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                op.Theta = european.theta();
                if (double.IsNaN(op.Theta))
                {
                    op.Theta = 0;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                op.Rho = european.rho();
                if (double.IsNaN(op.Rho))
                {
                    op.Rho = 0;
                }
            }
            catch (Exception)
            {
            }

            return op;
        }

        public static double GetExercisePnl(double maturityPrice, double execPrice, double newprice, BSType bstype, OptionType optionType, long qty, int contractTimes)
        {
            double currentPnl = 0;
            double calcExecPnl = 0;


            if (optionType == OptionType.Call)
            {
                // Intrinsic value per unit, rounded to 10 decimals to drop floating-point noise;
                // an optionType other than Call or Put leaves it 0.
                calcExecPnl = Math.Round((maturityPrice - execPrice), 10);
            }
            else if (optionType == OptionType.Put)
            {
                calcExecPnl = Math.Round((execPrice - maturityPrice), 10);
            }

            // At or out of the money the option lapses: the buyer loses the premium newprice and
            // the seller keeps it.
            if (calcExecPnl <= 0)
            {
                currentPnl = (bstype == BSType.Buy ? -newprice : newprice);
            }
            else
            {
                currentPnl = (bstype == BSType.Buy ? calcExecPnl - newprice : newprice - calcExecPnl);
            }

            // A bought call with strike 10, expiry price 12, premium 0.5, qty 2 and contractTimes
            // 10000 gives (2 − 0.5)·2·10000 = 30000.
            return currentPnl * qty * contractTimes;
        }
    }
}
