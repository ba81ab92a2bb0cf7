/*
 * Carriers for an upgrade's outcome. UpgradeReport's properties can be set freely, while
 * UpgradeCompletedEventArgs fixes its values at construction through private setters.
 */
using System;

namespace UpgradeUtilities
{
    public class UpgradeReport
    {
        public UpgradeResult Result { get; set; }

        public bool UpgradeModuleUpgraded { get; set; }
    }

    public class UpgradeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// When omitted, App is null and UpgradeModuleUpgraded is false.
        /// </summary>
        public UpgradeCompletedEventArgs(UpgradeResult result, bool upgradeModuleUpgraded = false, AppInfo app = null)
        {
            Result = result;
            UpgradeModuleUpgraded = upgradeModuleUpgraded;
            App = app;
        }

        public AppInfo App
        {
            get;
            private set;
        }

        /// <summary>
        /// upgrade module has been upgraded and need rerun
        /// </summary>
        public bool UpgradeModuleUpgraded
        {
            get;
            private set;
        }

        public UpgradeResult Result
        {
            get;
            private set;
        }
    }
}
