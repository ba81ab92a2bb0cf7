/*
 * Checks how Refreash turns a condition-order item's checked conditions into the expression string
 * ExecStr and into the display list.
 */
using Cubic.FuturePrerequisiteOrderWindow;
using Cubic.Quotation;
using Cubic.Tests.Quotation;
using Xunit;

namespace Cubic.Tests.FuturePrerequisiteOrder
{
    public class ConditionOrderItemTests
    {
        [Fact]
        public void CheckedConditionsJoinIntoOneExpressionWithoutTheLastLink()
        {
            var item = new ConditionOrderItem { SourceSymbol = new CNFSymbol(QuotationTests.Market(), "IF01", "IF01") };
            item.KnockPrice = new CKnockPrice { IsChecked = true, Content = 3500 };
            // The change rate is entered in percent and compared as a fraction.
            item.DiffRate = new CDiffRate { IsChecked = true, Content = 2.5, Relation = ModeFactory._Or };
            // Diff is not checked, so it stays out of the expression. Each checked term is guarded
            // by TotalKnockQty > 0.
            item.Diff = new CDiff { Content = 9 };
            item.Refreash();
            // The two terms are joined by KnockPrice's link, &&. The Or set on DiffRate is dropped
            // because DiffRate is the last checked term, and its 2.5 appears as 0.025.
            Assert.Equal("(sourceSymbol.TotalKnockQty > 0 && sourceSymbol.KnockPrice.GreatThen(0) && sourceSymbol.KnockPrice>=3500) && "
                + "(sourceSymbol.TotalKnockQty > 0 && sourceSymbol.DiffRate>=0.025) ", item.ExecStr);
            Assert.Equal(3, item.DisplayCondition.Count);
        }

        [Fact]
        public void ATimeConditionCanBeRefreshedAgain()
        {
            var item = new ConditionOrderItem { SourceSymbol = new CNFSymbol(QuotationTests.Market(), "IF01", "IF01") };
            item.Time = new CTime { IsChecked = true, Content = System.DateTime.Today.AddHours(14).AddMinutes(30) };
            item.Refreash();
            var first = item.ExecStr;
            item.Refreash();
            // Refreshing again rebuilds from the conditions instead of appending, so the
            // expression and the two display entries stay the same.
            Assert.Equal(first, item.ExecStr);
            Assert.Equal(2, item.DisplayCondition.Count);
        }
    }
}
