/*
 * Holds LoginClientAccount items in an observable list that notifies bound views of changes.
 */
using System.Collections.ObjectModel;
using Cubic.AccountManage;

namespace Cubic.AuthcodeManagement
{
    public class AttachAccts : ObservableCollection<LoginClientAccount>
    {
        public AttachAccts()
            : base()
        {
            
        }
    }
}
