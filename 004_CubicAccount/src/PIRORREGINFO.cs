/*
 * Maps the PIRORREGINFO table rows, each an account id, an exchange letter and a registration id,
 * onto a model type in the user database.
 */
using System.Collections.Generic;

using BLToolkit.DataAccess;
using QuadeRia.Common.Database;

using Cubic.GlobalInfo;
using QuadeRia.Common;

namespace Cubic.Account
{
    /// <summary>
    /// 余额宝关联表
    /// </summary>
    [TableName(Name = "PIRORREGINFO")]
    public class PIRORREGINFO : ModelBase<PIRORREGINFO>
    {
        /// <summary>
        /// Runs once, on first use of the type, and passes the updater to
        /// DBHelper.UpdateTableSchema against the user database.
        /// </summary>
        static PIRORREGINFO()
        {
            DBHelper.UpdateTableSchema<PIRORREGINFOUpdater>(GlobalContext.UserContext.UserDB);
        }

        public long INTERNALACCTID
        {
            get;
            set;
        }
        public char EXCHID
        {
            get;
            set;
        }
        public string REGID
        {
            get;
            set;
        }

        private class PIRORREGINFOUpdater : DBPartUpdater<PIRORREGINFOUpdater>
        {
            static PIRORREGINFOUpdater()
            {
                // Replaces any earlier action list for this updater, so only the create statement
                // below is registered.
                Actions[typeof(PIRORREGINFOUpdater)] = new System.Collections.Generic.List<UpdateAction>();

                Versions[typeof(PIRORREGINFOUpdater)] = 0;
                AddUpdateAction(typeof(PIRORREGINFOUpdater), @"
CREATE TABLE PIRORREGINFO(
INTERNALACCTID bigint NOT NULL,
EXCHID VARCHAR2(1) NOT NULL,
REGID  VARCHAR2(100) NOT NULL
);      
");
            }
        }

    }
}
