/*
 * Maps the RISKINFO table, which holds one XML-serialized result table per risk query code and
 * authorization code. A nested updater registers the create-table script. The static constructor
 * applies that script to the user database the first time the type is used.
 */
using System.Collections.Generic;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;
using BLToolkit.Data;
using BLToolkit.DataAccess;
using Cubic.GlobalInfo;

namespace Cubic.CommonComponents.RiskPrompt
{
    [TableName(Name = "RISKINFO")]
    public class RISKINFO : ModelBase<RISKINFO>
    {
        static RISKINFO()
        {
            //DataModel的类型所在的程序集必须和DBUpdater在一个程序集
            DBHelper.UpdateTableSchema<RISKINFOUpdater>(GlobalContext.UserContext.UserDB);
        }

        [BLToolkit.Validation.Required]
        [PrimaryKey(0)]
        public string AuthCode { get; set; }

        [PrimaryKey(1)]
        [BLToolkit.Validation.Required]
        public string MSGTYPE { get; set; }

        /// <summary>
        /// A CLOB holding the XmlSerializer output of RiskBase's DataSource table, written by
        /// RiskBase.Save.
        /// </summary>
        public string CONTENT { get; set; }


        /// <summary>
        /// 数据表结构升级
        /// 表结构有影响时、创建表时、修改索引信息时需要
        /// </summary>
        #region Updater
        public class RISKINFOUpdater : DBPartUpdater<RISKINFOUpdater>
        {
            static RISKINFOUpdater()
            {
                //如果此表第一次指定此更新类、那么初始化操作链
                if (DBHelper.GetActions(typeof(RISKINFOUpdater)) == null)
                {
                    // When an action chain already exists for this updater, its list and version
                    // are left untouched and the script is not added again.
                    Actions[typeof(RISKINFOUpdater)] = new List<UpdateAction>();
                    //0表示还没有升级过、逐个升级
                    Versions[typeof(RISKINFOUpdater)] = 0;

                    // This single action creates the table with a CLOB content column and no NOT
                    // NULL constraints.
                    AddUpdateAction(typeof(RISKINFOUpdater), @"
CREATE TABLE RISKINFO(
AUTHCODE VARCHAR2(100),
MSGTYPE VARCHAR2(100),
CONTENT CLOB
);
");
                }
            }
        }
        #endregion

    }
}
