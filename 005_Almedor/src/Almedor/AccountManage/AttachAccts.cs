using System.Collections.ObjectModel;

namespace Almedor.AccountManage
{
    using BLToolkit.Mapping;
    using Almedor.Connection;
    using Almedor.CommonComponents.DBOracle;
    /// <summary>
    /// 附加账户列表
    /// </summary>
    public class AttachAccts : ObservableCollection<AccountInfo> 
    {       
    }


}
