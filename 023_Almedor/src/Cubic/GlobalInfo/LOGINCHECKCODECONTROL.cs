using System.Collections.Generic;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// Failed-logon counters in the system DB, one row per LoginType ('U' user logon, 'A' fund
    /// account of an AuthCode): the logon window asks for a check code after 3 failures.
    /// </summary>
    [TableName(Name = "LOGINCHECKCODECONTROL")]
    public class LOGINCHECKCODECONTROL : ModelBase<LOGINCHECKCODECONTROL>
    {
        static LOGINCHECKCODECONTROL()
        {
            DBHelper.UpdateTableSchema<LOGINCHECKCODECONTROLUpdater>(GlobalContext.SystemDB);
        }

        public char LoginType { get; set; }
        public string AuthCode { get; set; }
        public int LoginErrorCount { get; set; }

        class LOGINCHECKCODECONTROLUpdater : DBPartUpdater<LOGINCHECKCODECONTROLUpdater>
        {
            static LOGINCHECKCODECONTROLUpdater()
            {
                Actions[typeof(LOGINCHECKCODECONTROLUpdater)] = new List<UpdateAction>();
                Versions[typeof(LOGINCHECKCODECONTROLUpdater)] = 0;

                AddUpdateAction(typeof(LOGINCHECKCODECONTROLUpdater), @"CREATE TABLE LOGINCHECKCODECONTROL(
LoginType CHAR(1) NOT NULL,
AuthCode VARCHAR2(100),
LoginErrorCount INT
);");
            }
        }
    }
}
