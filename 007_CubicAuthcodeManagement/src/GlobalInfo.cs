/*
 * Lazily builds and caches a list of third-party system ids and names copied from
 * Cubic.GlobalInfo.ThirdSystemInfo. It also holds a reference to the main window.
 */
using System.Collections.Generic;

namespace Cubic.AuthcodeManagement
{
    class GlobalInfo
    {
        /// <summary>
        /// 静态变量
        /// </summary>
        internal static readonly List<GlobalThirdSystemID> _ThirdSystemID = new List<GlobalThirdSystemID>();
        public static List<GlobalThirdSystemID> ThirdSystemID
        {
            get
            {
                // An empty list counts as not yet filled, so when the source has no entries the
                // copy is tried again on every read.
                if (_ThirdSystemID != null && _ThirdSystemID.Count != 0)
                {
                    return _ThirdSystemID;
                }
                foreach (var App in Cubic.GlobalInfo.ThirdSystemInfo.ThirdSystemInfos)
                {
                    var AppName = new GlobalThirdSystemID();
                    AppName.ThirdSystemID = App.ThirdSystemId;
                    AppName.ThirdSystemName = App.ThirdSystemName;
                    _ThirdSystemID.Add(AppName);
                }
                return _ThirdSystemID;
            }
        }
        public static DefaultWindow MainWindow { get; set; }
    }
}
