/*
 * Declares operation modes Null (0) through Move (4) and the IAccount flags read by the account
 * template selectors.
 */
using System;
using System.Windows.Controls;
using Protocol;

namespace Cubic.AccountManage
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
