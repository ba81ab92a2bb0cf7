/*
 * Model for the ShortcutMenu table, which pairs an authority code with a window key. The static
 * constructor makes sure the table exists in the user database, using a nested updater that holds
 * a single CREATE TABLE action at version 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;

namespace Cubic
{
    [TableName(Name = "ShortcutMenu")]
    public class SHORTCUTMENU : ModelBase<SHORTCUTMENU>
    {
        static SHORTCUTMENU()
        {
            // Runs once, before the type is first used, so GlobalContext.UserContext.UserDB must
            // already be set by then.
            DBHelper.UpdateTableSchema<SHORTCUTMENUUpdater>(GlobalContext.UserContext.UserDB);
        }
        /// <summary>
        /// 权限代码
        /// </summary>
        [BLToolkit.Validation.Required]
        public String AuthCode { get; set; }

        /// <summary>
        /// 窗口类型
        /// </summary>
        [BLToolkit.Validation.Required]
        public String WindowKey { get; set; }

        public SHORTCUTMENU()
        {
        }

        class SHORTCUTMENUUpdater : DBPartUpdater<SHORTCUTMENUUpdater>
        {
            static SHORTCUTMENUUpdater()
            {
                Actions[typeof(SHORTCUTMENUUpdater)] = new List<UpdateAction>();
                Versions[typeof(SHORTCUTMENUUpdater)] = 0;

                AddUpdateAction(typeof(SHORTCUTMENUUpdater), @"CREATE TABLE ShortcutMenu(
AuthCode VARCHAR2(100) NOT NULL,
WINDOWKEY VARCHAR2(20) NOT NULL
);      
");
            }
        }
    }
}
