/*
 * Keeps a process-wide store of named trigger values, grouped by a group string, and passes each
 * new value on to the active windows in the same group. OnTrigger saves the value in its group's
 * cache, raises Triggered, then calls Trigger to send it to each matching window. The Triggers
 * list holds the names being sent right now, so a nested trigger of the same name is dropped until
 * the first send ends. TriggerWindow sends to one window, and null or empty groups are treated as
 * "".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;

namespace Cubic.Wizard
{
    public class TriggerManager:ITriggerScope
    {
        /// <summary>
        /// Shared instance, created once by the static constructor.
        /// </summary>
        public static TriggerManager GlobalTriggerManager { get; set; }
        static TriggerManager()
        {
            GlobalTriggerManager = new TriggerManager();
        }
        /// <summary>
        /// Outer key is the group ("" for the default group); inner key is the trigger name, mapped
        /// to its last value. Group entries are made on first use.
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> TirggerCaches { get; set; }
        /// <summary>
        /// Names that are being sent at the moment; they guard against re-entry and are removed in
        /// finally blocks.
        /// </summary>
        public List<string> Triggers { get; internal set; }

        public TriggerManager()
        {
            Triggers = new List<string>();
            ChildTriggerScopes = new List<ITriggerScope>();
            TirggerCaches=new Dictionary<string, Dictionary<string, object>>();
        }


        public event TriggerHandler Triggered;

        public List<ITriggerScope> ChildTriggerScopes { get; set; }
        /// <summary>
        /// Returns null, so this is the top scope.
        /// </summary>
        public ITriggerScope FindParentTriggerScope()
        {
            return null;
        }
        public IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            foreach (var gw in WindowManager.ActivedWindows)
            {
                yield return gw;
            }
        }

        /// <summary>
        /// Returns the stored dictionary itself, so changes made by the caller change the cache.
        /// </summary>
        public Dictionary<string, object> GetGroupTriggerCaches(string group="")
        {
            if (string.IsNullOrEmpty(group)) { group = ""; }
            if (!TirggerCaches.ContainsKey(group))
            {
                TirggerCaches[group] = new Dictionary<string, object>();
            }
            return TirggerCaches[group];
        }

        public object GetTriggerValue(string name,string group="")
        {
            if (string.IsNullOrEmpty(name)) { return null; }
            if (string.IsNullOrEmpty(group)) { group = ""; }
            // Even a read adds an empty group entry when the group is missing.
            if (!TirggerCaches.ContainsKey(group))
            {
                TirggerCaches[group] = new Dictionary<string, object>();
            }
            if (!TirggerCaches[group].ContainsKey(name)) { return null; }
            return TirggerCaches[group][name];
        }

        public void OnTrigger(TriggerInfo source, string name, object value)
        {
            OnTrigger(source,name, value, "");
        }
        public void OnTrigger(TriggerInfo source, string name, object value,string group)
        {
            if (string.IsNullOrEmpty(name)) { return; }
            // A nested trigger of a name already being sent returns here before caching, so its
            // value is not stored.
            if (Triggers.Contains(name))
            {
                return;
            }
            Triggers.Add(name);
            if (string.IsNullOrEmpty(group)) { group = ""; }
            if (!TirggerCaches.ContainsKey(group))
            {
                TirggerCaches[group] = new Dictionary<string, object>();
            }
            TirggerCaches[group][name] = value;
            try
            {
                if (Triggered != null)
                {
                    Triggered(source, name, value,group);
                }
                // The original source is kept, and this manager becomes the direct source for the
                // windows.
                this.Trigger(
                    new TriggerInfo()
                    {
                        OriSource = source.OriSource,
                        Source = this,
                        Orientation=TriggerOrientation.Inner,
                    }
                    , name, value, group);
            }
            finally
            {
                // Runs even if a handler throws; without it the name would stay blocked for good.
                Triggers.Remove(name);
            }

        }
        public void TriggerWindow(GroupWindow gw, string name, object value)
        {
            if (gw == null || string.IsNullOrEmpty(name)) { return; }
            // While this name is already being sent, the window still gets the value, but the
            // guard list is left unchanged.
            if (Triggers.Contains(name))
            {
                gw.OnTrigger(
                    new TriggerInfo()
                    {
                        OriSource = this,
                        Source = this,
                        Orientation = TriggerOrientation.Inner,
                    }, name, value, gw.Group);
                return;
            }
            Triggers.Add(name);
            try
            {
                gw.OnTrigger(
                new TriggerInfo()
                {
                    OriSource = this,
                    Source = this,
                    Orientation = TriggerOrientation.Inner,
                }, name, value, gw.Group);
            }
            finally
            {
                Triggers.Remove(name);
            }

        }
        protected void Trigger(TriggerInfo source, string name, object value, string group = "")
        {
            foreach (var w in WindowManager.ActivedWindows)
            {
                try
                {
                    
                    // Windows are skipped if the group is empty, differs from the window's group,
                    // is "-", or has the group menu hidden. So a default-group trigger is cached
                    // but reaches no window.
                    if (string.IsNullOrEmpty(group)
                        || group != w.Group
                        || w.Group == "-"
                        || !w.ShowGroupMenu)
                    {
                        continue;
                    }
                    // The same source object is reused and changed for every window.
                    source.Orientation = TriggerOrientation.Inner;
                    w.OnTrigger(source, name, value, group);
                }
                catch (Exception e)
                {
                    // Each window's error is logged so the remaining windows are still triggered.
                    LogHelper.LogErrMsg(e, "同组窗体间触发属性[{0}]异常，原因：{1}", name, e.Message);
                }
                
            }
        }
    }
}
