/*
 * Carries a trigger's original and current scope and its orientation; only assembly code sets
 * them.
 */
using System.Windows;

namespace Cubic.Wizard
{
    public class TriggerInfo
    {
        public ITriggerScope OriSource { get; internal set; }
        public ITriggerScope Source { get; internal set; }

        public TriggerOrientation Orientation { get; internal set; }

    }

}
