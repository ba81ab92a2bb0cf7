/*
 * Backs a XAML window that is tied to one account, loaded through LoadComponent instead of a
 * generated partial class. The constructor resolves the account by its internal id first and
 * throws if none exists, then loads the markup, then offers a single validation type and selects
 * it. The dependency properties for the codes, password, refresh flag and validation types all
 * bind two-way by default and share ControlBase.DefaultPropertyChangedCallback. Each has a
 * declared PropertyChangedHandler event of matching name. AccountInfo and TradePwd are plain
 * fields that call OnPropertyChanged with their own name on every set.
 */
using System.Collections.Generic;
using System.Windows;

using QuadeRia.Common.Helpers;

using Cubic.Account;
using Cubic.Wizard;

namespace Cubic.Logon
{
  public class AccountPwdValidateWindow:WindowBase
  {
    /// <summary>
    /// 验证码
    /// </summary>
    public string ValidateCode
    {
      get { return (string)GetValue(ValidateCodeProperty); }
      set { SetValue(ValidateCodeProperty, value); }
    }

    /// <summary>
    /// This event is declared next to its property. The code shown here never raises it directly.
    /// </summary>
    public event PropertyChangedHandler ValidateCodeChanged;

    // Using a DependencyProperty as the backing store for ValidateCode.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ValidateCodeProperty =
      DependencyProperty.Register("ValidateCode", typeof(string), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    /// <summary>
    /// 图片验证码
    /// </summary>
    public string IndentifyingCode
    {
      get { return (string)GetValue(IndentifyingCodeProperty); }
      set { SetValue(IndentifyingCodeProperty, value); }
    }

    public event PropertyChangedHandler IndentifyingCodeChanged;


    // Using a DependencyProperty as the backing store for IndentifyingCode.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty IndentifyingCodeProperty =
      DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    /// <summary>
    /// This is a bool toggle bound two-way like the others, and it defaults to false.
    /// </summary>
    public bool RefreshCheckCode
    {
      get { return (bool)GetValue(RefreshCheckCodeProperty); }
      set { SetValue(RefreshCheckCodeProperty, value); }
    }

    public event PropertyChangedHandler RefreshCheckCodeChanged;


    // Using a DependencyProperty as the backing store for RefreshCheckCode.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty RefreshCheckCodeProperty =
      DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    /// <summary>
    /// 验证密码
    /// </summary>
    public string ValidatePwd
    {
      get { return (string)GetValue(ValidatePwdProperty); }
      set { SetValue(ValidatePwdProperty, value); }
    }

    public event PropertyChangedHandler ValidatePwdChanged;

    // Using a DependencyProperty as the backing store for ValidatePwd.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ValidatePwdProperty =
      DependencyProperty.Register("ValidatePwd", typeof(string), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    public List<ValidateType> ValidateTypeList
    {
      get { return (List<ValidateType>)GetValue(ValidateTypeListProperty); }
      set { SetValue(ValidateTypeListProperty, value); }
    }

    public event PropertyChangedHandler ValidateTypeListChanged;

    // Using a DependencyProperty as the backing store for ValidateTypeList.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ValidateTypeListProperty =
      DependencyProperty.Register("ValidateTypeList", typeof(List<ValidateType>), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    public ValidateType SelectValidateType
    {
      get { return (ValidateType)GetValue(SelectValidateTypeProperty); }
      set { SetValue(SelectValidateTypeProperty, value); }
    }

    public event PropertyChangedHandler SelectValidateTypeChanged;

    // Using a DependencyProperty as the backing store for SelectValidateType.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty SelectValidateTypeProperty =
      DependencyProperty.Register("SelectValidateType", typeof(ValidateType), typeof(AccountPwdValidateWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

    /// <summary>
    /// This field is set once in the constructor from AccountCenter. It is never null after
    /// construction, because a missing account throws there.
    /// </summary>
    private AccountInfo accountInfo;
    /// <summary>
    /// 登录账号
    /// </summary>
    public AccountInfo AccountInfo
    {
      get
      {
        return accountInfo;
      }

      set
      {
        this.accountInfo = value;
        OnPropertyChanged("AccountInfo");
      }
    }

    private string tradePwd;
    public string TradePwd
    {
      get { return tradePwd; }
      set
      {
        this.tradePwd = value;
        OnPropertyChanged("TradePwd");
      }
    }
    #region Public Methods    

    #region 构造函数
    /// <summary>
    /// The account lookup comes before LoadComponent, so an unknown id throws ArgumentException,
    /// with the id in the message, before any XAML is loaded.
    /// </summary>
    public AccountPwdValidateWindow(long internalacctId)
    {
      AccountInfo = AccountCenter.Instance.GetAccount(internalacctId);
      if (AccountInfo == null)
      {
        throw new System.ArgumentException(string.Format("找不到指定的资金帐号：{0}", internalacctId));
      }
      // The markup is loaded from a relative URI by the helper and applied to this instance.
      System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(@"AccountPwdValidateWindow.xaml", System.UriKind.Relative));

      // The list holds one entry, value 0, and it is selected straight away, so the selector never
      // starts empty.
      ValidateTypeList = new List<ValidateType> { new ValidateType { Value = 0, Name = "简易方式" } };
      //默认登录验证方式
      SelectValidateType = ValidateTypeList[0];
    }

    #endregion

    #endregion

    #region Private Methods
    /// <summary>
    /// Acts as a predicate for login-answer items. It is true only when the item's InternalAcctId
    /// equals this window's account id.
    /// </summary>
    private bool CheckAcctId(Protocol.CubicAccountLoginANS.AccountLoginANSGroup.AccountLoginANSGroupItem x)
    {
      return AccountInfo.InternalAcctId == x.InternalAcctId;
    }
    #endregion
  }
}
