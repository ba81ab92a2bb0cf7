using System;
using System.Windows.Controls;
using Almedor.AccountManage.Protocol;
using Protocol;

namespace Almedor.AccountManage
{
    public enum OperationMode
    {
        Null=0,
        Add,
        Update ,
        Delete,
        Move ,
    
    }
  public interface IAccount
    {
      char AddOrUpdate { get; set; }
      char ValueType { get; set; }
      char FeeType { get; set; }

    }
}
