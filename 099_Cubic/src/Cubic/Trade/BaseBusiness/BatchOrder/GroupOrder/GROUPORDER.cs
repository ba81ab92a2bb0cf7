/*
 * Defines one saved row of a group-order template: the user's AuthCode, a GroupName and one
 * order's settings, stored in the GroupOrder table of the user database. The static constructor
 * applies the nested updater's schema steps the first time the type is used. That way the table
 * exists before GroupOrderManager.GetBatchOrderTemplate queries Records. The updater registers an
 * ordered list of SQL steps: the table creation, then two column additions that bring in the order
 * type fields.
 */
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using System;
using System.Collections.Generic;

namespace Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder
{
    [TableName(Name = "GroupOrder")]
    public class GROUPORDER : ModelBase<GROUPORDER>
    {
        [Required]
        public string AuthCode { get; set; }
        [Required]
        public string GroupName { get; set; }
        [Required]
        public string SymbolID { get; set; }
        [Required]
        public Int64 InternalAcctID { get; set; }
        [Required]
        public Char BSType { get; set; }
        [Required]
        public Char OCFlag { get; set; }
        [Required]
        public string PriceStategy { get; set; }
        [Required]
        public Int64 OrderQty { get; set; }
        [Required]
        public string OrderTypeFlag { get; set; }
        [Required]
        public string OrderTypeDetailFlag { get; set; }
        [Required]
        public string HotKey { get; set; }

        /// <summary>
        /// Runs once per process before the first member access and reads
        /// GlobalContext.UserContext.UserDB, so the user context must be set up before GROUPORDER
        /// is touched.
        /// </summary>
        static GROUPORDER()
        {
            DBHelper.UpdateTableSchema<GROUPORDERUpdater>(GlobalContext.UserContext.UserDB);
        }

        class GROUPORDERUpdater : DBPartUpdater<GROUPORDERUpdater>
        {
            static GROUPORDERUpdater()
            {
                // Registers a fresh action list and a starting version of 0 for this updater type;
                // the AddUpdateAction calls that follow append steps in the order they are to run.
                Actions[typeof(GROUPORDERUpdater)] = new List<UpdateAction>();
                Versions[typeof(GROUPORDERUpdater)] = 0;
                AddUpdateAction(typeof(GROUPORDERUpdater),
                     "CREATE TABLE GroupOrder(\r\n" +
                    "AuthCode VARCHAR2(100) NOT NULL,\r\n" +
                    "GROUPNAME VARCHAR2(10) NOT NULL,\r\n" +
                    "SYMBOLID VARCHAR2(8) NOT NULL,\r\n" +
                    "INTERNALACCTID INT64 NOT NULL,\r\n" +
                    "BSTYPE tinyint NOT NULL,\r\n" +
                    "OCFLAG tinyint NOT NULL,\r\n" +
                    "PRICESTATEGY NVARCHAR2(2) NOT NULL,\r\n" +
                    "ORDERQTY INT64 NOT NULL,\r\n" +
                    "HOTKEY VARCHAR2(10) COLLATE NOCASE\r\n" +
                    ");      \r\n");
                // The order type columns are added after creation rather than in CREATE TABLE; NOT
                // NULL needs the DEFAULT so rows already present get '0' and '00'.
                AddUpdateAction(typeof(GROUPORDERUpdater),
                   "alter table GroupOrder add OrderTypeFlag VARCHAR2(10) NOT NULL DEFAULT '0';");
                AddUpdateAction(typeof(GROUPORDERUpdater),
                   "alter table GroupOrder add OrderTypeDetailFlag VARCHAR2(10) NOT NULL DEFAULT '00';");
            }

        }
    }
}
