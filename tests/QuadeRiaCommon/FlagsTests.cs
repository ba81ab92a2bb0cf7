/*
 * Tests FlagBase lookup. A flag type registers its instances in its static constructor using a
 * case-insensitive comparer, and GetFlag on the base type finds them even before TestFlag itself
 * is referenced.
 */
using QuadeRia.Common.Core;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    public sealed class TestFlag : FlagBase<string, TestFlag>
    {
        /// <summary>
        /// Marks the instance that DefaultFlag returns.
        /// </summary>
        [DefaultFlag]
        public static readonly TestFlag Spec;
        public static readonly TestFlag Hedge;

        static TestFlag()
        {
            Spec = new TestFlag("SPEC", 0);
            Hedge = new TestFlag("HEDGE", 1);
            // Runs after both fields are assigned, so both flags are registered; OrdinalIgnoreCase
            // lets "hedge" find HEDGE.
            Initialize(System.StringComparer.OrdinalIgnoreCase);
        }

        private TestFlag(string value, int sn) : base(value, sn)
        {
        }
    }

    public class FlagsTests
    {
        [Fact]
        public void FindsFlagsByCodeBeforeTheFlagClassIsTouched()
        {
            TestFlag found = FlagBase<string, TestFlag>.GetFlag("hedge");
            Assert.Same(TestFlag.Hedge, found);
            // Unknown and null codes return null instead of throwing.
            Assert.Null(FlagBase<string, TestFlag>.GetFlag("ARB"));
            Assert.Null(FlagBase<string, TestFlag>.GetFlag(null));
            Assert.Same(TestFlag.Spec, FlagBase<string, TestFlag>.DefaultFlag);
            Assert.Equal("SPEC", (string)TestFlag.Spec);
        }
    }
}
