/*
 * Maps rows of the FuturePickOrder table to an order with two legs, whose paired fields end in 1
 * and 2. Before the type is first used, its static constructor passes the nested updater to
 * DBHelper.UpdateTableSchema with the user database. That updater registers the CREATE TABLE
 * script for this table. Every column is NOT NULL, and each property is marked Required to match.
 */
using System;
using System.Collections.Generic;
using BLToolkit.DataAccess;
using Cubic.GlobalInfo;
using QuadeRia.Common.Database;
using System.Xml.Serialization;
using BLToolkit.Validation;

namespace Cubic.FutureUCPickedOrderWindow
{
    [TableName(Name = "FuturePickOrder")]
    public class FUTUREPICKORDER : ModelBase<FUTUREPICKORDER>
    {
        /// <summary>
        /// C# runs this once per application domain, before the first instance or static member is
        /// used, so the schema step happens before any FUTUREPICKORDER is read or written.
        /// </summary>
        static FUTUREPICKORDER()
        {
            DBHelper.UpdateTableSchema<FUTUREPICKORDERUpdater>(GlobalContext.UserContext.UserDB);
        }
        class FUTUREPICKORDERUpdater : DBPartUpdater<FUTUREPICKORDERUpdater>
        {
            static FUTUREPICKORDERUpdater()
            {
                // Creates a fresh action list and a version entry of 0 under this updater's type
                // key, before AddUpdateAction registers the script under that same key.
                Actions[typeof(FUTUREPICKORDERUpdater)] = new List<UpdateAction>();
                Versions[typeof(FUTUREPICKORDERUpdater)] = 0;
                AddUpdateAction(typeof(FUTUREPICKORDERUpdater),
"CREATE TABLE FuturePickOrder(\r\n" +
"AuthCode VARCHAR2(100) NOT NULL,\r\n" +
"INTERNALACCTID INT64 NOT NULL,\r\n" +
"SYMBOLID NVARCHAR2(8) NOT NULL,\r\n" +
"\r\n" +
"BSTYPE1 tinyint NOT NULL,\r\n" +
"BSTYPE2 tinyint NOT NULL,\r\n" +
"\r\n" +
"OCFLAG1 tinyint NOT NULL,\r\n" +
"OCFLAG2 tinyint NOT NULL,\r\n" +
"\r\n" +
"ORDERQTY1 INT64 NOT NULL,\r\n" +
"ORDERQTY2 INT64 NOT NULL,\r\n" +
"\r\n" +
"ORDERPRICE1 NUMBER(9,3) DEFAULT 0 NOT NULL,\r\n" +
"ORDERPRICE2 NUMBER(9,3) DEFAULT 0 NOT NULL,\r\n" +
"\r\n" +
"MKTPRICE1 tinyint NOT NULL,\r\n" +
"MKTPRICE2 tinyint NOT NULL,\r\n" +
"\r\n" +
"PRICE1 NUMBER(9,3) DEFAULT 0 NOT NULL,\r\n" +
"PRICE2 NUMBER(9,3) DEFAULT 0 NOT NULL,\r\n" +
"\r\n" +
"CAUTION bool NOT NULL COLLATE NOCASE\r\n" +
");\r\n");
            }
        }
        [Required]
        public string AuthCode { get; set; }
        [Required]
        public Int64 InternalAcctId { get; set; }
        [Required]
        public string SymbolID { get; set; }
        /// <summary>
        /// Single-character properties such as this one are stored in tinyint columns in the
        /// script.
        /// </summary>
        [Required]
        public Char BSType1 { get; set; }
        [Required]
        public Char BSType2 { get; set; }
        [Required]
        public Char OCFlag1 { get; set; }
        [Required]
        public Char OCFlag2 { get; set; }
        [Required]
        public Int64 OrderQty1 { get; set; }
        [Required]
        public Int64 OrderQty2 { get; set; }
        [Required]
        public Double OrderPrice1 { get; set; }
        [Required]
        public Double OrderPrice2 { get; set; }
        [Required]
        public Char MktPrice1 { get; set; }
        [Required]
        public Char MktPrice2 { get; set; }
        [Required]
        public Double Price1 { get; set; }
        [Required]
        public Double Price2 { get; set; }
        /// <summary>
        /// Maps to the CAUTION column, which the script declares as bool.
        /// </summary>
        [Required]
        public Boolean Caution { get; set; }  
    }
}
