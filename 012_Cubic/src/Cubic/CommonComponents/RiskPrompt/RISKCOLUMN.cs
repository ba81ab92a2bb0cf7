/*
 * Maps the RISKCOLUMN table, where RiskBase.Save stores one row per result column of a risk query
 * for the current authorization code. A nested updater registers the script that creates the
 * table. The model's static constructor runs that updater against the user database the first time
 * the type is used, which happens before Save deletes and batch-inserts rows.
 */
using System.Collections.Generic;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;
using BLToolkit.Data;
using BLToolkit.DataAccess;
using Cubic.GlobalInfo;

namespace Cubic.CommonComponents.RiskPrompt
{
    [TableName(Name = "RISKCOLUMN")]
    public class RISKCOLUMN : ModelBase<RISKCOLUMN>
    {
        static RISKCOLUMN()
        {
            //DataModel的类型所在的程序集必须和DBUpdater在一个程序集
            DBHelper.UpdateTableSchema<RISKCOLUMNUpdater>(GlobalContext.UserContext.UserDB);
        }

        /// <summary>
        /// AuthCode and MSGTYPE form the mapped key in that order. MSGTYPE holds the query code
        /// that RiskBase passes as RiskType.
        /// </summary>
        [BLToolkit.Validation.Required]
        [PrimaryKey(0)]
        public string AuthCode { get; set; }

        [PrimaryKey(1)]
        [BLToolkit.Validation.Required]
        public string MSGTYPE { get; set; }


        public string DICTNAME { get; set; }


        public string DISPLAYNAME { get; set; }

        public string DISPLAYFORMAT { get; set; }

        public string STYLECONDITION { get; set; }

        /// <summary>
        /// ALIGNMODE, DISPLAYFLAG, SUMMODE and VALUETYPE hold the ToString text of the matching
        /// QueryResultColumn enum values, as written by RiskBase.Save.
        /// </summary>
        public string ALIGNMODE { get; set; }

        public int COLUMNWIDTH { get; set; }

        public string DISPLAYFLAG { get; set; }


        public string SUMMODE { get; set; }

        public int SORTSERIAL { get; set; }

        public string VALUETYPE { get; set; }


        public string GLOBALCONSTNAME { get; set; }


        public string OPERATION { get; set; }

        /// <summary>
        /// Holds the text of the column's resolved Tag, or an empty string when the column's
        /// dictionary name resolved to no tag.
        /// </summary>
        public string TAG { get; set; }


        /// <summary>
        /// 数据表结构升级
        /// 表结构有影响时、创建表时、修改索引信息时需要
        /// </summary>
        #region Updater
        public class RISKCOLUMNUpdater : DBPartUpdater<RISKCOLUMNUpdater>
        {
            static RISKCOLUMNUpdater()
            {
                Actions[typeof(RISKCOLUMNUpdater)] = new List<UpdateAction>();
                //0表示还没有升级过、逐个升级
                Versions[typeof(RISKCOLUMNUpdater)] = 0;

                // This is the only update action, and it creates the table. DICTNAME is the only
                // NOT NULL column, so each saved column must carry a dictionary name.
                AddUpdateAction(typeof(RISKCOLUMNUpdater), @"
CREATE TABLE RISKCOLUMN(
AUTHCODE VARCHAR2(100),
MSGTYPE VARCHAR2(100),
DICTNAME VARCHAR2(100) NOT NULL,
DISPLAYNAME VARCHAR2(100),
DISPLAYFORMAT VARCHAR2(100),
STYLECONDITION VARCHAR2(200),
ALIGNMODE VARCHAR2(1),
COLUMNWIDTH INT,
DISPLAYFLAG VARCHAR2(1),
SUMMODE VARCHAR2(1),
SORTSERIAL INT,
VALUETYPE VARCHAR2(2),
GLOBALCONSTNAME VARCHAR2(200),
OPERATION VARCHAR2(100),
TAG VARCHAR2(100)
);
");
            }
        }
        #endregion


    }
}
