using System.Collections.ObjectModel;

namespace Cubic.AccountManage
{
    using BLToolkit.Mapping;
    using Cubic.Connection;
    using Cubic.CommonComponents.DBOracle;
    /// <summary>
    /// 附加账户列表
    /// </summary>
    public class AttachAccts : ObservableCollection<AccountInfo> 
    {       
    }


}
