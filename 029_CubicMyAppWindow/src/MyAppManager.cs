/*
 * Holds the current user's ordered list of app keys, rejecting blank and duplicate keys. It raises
 * MyAppChangedEvent after each successful add, insert or remove. The constructor first collects
 * the config items marked non-deletable. It then seeds the list from MyAppConfig when the version
 * helper reports the "MyAppConfig" category as needing update, and otherwise from the user's
 * stored MyApp rows ordered by Sequence. SaveMyApp writes the rows back and records the config
 * version that this choice is checked against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Database;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.GlobalInfo;
using Cubic.MyAppWindow.DBModels;

namespace Cubic.MyAppWindow
{
    public class MyAppManager
    {
        private MyAppConfig Config;

        private readonly List<string> MyAppList;
        private readonly HashSet<string> NotCanDeleteItems;

        /// <summary>
        /// Returns a copy, so callers cannot change the list through it and can iterate while the
        /// list changes.
        /// </summary>
        public IList<string> MyApps { get { return MyAppList.ToList(); } }

        public event EventHandler<MyAppChangedArgs> MyAppChangedEvent;

        private void OnMyAppChanged(string appkey, MyAppChangedType changedtype)
        {
            var arg = new MyAppChangedArgs(appkey, changedtype);
            if (this.MyAppChangedEvent != null)
            {
                this.MyAppChangedEvent(this, arg);
            }
        }

        /// <summary>
        /// Runs from the static MyAppMgr initializer before anyone can subscribe, so the Add events
        /// raised while loading reach no handler.
        /// </summary>
        internal MyAppManager()
        {
            this.MyAppList = new List<string>();
            this.NotCanDeleteItems = new HashSet<string>();        

            ConfigTool.GetNodeInGloabalParaConfig<MyAppConfig>(out Config);

            foreach (var item in Config.Items)
            {
                if (!item.IsCanDelete)
                {
                    NotCanDeleteItems.Add(item.CubicRelation);
                }
            }

            if (VersionControlHelper.Instance.IsLocalCategoryNeedUpdate("MyAppConfig", Config.Version))
            {
                foreach (var item in Config.Items)
                {
                    Add(item.CubicRelation);
                }
            }
            else
            {
                using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
                {
                    var dbmyapps = from x in MyApp.Records
                                   where x.AuthCode == GlobalContext.UserContext.AuthCode
                                   orderby x.Sequence ascending
                                  select x;
                    if (dbmyapps != null)
                    {
                        foreach (var app in dbmyapps)
                        {
                            Add(app.AppKey);
                        }
                    }
                }
            }
        }

        public bool Add(string appkey)
        {
            if (string.IsNullOrWhiteSpace(appkey))
            {
                return false;
            }

            if (this.MyAppList.Contains(appkey))
            {
                return false;
            }

            this.MyAppList.Add(appkey);
            OnMyAppChanged(appkey, MyAppChangedType.Add);
            return true;
        }

        public bool Insert(int index, string appkey)
        {
            if (string.IsNullOrWhiteSpace(appkey))
            {
                return false;
            }

            if (this.MyAppList.Contains(appkey))
            {
                return false;
            }

            // The index follows List.Insert: 0 to Count inclusive, otherwise an
            // ArgumentOutOfRangeException, thrown only after the key checks pass.
            this.MyAppList.Insert(index, appkey);
            OnMyAppChanged(appkey, MyAppChangedType.Add);
            return true;
        }

        public bool Remove(string appkey)
        {
            if (string.IsNullOrWhiteSpace(appkey))
            {
                return false;
            }

            // Keys are unique, so removing the first match removes the only one. An absent key
            // returns false and raises nothing.
            if (this.MyAppList.Remove(appkey))
            {
                OnMyAppChanged(appkey, MyAppChangedType.Remove);
                return true;
            }

            return false;
        }      

        public bool Contains(string appkey)
        {
            if (string.IsNullOrWhiteSpace(appkey))
            {
                return false;
            }
            return this.MyAppList.Contains(appkey);
        }

        public bool IsCanDelete(string appkey)
        {
            if (string.IsNullOrWhiteSpace(appkey))
            {
                // Blank keys, and any key not flagged non-deletable in config, count as deletable.
                return true;
            }

            return !this.NotCanDeleteItems.Contains(appkey);
        }

        internal void SaveMyApp(IEnumerable<string> apps = null)
        {
            using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                conn.BeginTransaction();
                // All of this user's rows are deleted and rewritten in one transaction, with
                // Sequence counting from 0 in list order: ["A", "B"] saves A at 0 and B at 1. When
                // apps is null, the manager's own list is saved.
                MyApp.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).Delete();
                int index = 0;
                foreach (var item in apps ?? this.MyAppList)
                {
                    MyApp.Records.Insert(() => new MyApp
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        AppKey = item,
                        Sequence = index
                    });
                    index++;
                }

                // Stores the config version under the same category and version that the
                // constructor passes to IsLocalCategoryNeedUpdate when it picks between config and
                // database.
                VersionControlHelper.Instance.UpdateLocalCategoryVersion("MyAppConfig", Config.Version);
    
                conn.CommitTransaction();
            }
        }

        #region 办公app单例
        public static MyAppManager MyAppMgr = new MyAppManager();
        #endregion

    }
}
