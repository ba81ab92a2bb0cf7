/*
 * Checks two steps of VIXComputation on hand-built rows. In each row bid equals ask and EPowRT is
 * 1. The first test finds the forward strike and forward price. The second checks which strikes
 * the contract selection keeps around a given forward.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.OptionQuotationWindow;
using QuadeRia.Common;
using Xunit;

namespace Cubic.Tests.OptionQuotation
{
    public class VIXComputationTests
    {
        /// <summary>
        /// Bid and ask are equal on both sides, so each side's mid price is exactly the value
        /// passed in.
        /// </summary>
        private static OptionDetailInfo Row(double strike, double call, double put)
        {
            return new OptionDetailInfo
            {
                Strike = (ExDouble)strike,
                CallBidPrice = (ExDouble)call, CallAskPrice = (ExDouble)call,
                PutBidPrice = (ExDouble)put, PutAskPrice = (ExDouble)put,
                EPowRT = (ExDouble)1.0
            };
        }

        [Fact]
        public void TheForwardIsTakenAtTheStrikeWhereCallAndPutMidPricesAreClosest()
        {
            // Call minus put mid prices are 0.25, -0.05 and -0.20 at these strikes. The smallest
            // in size is at 2.6.
            var fp = VIXComputation.ComputeForward(new List<OptionDetailInfo>
            {
                Row(2.5, 0.30, 0.05),
                Row(2.6, 0.15, 0.20),
                Row(2.7, 0.10, 0.30),
            });

            // There the put is dearer: the forward lies below the strike.
            Assert.Equal(2.6, (double)fp.Strike, 6);
            // 2.55 = 2.6 + 1.0 × (0.15 - 0.20): the strike plus the call-put difference there,
            // with EPowRT at 1.
            Assert.Equal(2.55, (double)fp.Forward, 6);
        }

        [Fact]
        public void TheSelectionScansOutwardFromTheForwardStrikePastUnquotedFarStrikes()
        {
            var selected = VIXComputation.ContractsSelection(new List<OptionDetailInfo>
            {
                Row(2.0, 0, 0),
                Row(2.1, 0, 0),
                Row(2.2, 0.40, 0.01),
                Row(2.3, 0.30, 0.03),
                Row(2.4, 0.10, 0.10),
                Row(2.5, 0.03, 0.30),
            }, new ForwardPrice { Strike = (ExDouble)2.4, Forward = (ExDouble)2.4 });

            // Strikes 2.0 and 2.1 have zero quotes on both sides and are expected to be absent.
            // Every quoted strike on either side of 2.4 is kept.
            Assert.Equal(new[] { 2.2, 2.3, 2.4, 2.5 }, selected.Select(x => (double)x.Strike).OrderBy(x => x));
        }
    }
}
