/*
 * Defines the hedge flag as a set of three FlagBase instances keyed by string (SPEC, HEDGE and
 * ARB), with SPEC marked as the default flag.
 */
using System.Collections.Generic;
using QuadeRia.Common.Core;

namespace Cubic.Account
{
    /// <summary>
    /// 投机套保标识
    /// </summary>
    public sealed class F_HedgeFlag : FlagBase<string, F_HedgeFlag>
    {
        /// <summary>
        /// 投机
        /// </summary>
        [DefaultFlag]
        public static readonly F_HedgeFlag SPEC;
        /// <summary>
        /// 套保
        /// </summary>
        public static readonly F_HedgeFlag HEDGE;
        /// <summary>
        /// 套利
        /// </summary>
        public static readonly F_HedgeFlag ARB;

        static F_HedgeFlag()
        {
            SPEC = new F_HedgeFlag("SPEC", 0);
            HEDGE = new F_HedgeFlag("HEDGE", 1);
            ARB = new F_HedgeFlag("ARB", 2);
            // Called last, once all three instances have been constructed and assigned.
            FlagBase<string, F_HedgeFlag>.Initialize(null);
        }

        /// <summary>
        /// Private, so the three static fields are the only instances; sn gives them serial numbers
        /// 0 to 2.
        /// </summary>
        private F_HedgeFlag(string value, int sn)
            : base(value, sn)
        {
        }
    }
}
