/*
 * Maps the VersionControl table in the system database, with one Version string per CategoryName.
 * The static constructor runs a schema update through the nested updater on first use. The updater
 * registers one CREATE TABLE action at version 0 and returns false from NeedPreserveData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


using BLToolkit.Data;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;

namespace Cubic.GlobalInfo.DBModels
{
	[TableName(Name = "VersionControl")]
	public class VERSIONCONTROL:ModelBase<VERSIONCONTROL>
	{
        /// <summary>
        /// Uses GlobalContext.SystemDB, unlike LOCALVERSIONCONTROL, which stores the same shape of
        /// table in the user database.
        /// </summary>
        static VERSIONCONTROL()
		{
            DBHelper.UpdateTableSchema<VERSIONCONTROLUpdater>(GlobalContext.SystemDB);
		}
        
		#region 字符串类型
		[PrimaryKey(0)]
        [Required]
		public string CategoryName { get; set; }

        [Required]
        public string Version { get; set; }
		#endregion

		#region DBUpdaters

        class VERSIONCONTROLUpdater : DBPartUpdater<VERSIONCONTROLUpdater>
		{
            static VERSIONCONTROLUpdater()
			{
                Actions[typeof(VERSIONCONTROLUpdater)] = new List<UpdateAction>();
                Versions[typeof(VERSIONCONTROLUpdater)] = 0;

                // CategoryName is the only key column, so each category holds at most one version
                // string.
                AddUpdateAction(typeof(VERSIONCONTROLUpdater),
				"CREATE TABLE VersionControl(\r\n" +
                "CategoryName VARCHAR(40) NOT NULL,             \r\n" +
				"Version VARCHAR(60) NOT NULL,\r\n" +
                "PRIMARY KEY (CategoryName)\r\n" +
				");\r\n\r\n");
			}

            /// <summary>
            /// Returns false whatever table name is passed in.
            /// </summary>
            public override bool NeedPreserveData(string tableName)
            {
                return false;
            }
		}
		#endregion
	}
}
