/*
 * Maps two database tables, weight groups and their detail rows, and defines a window
 * configuration node with default order settings. On first use of either record type, its static
 * constructor calls DBHelper.UpdateTableSchema with a nested updater against the current user's
 * database. That updater's own static constructor resets its action list, sets version 0 and
 * registers a CREATE TABLE script. Both tables carry AUTHCODE and GROUPNAME columns.
 */
using System.Collections.Generic;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;
using QuadeRia.Common.Utils;
using System.ComponentModel;
using Validation = BLToolkit.Validation;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 权重组
    /// </summary>
    [TableName(Name = "WEIGHTGROUP")]
    public class WEIGHTGROUP : ModelBase<WEIGHTGROUP>
    {
        /// <summary>
        /// Runs once, before the type is first used, so GlobalContext.UserContext.UserDB must
        /// already be set up by then; an exception thrown here leaves the type unusable for the
        /// rest of the process.
        /// </summary>
        static WEIGHTGROUP()
        {
            DBHelper.UpdateTableSchema<WEIGHTGROUPUpdater>(GlobalContext.UserContext.UserDB);
        }

        private class WEIGHTGROUPUpdater : DBPartUpdater<WEIGHTGROUPUpdater>
        {
            static WEIGHTGROUPUpdater()
            {
                // Keyed by the updater type, so each updater's action list and version are set on
                // their own before its script is added.
                Actions[typeof(WEIGHTGROUPUpdater)] = new System.Collections.Generic.List<UpdateAction>();
                Versions[typeof(WEIGHTGROUPUpdater)] = 0;

                // Column names and kinds here must stay in step with the properties below, since
                // each property maps to the column of the same name.
                AddUpdateAction(typeof(WEIGHTGROUPUpdater), @"
CREATE TABLE WEIGHTGROUP(
AUTHCODE VARCHAR2(100) NOT NULL,
GROUPNAME VARCHAR2(100) NOT NULL,
INTERNALACCTID INT64 NOT NULL,
STRATEGY VARCHAR2(5) NOT NULL,
AMOUNTRATE DOUBLE NOT NULL,
BUYSTRATEGY STRING NOT NULL,
BUYWITHUNIT INT NOT NULL,
SELLSTRATEGY STRING NOT NULL,
SELLWITHUNIT INT NOT NULL
);      
");
            }
        }

        public WEIGHTGROUP() { }

        [Validation.Required]
        public string AUTHCODE { get; set; }

        [Validation.Required]
        public string GROUPNAME { get; set; }

        [Validation.Required]
        public long INTERNALACCTID { get; set; }

        [Validation.Required]
        public string STRATEGY { get; set; }

        [Validation.Required]
        public double AMOUNTRATE { get; set; }

        [Validation.Required]
        public string BUYSTRATEGY { get; set; }

        [Validation.Required]
        public int BUYWITHUNIT { get; set; }

        [Validation.Required]
        public string SELLSTRATEGY { get; set; }

        [Validation.Required]
        public int SELLWITHUNIT { get; set; }
    }

    /// <summary>
    /// 权重组明细
    /// </summary>
    [TableName(Name = "WEIGHTGROUPDETAIL")]
    public class WEIGHTGROUPDETAIL : ModelBase<WEIGHTGROUPDETAIL>
    {
        static WEIGHTGROUPDETAIL()
        {
            DBHelper.UpdateTableSchema<WEIGHTGROUPDETAILUpdater>(GlobalContext.UserContext.UserDB);
        }

        private class WEIGHTGROUPDETAILUpdater : DBPartUpdater<WEIGHTGROUPDETAILUpdater>
        {
            static WEIGHTGROUPDETAILUpdater()
            {
                Actions[typeof(WEIGHTGROUPDETAILUpdater)] = new System.Collections.Generic.List<UpdateAction>();
                Versions[typeof(WEIGHTGROUPDETAILUpdater)] = 0;

                // Keep this script in step with the four properties below, as for the group table.
                AddUpdateAction(typeof(WEIGHTGROUPDETAILUpdater), @"
CREATE TABLE WEIGHTGROUPDETAIL(
AUTHCODE VARCHAR2(100) NOT NULL,
GROUPNAME VARCHAR2(100) NOT NULL,
SERVERCODE VARCHAR2(100) NOT NULL,
WEIGHT DOUBLE NOT NULL
);      
");
            }
        }

        public WEIGHTGROUPDETAIL() { }

        [Validation.Required]
        public string AUTHCODE { get; set; }

        [Validation.Required]
        public string GROUPNAME { get; set; }

        [Validation.Required]
        public string SERVERCODE { get; set; }

        [Validation.Required]
        public double WEIGHT { get; set; }
    }

    /// <summary>
    /// DefaultValue attributes only describe defaults and never assign them, so a new instance
    /// starts with null strings, zero numbers and false unless something that reads the attributes
    /// applies them.
    /// </summary>
    public class WeightGroupOrderConfig : WindowNode
    {
        [DefaultValue("AT")]
        public string BuyPriceStrategy { get; set; }

        [DefaultValue("AT")]
        public string SellPriceStrategy { get; set; }

        [DefaultValue(5)]
        public int BuyWithdrawInterval { get; set; }

        [DefaultValue(5)]
        public int SellWithdrawInterval { get; set; }

        [DefaultValue("0")]
        public int BuyWithUnit { get; set; }

        [DefaultValue("0")]
        public int SellWithUnit { get; set; }

        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }

    }
}
