/*
 * Maps the SelfCreditSymbol table to two required strings, an authorization code and a front-end
 * security ID. Before the model is first used, its static constructor asks DBHelper to bring the
 * user database schema up to date through a nested updater, which registers a single create-table
 * step.
 */
using System.Collections.Generic;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using QuadeRia.Controls;
using Cubic.GlobalInfo;
using BLToolkit.Validation;

namespace Cubic.QuotationComponents.DBModels
{
    [TableName("SelfCreditSymbol")]
    public class SELFCREDITSYMBOL : ModelBase<SELFCREDITSYMBOL>
    {
        static SELFCREDITSYMBOL()
        {
            // A static constructor runs once per application domain, so this schema update happens
            // once, ahead of any use of the model.
            DBHelper.UpdateTableSchema<SELFCREDITSYMBOLUpdater>(GlobalContext.UserContext.UserDB);
        }

        /// <summary>
        /// 授权码
        /// </summary>
        [Required]
        public string AuthCode { get; set;}

        /// <summary>
        /// 前台证券ID
        /// </summary>
        [Required]
        public string SymbolID { get; set;}


        private class SELFCREDITSYMBOLUpdater : DBPartUpdater<SELFCREDITSYMBOLUpdater>
        {
            static SELFCREDITSYMBOLUpdater()
            {
                // Actions and Versions are keyed by updater type, so this updater starts with its
                // own empty action list and version 0 before the create-table step is added.
                Actions[typeof(SELFCREDITSYMBOLUpdater)] = new List<UpdateAction>();
                Versions[typeof(SELFCREDITSYMBOLUpdater)] = 0;

                // 建表
                AddUpdateAction(typeof(SELFCREDITSYMBOLUpdater), "CREATE TABLE SelfCreditSymbol(\r\n" +
                    "AuthCode VARCHAR2(100) NOT NULL,\r\n" +
                    "SymbolID VARCHAR2(8) NOT NULL COLLATE NOCASE \r\n" + ");\r\n");
            }
        }
    }
}
