using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QuadeRia.Common.Core
{
    /// <summary>
    /// Marks the static field of a FlagBase class that holds its default flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultFlagAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of a closed set of flags: the public static readonly fields of TSelf, each with its
    /// code Value (as sent in the messages) and a serial number. TSelf's static constructor makes
    /// the flags and then calls Initialize; GetFlag finds a flag by its code.
    /// </summary>
    public abstract class FlagBase<TValue, TSelf> where TSelf : FlagBase<TValue, TSelf>
    {
        private static Dictionary<TValue, TSelf> flags = new Dictionary<TValue, TSelf>();

        private static TSelf defaultFlag;

        static FlagBase()
        {
            // GetFlag and DefaultFlag are reached through this class; TSelf's constructor must
            // have made its flags first.
            RuntimeHelpers.RunClassConstructor(typeof(TSelf).TypeHandle);
        }

        protected FlagBase(TValue value, int sn)
        {
            Value = value;
            SN = sn;
        }

        public TValue Value { get; private set; }

        public int SN { get; private set; }

        /// <summary>
        /// The flag whose field carries [DefaultFlag], or null.
        /// </summary>
        public static TSelf DefaultFlag
        {
            get { return defaultFlag; }
        }

        /// <summary>
        /// Registers the flags that TSelf's static fields hold; codes are compared with comparer
        /// (null: the default comparison).
        /// </summary>
        protected static void Initialize(IEqualityComparer<TValue> comparer = null)
        {
            var map = new Dictionary<TValue, TSelf>(comparer ?? EqualityComparer<TValue>.Default);
            foreach (FieldInfo field in typeof(TSelf).GetFields(BindingFlags.Public | BindingFlags.Static).Where(x => x.FieldType == typeof(TSelf)))
            {
                var flag = (TSelf)field.GetValue(null);
                if (flag == null)
                    continue;
                map[flag.Value] = flag;
                if (field.IsDefined(typeof(DefaultFlagAttribute), false))
                    defaultFlag = flag;
            }
            flags = map;
        }

        /// <summary>
        /// The flag of code value, or null when there is none.
        /// </summary>
        public static TSelf GetFlag(TValue value)
        {
            TSelf flag;
            return value != null && flags.TryGetValue(value, out flag) ? flag : null;
        }

        public static explicit operator TValue(FlagBase<TValue, TSelf> flag)
        {
            return flag == null ? default(TValue) : flag.Value;
        }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }
}
