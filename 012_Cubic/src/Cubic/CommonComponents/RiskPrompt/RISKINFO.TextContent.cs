/*
 * Maps the RISKINFO table, keyed by AuthCode and MSGTYPE. Its static constructor passes the nested
 * updater type to DBHelper.UpdateTableSchema for the user database before the class is first used.
 */
using System.Collections.Generic;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;

namespace Cubic.CommonComponents.RiskPrompt
{
    [TableName(Name = "RISKINFO")]
    public class RISKINFO : ModelBase<RISKINFO>
    {
        static RISKINFO()
        {
            DBHelper.UpdateTableSchema<RISKINFOpdater>(GlobalContext.UserContext.UserDB);
        }

        /// <summary>
        /// AuthCode is the first part of the composite key (index 0), and MSGTYPE is the second.
        /// </summary>
        [Required]
        [PrimaryKey(0)]
        public string AuthCode { get; set; }

        [Required]
        [PrimaryKey(1)]
        public string MSGTYPE { get; set; }

        public string CONTENT { get; set; }

        /// <summary>
        /// RISKINFO数据库更新操作类
        /// </summary>
        public class RISKINFOpdater : DBPartUpdater<RISKINFOpdater>
        {
            static RISKINFOpdater()
            {
                // Registers an empty action list and version 0 for this updater type before any
                // action is added.
                Actions[typeof(RISKINFOpdater)] = new List<UpdateAction>();
                Versions[typeof(RISKINFOpdater)] = 0;

                AddUpdateAction(typeof(RISKINFOpdater), "\r\nCREATE TABLE RISKINFO(\r\nAUTHCODE VARCHAR2(100),\r\nMSGTYPE VARCHAR2(100),\r\nCONTENT TEXT\r\n);\r\n");
            }
        }
    }
}
