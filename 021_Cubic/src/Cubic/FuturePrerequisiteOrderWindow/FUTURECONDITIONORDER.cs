/*
 * Maps one stored future condition order to the FutureConditionOrder table of the user database.
 * Its static constructor runs the nested updater through DBHelper.UpdateTableSchema before the
 * type is first used. The updater's own static constructor registers the table's create statement.
 * The condition columns hold strings written by DataAccess.OrderItemToString and read back by its
 * SetCondition.
 */
using System.Collections.Generic;
using BLToolkit.DataAccess;
using BLToolkit.Data.Linq;
using BLToolkit.Validation;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;


namespace Cubic.FuturePrerequisiteOrderWindow
{
    /// <summary>
    /// 定时监控单DB
    /// </summary>
    [TableName(Name = "FutureConditionOrder")]
    public class FUTURECONDITIONORDER : ModelBase<FUTURECONDITIONORDER>
    {
        /// <summary>
        /// Ties the table schema update to the first use of the type, so the user database must be
        /// reachable when FUTURECONDITIONORDER is first touched.
        /// </summary>
        static FUTURECONDITIONORDER()
        {
            DBHelper.UpdateTableSchema<FUTURECONDITIONORDERUpdater>(GlobalContext.UserContext.UserDB);
        }

        /// <summary>
        /// Registers a fresh action list, version 0 and the initial create statement for this table
        /// in DBPartUpdater's type-keyed collections.
        /// </summary>
        class FUTURECONDITIONORDERUpdater : DBPartUpdater<FUTURECONDITIONORDERUpdater>
        {
            static FUTURECONDITIONORDERUpdater()
            {
                /// 配置版本信息
                Actions[typeof(FUTURECONDITIONORDERUpdater)] = new List<UpdateAction>();
                Versions[typeof(FUTURECONDITIONORDERUpdater)] = 0;


                /// 初版建表信息
                AddUpdateAction(typeof(FUTURECONDITIONORDERUpdater),
                @"CREATE TABLE FutureConditionOrder(
AuthCode VARCHAR2(100) NOT NULL,
INTERNALACCTID INT64 NOT NULL,
SYMBOLID NVARCHAR2(8) NOT NULL,
BSTYPE tinyint NOT NULL,
OCFLAG tinyint NOT NULL,
ORDERQTY INT64 NOT NULL,
ORDERPRICE NUMBER(9,3)  NOT NULL,
MKTPRICE tinyint NOT NULL,

SOURCESYMBOLID NVARCHAR(8) NOT NULL,
KnockPriceCondition NVARCHAR(50),
DIFFCondition NVARCHAR(50),
DIFFRATECondition NVARCHAR(50),
SELLPRICECondition NVARCHAR(50),
BUYPRICECondition NVARCHAR(50),
TOTALKNOCKQTYCondition NVARCHAR(50),
SPREADCondition NVARCHAR(50),
TIMECondition NVARCHAR(50),
COMPARESYMBOLID NVARCHAR(8) NOT NULL,
WARNING bool NOT NULL COLLATE NOCASE 
);
");
            }
        }

        /// <summary>
        /// Scopes rows to a user, since DataAccess reads and deletes only rows whose AuthCode
        /// equals the current user's.
        /// </summary>
        [Required]
        public string AuthCode { get; set; }

        /// <summary>
        /// 成交账户ID
        /// </summary>
        [Required]
        public long InternalAcctId { get; set; }

        /// <summary>
        /// 委託品類
        /// </summary>
        [Required]
        public string SymbolID { get; set; }

        /// <summary>
        /// B为买入，S为卖出
        /// </summary>
        [Required]
        public char BSType { get; set; }

        /// <summary>
        /// O为开仓，C为平仓
        /// </summary>
        [Required]
        public char OCFlag { get; set; }

        /// <summary>
        /// 委託数量
        /// </summary>
        [Required]
        public long OrderQty { get; set; }

        /// <summary>
        /// 委託价格
        /// </summary>
        [Required]
        public double OrderPrice { get; set; }

        /// <summary>
        /// 市价
        /// </summary>
        [Required]
        public char MktPrice { get; set; }

        /// <summary>
        /// 源品类ID
        /// </summary>
        [Required]
        public string SourceSymbolID { get; set; }
        
        /// <summary>
        /// Holds option^content^relation text, or null when the condition is unchecked. The
        /// condition columns allow NULL for that case.
        /// </summary>
        public string KnockPriceCondition { get; set; }

        public string DiffCondition { get; set; }

        public string DiffRateCondition { get; set; }

        public string SellPriceCondition { get; set; }

        public string BuyPriceCondition { get; set; }

        public string TotalKnockQtyCondition { get; set; }

        public string SpreadCondition { get; set; }

        public string TimeCondition { get; set; }

        /// <summary>
        /// Stored as an empty string when there is no compare symbol, because the column is NOT
        /// NULL.
        /// </summary>
        public string CompareSymbolID { get; set; }

        [Required]
        public bool Warning { get; set; }
    }
}
