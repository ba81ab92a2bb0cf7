/*
 * Maps a market code to one of four market classes, builds that market from the info's connection
 * service, code and name, and initializes it. A market whose Initialize throws is disposed and
 * returned as null.
 */
using System;
using Cubic.GlobalInfo;

namespace Cubic.Quotation
{
    internal static class MarketFactory
	{
		internal static MarketBase CreateMarket(GrantMarketInfo marketinfo)
		{
			if (marketinfo == null)
			{
				throw new ArgumentNullException("marketinfo");
			}

			MarketBase market = null;
			switch (marketinfo.MarketCode)
			{
                // CNSMarket
                case ("Q01"):
				case ("Q02"):
				case ("Q0H"):
				case ("QNQ"):
                    market = new CNSMarket(marketinfo.ConnectionService, marketinfo.MarketCode, marketinfo.MarketName);
					break;

				// CNFMarket
				case ("QFF"):
				case ("QDF"):
				case ("QSF"):
				case ("QZF"):
                    market = new CNFMarket(marketinfo.ConnectionService, marketinfo.MarketCode, marketinfo.MarketName);
					break;

                // CNOMarket
                case ("QOS"):
                case ("QOF"):
                    market = new CNOMarket(marketinfo.ConnectionService, marketinfo.MarketCode, marketinfo.MarketName);
                    break;

				// ComboMarket
				case ("QCI"):
                    market = new ComboMarket(marketinfo.ConnectionService, marketinfo.MarketCode, marketinfo.MarketName);
					break;

				// Unknown codes leave market null, so the caller gets null rather than an
				// exception.
				default:
					break;
			}

			if (market != null)
			{
				try
				{
					market.Initialize();
				}
				catch
				{
					// The Initialize exception is swallowed. A Dispose failure is swallowed too,
					// and finally still clears market, so the factory returns null.
					try
					{
						market.Dispose();
					}
					catch
					{
						; // swallow the exception
					}
					finally
					{
						market = null;
					}
				}
			}

			return market;
		}
	}
}
