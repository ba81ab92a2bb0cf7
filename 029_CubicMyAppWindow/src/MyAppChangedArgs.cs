/*
 * Event data for MyAppManager changes: the affected app key and whether it was added or removed.
 */
using System;

namespace Cubic.MyAppWindow
{
    public class MyAppChangedArgs : EventArgs
    {
        public string AppKey { get; private set; }
        public MyAppChangedType ChangedType { get; private set; }

        internal MyAppChangedArgs(string appkey, MyAppChangedType changedtype)
        {
            this.AppKey = appkey;
            this.ChangedType = changedtype;
        }
    }
}
