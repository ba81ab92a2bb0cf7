using System.Collections.ObjectModel;

namespace Cubic.AccountManage
{
    using Cubic.Connection;
    /// <summary>
    /// 附加账户列表
    /// </summary>
    public class AttachAccts : ObservableCollection<AccountInfo> 
    {       
    }


}
