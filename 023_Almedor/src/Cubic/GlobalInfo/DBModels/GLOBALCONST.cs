/*
 * Maps the GlobalConst table in the system database, where each row is keyed by the pair ConstName
 * and InteriorId. The first use of the type runs a schema update through
 * DBHelper.UpdateTableSchema with the nested updater. That updater's static constructor registers
 * a single CREATE TABLE action at version 0.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


using BLToolkit.Data;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;

namespace Cubic.GlobalInfo.DBModels
{
	[TableName(Name = "GlobalConst")]
	public class GLOBALCONST:ModelBase<GLOBALCONST>
	{
		/// <summary>
		/// A static constructor runs once, before the first instance or static member is used, so
		/// the schema update happens before any query through this model.
		/// </summary>
		static GLOBALCONST()
		{
			Initialize();
		}

		/// <summary>
		/// Being internal, it can also be called directly; the static constructor calls it exactly
		/// once.
		/// </summary>
		internal static void Initialize()
		{
			DBHelper.UpdateTableSchema<GLOBALCONSTUpdater>(GlobalContext.SystemDB);
		}

	
		#region 字符串类型
	    /// <summary>
	    /// 常量名
	    /// </summary>
		[PrimaryKey(0)]
		[Required]
		public string ConstName { get; set; }
		/// <summary>
		/// 易读值
		/// </summary>
		[PrimaryKey(1)]
		[Required]
		public string InteriorId { get; set; }

	    /// <summary>
	    /// 显示文字
	    /// </summary>
		[Required]
		public string DisplayName { get; set; }

	    /// <summary>
	    /// 备注
	    /// </summary>
		public string Memo { get; set; }
		#endregion

		#region 整数
	    /// <summary>
	    /// 排序序号
	    /// </summary>
		public int SortSerial { get; set; }
		#endregion

		#region DBUpdaters
		class GLOBALCONSTUpdater : DBPartUpdater<GLOBALCONSTUpdater>
		{
			static GLOBALCONSTUpdater()
			{
				// The action list and version 0 for this updater type are set up before the
				// AddUpdateAction call that uses the same type key.
				Actions[typeof (GLOBALCONSTUpdater)] = new List<UpdateAction>();
				Versions[typeof(GLOBALCONSTUpdater)] = 0;

				// The columns and the composite key (ConstName, InteriorId) match the
				// PrimaryKey(0) and PrimaryKey(1) properties above. The table gives SortSerial a
				// default of 0.
				AddUpdateAction(typeof(GLOBALCONSTUpdater),
				"CREATE TABLE GlobalConst(\r\n" +
                "ConstName  VARCHAR2(30) NOT NULL,                           \r\n" +
                "InteriorId   VARCHAR2(30) NOT NULL,                          \r\n" +
                "DisplayName VARCHAR2(100) NOT NULL,               \r\n" +
                "Memo VARCHAR2(120),                       \r\n" +
                "SortSerial int DEFAULT 0, \r\n" +
                "PRIMARY KEY (ConstName, InteriorId)\r\n" +
				");\r\n\r\n");
			}

			/// <summary>
			/// Returns false for every table name passed in.
			/// </summary>
			public override bool NeedPreserveData(string tableName)
			{
				return false;
			}
		}
		#endregion
	}
}
