using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cubic.Business;
using Cubic.Wizard;

namespace Cubic.StockUCPickedOrderWindow
{
    /// <summary>
    /// The either-or order manager of one mode (stock or credit), shared by the windows of that
    /// mode with the rows it watches; the window that asked last gets the confirmations.
    /// </summary>
    internal class PickedManager
    {
        private static readonly Dictionary<bool, PickedManager> instances = new Dictionary<bool, PickedManager>();

        private readonly bool isCredit;

        public UCPickedOrderManager Manager { get; private set; }

        public ObservableCollection<UCPickedOrderInfo> UCPickedOrderInfos { get; set; }

        private PickedManager(WindowBase win, bool isCredit)
        {
            this.isCredit = isCredit;
            Manager = new UCPickedOrderManager(win);
        }

        public static PickedManager GetInstance(WindowBase win, bool isCredit)
        {
            PickedManager manager;
            if (instances.TryGetValue(isCredit, out manager))
                manager.Manager.SetContent(win);
            else
                instances[isCredit] = manager = new PickedManager(win, isCredit);
            return manager;
        }

        /// <summary>
        /// Stops every group and drops the shared instance of the mode.
        /// </summary>
        public void Dispose()
        {
            Manager.Dispose();
            instances.Remove(isCredit);
        }
    }
}
