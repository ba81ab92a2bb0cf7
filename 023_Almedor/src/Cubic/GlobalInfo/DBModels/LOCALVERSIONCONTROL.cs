/*
 * Maps the LocalVersionControl table, which holds one Version string per CategoryName in the
 * current user's database rather than the system database. The first use of the type runs the
 * schema update with the nested updater, which registers one CREATE TABLE action at version 0.
 * This updater does not override NeedPreserveData, so the base class decides that.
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
	[TableName(Name = "LocalVersionControl")]
	public class LOCALVERSIONCONTROL:ModelBase<LOCALVERSIONCONTROL>
	{
        /// <summary>
        /// GlobalContext.UserContext.UserDB is read when the type is first touched, so that user
        /// context must already be set at that point.
        /// </summary>
        static LOCALVERSIONCONTROL()
		{
            DBHelper.UpdateTableSchema<LOCALVERSIONCONTROLUpdater>(GlobalContext.UserContext.UserDB);
		}
        
		#region 字符串类型
		[PrimaryKey(0)]
        [Required]
		public string CategoryName { get; set; }

        [Required]
        public string Version { get; set; }
		#endregion

		#region DBUpdaters

        class LOCALVERSIONCONTROLUpdater : DBPartUpdater<LOCALVERSIONCONTROLUpdater>
		{
            static LOCALVERSIONCONTROLUpdater()
			{
                Actions[typeof(LOCALVERSIONCONTROLUpdater)] = new List<UpdateAction>();
                Versions[typeof(LOCALVERSIONCONTROLUpdater)] = 0;

                // The key is CategoryName alone, so each category can have at most one row.
                AddUpdateAction(typeof(LOCALVERSIONCONTROLUpdater),
				"CREATE TABLE LocalVersionControl(\r\n" +
                "CategoryName VARCHAR(40) NOT NULL,             \r\n" +
				"Version VARCHAR(60) NOT NULL,\r\n" +
                "PRIMARY KEY (CategoryName)\r\n" +
				");\r\n\r\n");
			}
		}
		#endregion
	}
}
