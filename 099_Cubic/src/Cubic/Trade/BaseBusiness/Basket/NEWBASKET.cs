/*
 * Maps rows of the NewBasket table, one basket order setup per row, through ModelBase. The static
 * constructor hands the nested updater to DBHelper.UpdateTableSchema against the user database.
 * That updater declares schema version 0 with a single CREATE TABLE step. The BasketIndex column
 * is also present in NewBasketDetail.
 */
using System;
using System.Collections.Generic;
using QuadeRia.Common.Database;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using Cubic.GlobalInfo;

namespace Cubic.Trade.BaseBusiness.Basket
{
    [TableName(Name = "NewBasket")]
    public class NEWBASKET : ModelBase<NEWBASKET>
    {
        /// <summary>
        /// Runs once, before the type is first used, so the schema update happens before any row is
        /// read or written. GlobalContext.UserContext.UserDB must already be set by then.
        /// </summary>
        static NEWBASKET()
        {
            DBHelper.UpdateTableSchema<NEWBASKETUpdater>(GlobalContext.UserContext.UserDB);
        }


        [Required]
        public string AuthCode { get; set; }


        [Required]
        public Int64 InternalAcctId { get; set; }


        [Required]
        public string BasketId { get; set; }

        [Required]
        public string BasketName { get; set; }

        /// <summary>
        /// Stored in a tinyint column, as are BasketStrategy and QtyStrategy.
        /// </summary>
        [Required]
        public char BSType { get; set; }


        [Required]
        public char BasketStrategy { get; set; }

        [Required]
        public string StrategyParaText { get; set; }

        [Required]
        public int OrderMode { get; set; }

        [Required]
        public DateTime OrderTime { get; set; }

        [Required]
        public char QtyStrategy { get; set; }

        [Required]
        public DateTime Date { get; set; }

        [Required]
        public int BasketIndex { get; set; }


        private class NEWBASKETUpdater : DBPartUpdater<NEWBASKETUpdater>
        {
            static NEWBASKETUpdater()
            {
                // Starts this updater's entries in the shared, type-keyed Actions and Versions
                // tables.
                Actions[typeof(NEWBASKETUpdater)] = new List<UpdateAction>();
                Versions[typeof(NEWBASKETUpdater)] = 0;
                AddUpdateAction(typeof(NEWBASKETUpdater),
    @"CREATE TABLE NewBasket(
AuthCode VARCHAR2(100) NOT NULL,
BasketId VARCHAR2(8) NOT NULL,
BasketName VARCHAR2(20) NOT NULL,
BasketStrategy tinyint NOT NULL,
StrategyParaText VARCHAR2(50) NOT NULL,
OrderMode int NOT NULL,
OrderTime datetime NOT NULL,
InternalAcctId INT64 NOT NULL,
BSType tinyint NOT NULL,
QtyStrategy tinyint NOT NULL ,
Date datetime NOT NULL,
BasketIndex INT NOT NULL COLLATE NOCASE
);
");
            }
        }
    }
}
