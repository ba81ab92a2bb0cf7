/*
 * Window listing the day's completed baskets, kept as a single instance through a static field
 * that GetBatchQuery fills and OnDispose clears.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.Trade.BaseBusiness.Basket;
using Cubic.Wizard;

namespace Cubic.BusinessDialog
{
    /// <summary>
    /// The completed baskets of the day (BasketGroup.FullKnockBasketTabList). One window at a time:
    /// GetBatchQuery hands back the open one.
    /// </summary>
    public class BatchQuery : WindowBase
    {
        private static BatchQuery opened;

        public BatchQuery()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BatchQuery.xaml", UriKind.Relative));
        }

        public static BatchQuery GetBatchQuery()
        {
            if (opened == null)
            {
                opened = new BatchQuery();
            }
            return opened;
        }

        public ObservableCollection<CompleteBasket> Items
        {
            // Returns the basket manager's collection itself rather than a copy.
            get { return BasketManager.BasketGroup.FullKnockBasketTabList; }
        }

        public override void OnDispose()
        {
            // Only the registered instance clears the field, so the next GetBatchQuery call
            // creates a new window.
            if (opened == this) opened = null;
            base.OnDispose();
        }
    }
}
