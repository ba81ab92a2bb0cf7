/*
 * Maps rows of the NewBasketDetail table, one symbol line each, with its selection flag, price
 * strategy, quantity and BasketIndex. The static constructor applies the nested updater's schema
 * to the user database before first use.
 */
using System.Collections.Generic;
using QuadeRia.Common.Database;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using Cubic.GlobalInfo;

namespace Cubic.Trade.BaseBusiness.Basket
{
    [TableName(Name = "NewBasketDetail")]
    public class NEWBASKETDETAIL:ModelBase<NEWBASKETDETAIL>
    {
        static NEWBASKETDETAIL()
        {
            DBHelper.UpdateTableSchema<NEWBASKETDETAILUpdater>(GlobalContext.UserContext.UserDB);
        }

        [Required]
        public string SymbolID { get; set; }

        /// <summary>
        /// Stored in a column declared bool.
        /// </summary>
        [Required]
        public bool Selected { get; set; }

        [Required]
        public string PriceStrategy { get; set; }

        [Required]
        public long OrderQty { get; set; }

        [Required]
        public int BasketIndex { get; set; }

        /// <summary>
        /// Registers version 0 with a single CREATE TABLE action for NewBasketDetail.
        /// </summary>
        private class NEWBASKETDETAILUpdater : DBPartUpdater<NEWBASKETDETAILUpdater>
        {
            static NEWBASKETDETAILUpdater()
            {
                Actions[typeof(NEWBASKETDETAILUpdater)] = new List<UpdateAction>();
                Versions[typeof(NEWBASKETDETAILUpdater)] = 0;
                AddUpdateAction(typeof(NEWBASKETDETAILUpdater),
    @"CREATE TABLE NewBasketDetail(
SymbolID VARCHAR2(8) NOT NULL,
Selected bool NOT NULL,
PriceStrategy VARCHAR2(2) NOT NULL,
OrderQty long NOT NULL,
BasketIndex INT NOT NULL COLLATE NOCASE
);
");
            }
        }
    }
}
