using System.Collections.ObjectModel;
using Cubic.Business;
using Cubic.Wizard;

namespace Cubic.FutureUCPickedOrderWindow
{
    /// <summary>
    /// The one two-select-one order manager of the futures window and the entries it arms; a
    /// window opened again while it lives gets the same manager and entries.
    /// </summary>
    class PickedManager
    {
        private static PickedManager instance;

        public static PickedManager GetInstance(WindowBase win)
        {
            if (instance == null)
                instance = new PickedManager { Manager = new UCPickedOrderManager(win) };
            else
                instance.Manager.SetContent(win);
            return instance;
        }

        public UCPickedOrderManager Manager { get; private set; }

        public ObservableCollection<UCPickedOrderInfo> UCPickedOrderInfos { get; set; }

        public void Dispose()
        {
            Manager.Dispose();
            if (instance == this)
                instance = null;
        }
    }
}
