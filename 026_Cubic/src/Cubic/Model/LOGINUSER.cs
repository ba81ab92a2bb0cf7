/*
 * Maps remembered logon users to the LOGINUSER table in the system database. The static
 * constructor brings the table's schema up to date through the nested updater against
 * GlobalContext.SystemDB. So SystemDB must already be open, as AppSetting.Load does, before
 * LOGINUSER is first touched.
 */
using System;
using System.Collections.Generic;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;

namespace Cubic
{
    /// <summary>
    /// A user remembered by the logon window (system DB): the name, the encrypted password when
    /// it is to be kept, and the remember/auto-logon choices.
    /// </summary>
    [TableName(Name = "LOGINUSER")]
    public class LOGINUSER : ModelBase<LOGINUSER>
    {
        static LOGINUSER()
        {
            DBHelper.UpdateTableSchema<LOGINUSERUpdater>(GlobalContext.SystemDB);
        }

        [PrimaryKey]
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool AutoSaveAccountFlag { get; set; }
        public bool AutoSavePasswordFlag { get; set; }
        public bool AutoLoginFlag { get; set; }
        public DateTime LastLogonTime { get; set; }

        class LOGINUSERUpdater : DBPartUpdater<LOGINUSERUpdater>
        {
            static LOGINUSERUpdater()
            {
                Actions[typeof(LOGINUSERUpdater)] = new List<UpdateAction>();
                Versions[typeof(LOGINUSERUpdater)] = 0;

                // Version 0's one action creates the table; UserName is its primary key, so each
                // user name keeps a single row.
                AddUpdateAction(typeof(LOGINUSERUpdater), @"CREATE TABLE LOGINUSER(
UserName VARCHAR2(100) NOT NULL PRIMARY KEY,
Password VARCHAR2(200),
AutoSaveAccountFlag BOOLEAN,
AutoSavePasswordFlag BOOLEAN,
AutoLoginFlag BOOLEAN,
LastLogonTime DATETIME
);");
            }
        }
    }
}
