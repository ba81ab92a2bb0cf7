/*
 * Chooses WPF cell templates for account, margin and commission rows from their single-character
 * flags, and backs a dialog that changes an account's trade or fund password. Each of the five
 * DataTemplateSelector classes returns one of its three settable templates. An AddOrUpdate flag of
 * 'A' or 'U' picks EditTemplate, except in VaildateTemplate, which needs 'A'. FeeType,
 * AcctAttribute or the user's client type decide whether a cell is blanked with NullTemplate.
 * UpdateTradePassword exposes its inputs as dependency properties bound two-way to its loaded
 * XAML, checks them in a fixed order inside UpdateTradePasswordCommand, then sends a
 * SETAccountPwdREQ through RequestCenter and closes on success. PasswordTypes supplies the two
 * password kinds whose Code becomes the request's ActionFlag.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Protocol;
using Timing = System.Threading.Timer;
using Cubic.Connection;
using System.Windows.Threading;
using Cubic.GlobalInfo;
using QUABETRO;
using Cubic.CommonComponents;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 账户代码模板选择器
    /// </summary>
    public class AmtTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }


        /// <summary>
        /// Returns TxtTemplate for a null item, NullTemplate when FeeType is '0', EditTemplate when
        /// AddOrUpdate is 'A' or 'U', and TxtTemplate otherwise. The FeeType test runs first, so a
        /// row with FeeType '0' never gets the edit template, even with AddOrUpdate 'A'.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return TxtTemplate;
            }
            // Only FutureMargin and Commision items are converted to IAccount here; both carry the
            // FeeType and AddOrUpdate flags read below.
            IAccount iac = null;
            if (item is FutureMargin)
            {
                iac = item as FutureMargin;
            }
            else if (item is Commision)
            {
                iac = item as Commision;
            }
            char feeType = iac.FeeType;
            
            // Mirror of RateTemplate, which blanks on '1'. For a row with FeeType '1' and
            // AddOrUpdate 'A', this selector returns EditTemplate while RateTemplate returns
            // NullTemplate.
            if (feeType.Equals('0'))
            {
                return NullTemplate;
            }
            char addOrUpdate = iac.AddOrUpdate;
            if (addOrUpdate.Equals('A') || (iac).AddOrUpdate.Equals('U'))
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }
        }
    }
    /// <summary>
    /// 账户代码模板选择器
    /// </summary>
    public class RateTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }


        /// <summary>
        /// Same decision chain as AmtTemplate except that the blanking FeeType is '1'. A null item
        /// still gives TxtTemplate, and any other FeeType falls through to the AddOrUpdate test.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return TxtTemplate;
            }
            IAccount iac = null;
            if (item is FutureMargin)
            {
                iac = item as FutureMargin;
            }
            else if (item is Commision)
            {
                iac = item as Commision;
            }
            char feeType = iac.FeeType;
            if (feeType.Equals('1'))
            {
                return NullTemplate;
            }
            char addOrUpdate = iac.AddOrUpdate;
            if (addOrUpdate.Equals('A') || (iac).AddOrUpdate.Equals('U'))
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }
        }
    }

    public class CreditTemplate : DataTemplateSelector
    {
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }

        /// <summary>
        /// Unlike the fee selectors, a null item gives NullTemplate here. The cell shows only when
        /// AcctAttribute is 'C' or 'O' or the current user's ClientType is 4. For example,
        /// AcctAttribute 'P' with ClientType 4 and AddOrUpdate 'U' yields EditTemplate, while the
        /// same row with ClientType 1 yields NullTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return NullTemplate;
            }
            AccountInfo ac = item as AccountInfo;
            if (ac.AcctAttribute == 'C' || ac.AcctAttribute == 'O' 
                || GlobalContext.UserContext.ClientType == 4)
            {
                if (ac.AddOrUpdate == 'A' || ac.AddOrUpdate == 'U')
                {
                    return EditTemplate;
                }
                else
                {
                    return TxtTemplate;
                }
            }
            else
            {
                return NullTemplate;
            }
        }
    }

    public class OkCancelTemplate : DataTemplateSelector
    {
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate TxtTemplate { get; set; }

        /// <summary>
        /// Picks EditTemplate for 'A' or 'U' and TxtTemplate for any other flag value, including
        /// the default char. NullTemplate is used only for a null item.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return NullTemplate;
            }
            IAccount ia = item as IAccount;

            if (ia.AddOrUpdate == 'A' || ia.AddOrUpdate == 'U')
             
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }
        }
    }

    public class VaildateTemplate : DataTemplateSelector
    {
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate TxtTemplate { get; set; }

        /// <summary>
        /// Stricter than OkCancelTemplate: only 'A' gives EditTemplate, so a row whose flag is 'U'
        /// shows TxtTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return NullTemplate;
            }
            IAccount ia = item as IAccount;

            if (ia.AddOrUpdate == 'A')
             
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }
        }
    }
     /// <summary>
     /// Password-change dialog whose bindable properties hold the values entered in its XAML. All
     /// of them are registered to bind two-way by default, so bound controls write straight back
     /// into them. MyAccountInfo must be set before the command runs, because its ExchID,
     /// InternalAcctID and RegID go into the request.
     /// </summary>
     public class UpdateTradePassword : WindowBase
    {
        #region Private Field

        #region MyAccountInfo

        /// <summary>
        /// MyAccountInfo Dependency Property
        /// </summary>
        public static readonly DependencyProperty MyAccountInfoProperty =
            DependencyProperty.Register(
                "MyAccountInfo",
                typeof(AccountInfo),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        #endregion
       
        #region NewPassword

        /// <summary>
        /// NewPassword Dependency Property
        /// </summary>
        public static readonly DependencyProperty NewPasswordProperty =
            DependencyProperty.Register(
                "NewPassword",
                typeof(string),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        #endregion 

      #region ConfirmPasswd

        /// <summary>
        /// ConfirmPasswd Dependency Property
        /// </summary>
        public static readonly DependencyProperty ConfirmPasswdProperty =
            DependencyProperty.Register(
                "ConfirmPasswd",
                typeof(string),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        #endregion
#region OldPassword

        /// <summary>
        /// OldPassword Dependency Property
        /// </summary>
        public static readonly DependencyProperty OldPasswordProperty =
            DependencyProperty.Register(
                "OldPassword",
                typeof(string),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        #endregion

        #region MyPasswordTypes

        /// <summary>
        /// MyPasswordTypes Dependency Property
        /// </summary>
        public static readonly DependencyProperty MyPasswordTypesProperty =
            DependencyProperty.Register(
                "MyPasswordTypes",
                typeof(PasswordTypes),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        #endregion

        #region SelectedPasswordType

        /// <summary>
        /// SelectedPasswordType Dependency Property
        /// </summary>
        public static readonly DependencyProperty SelectedPasswordTypeProperty =
            DependencyProperty.Register(
                "SelectedPasswordType",
                typeof(PasswordType),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        #endregion
        #region ValidateCode

        /// <summary>
        /// ValidateCode Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValidateCodeProperty =
            DependencyProperty.Register(
                "ValidateCode",
                typeof(string),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        #endregion

        #region IndentifyingCode

        /// <summary>
        /// IndentifyingCode Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndentifyingCodeProperty =
            DependencyProperty.Register(
                "IndentifyingCode",
                typeof(string),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        #endregion

        #region RefreshCheckCode

        /// <summary>
        /// RefreshCheckCode Dependency Property
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty =
            DependencyProperty.Register(
                "RefreshCheckCode",
                typeof(bool),
                typeof(UpdateTradePassword),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        #endregion
        #endregion

        /// <summary>
        /// Read only when the command builds the request; it identifies the account whose password
        /// changes.
        /// </summary>
        public AccountInfo MyAccountInfo
        {
            get { return (AccountInfo)GetValue(MyAccountInfoProperty); }
            set
            {
                SetValue(MyAccountInfoProperty, value);
            }
        }
        public string NewPassword
        {
            get { return (string)GetValue(NewPasswordProperty); }
            set { SetValue(NewPasswordProperty, value); }
        }
        /// <summary>
        /// ConfirmPasswd, ValidateCode, IndentifyingCode and RefreshCheckCode are the only
        /// properties registered with ControlBase.DefaultPropertyChangedCallback. Each of them has
        /// a matching ...Changed event declared beside it.
        /// </summary>
        public string ConfirmPasswd
        {
            get { return (string)GetValue(ConfirmPasswdProperty); }
            set { SetValue(ConfirmPasswdProperty, value); }
        }
        public event PropertyChangedHandler ConfirmPasswdChanged;
        public string OldPassword
        {
            get { return (string)GetValue(OldPasswordProperty); }
            set { SetValue(OldPasswordProperty, value); }
        }
        public PasswordTypes MyPasswordTypes
        {
            get { return (PasswordTypes)GetValue(MyPasswordTypesProperty); }
            set { SetValue(MyPasswordTypesProperty, value); }
        }
        /// <summary>
        /// Null until the user picks an entry; the command then falls back to MyPasswordTypes[0].
        /// </summary>
        public PasswordType SelectedPasswordType
        {
            get { return (PasswordType)GetValue(SelectedPasswordTypeProperty); }
            set { SetValue(SelectedPasswordTypeProperty, value); }
        }
        /// <summary>
        /// Compared with IndentifyingCode, ignoring case, before any request is sent, and emptied
        /// after a failed request.
        /// </summary>
        public string ValidateCode
        {
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }
        public event PropertyChangedHandler ValidateCodeChanged;
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }
        public event PropertyChangedHandler IndentifyingCodeChanged;
        /// <summary>
        /// Pulsed true then false by the command. A dependency property reports a change only when
        /// its value differs, so resetting to false lets every later pulse register again.
        /// </summary>
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }
        public event PropertyChangedHandler RefreshCheckCodeChanged;
        /// <summary>
        /// The XAML must be loaded first, because the named oldPasswd control exists only
        /// afterwards. GetElementByName uses it here for focus and later in the command to read
        /// password lengths.
        /// </summary>
        public UpdateTradePassword()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("UpdateTradePassword.xaml", UriKind.Relative));
            MyPasswordTypes = PasswordTypes.GetPasswordTypes();
            GetElementByName<PasswordControl>("oldPasswd").Focus();
        }
        /// <summary>
        /// Each read builds a new ControlCommand. The action stops at the first failed check, in
        /// this order: empty old, new and confirm values; fewer than six characters in the
        /// oldPasswd, newPasswd or confirmPasswd control; new differing from confirm; wrong
        /// verification code. Only after all of them pass is the request built and sent.
        /// </summary>
        public IControlCommand UpdateTradePasswordCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {       
                    if (string.IsNullOrWhiteSpace(OldPassword))
                    {
                        MessageBox.Show("请输入原密码", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                       
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(NewPassword))
                    {
                        MessageBox.Show("请输入新密码", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(ConfirmPasswd))
                    {
                        MessageBox.Show("请输入确认密码", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    // Lengths come from the named PasswordControl's Password text, not from the
                    // bound properties tested above. A five-character entry is rejected here even
                    // though it passed the whitespace test.
                    if (GetElementByName<PasswordControl>("oldPasswd").Password.Length < 6)
                    {
                        MessageBox.Show("原始密码不能少于六位", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    if (GetElementByName<PasswordControl>("newPasswd").Password.Length < 6)
                    {
                        MessageBox.Show("新密码不能少于六位", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    if (GetElementByName<PasswordControl>("confirmPasswd").Password.Length < 6)
                    {
                        MessageBox.Show("确认密码不能少于六位", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    // C# string inequality is ordinal, so any difference in case or whitespace
                    // between the bound values counts as a mismatch.
                    if (NewPassword != ConfirmPasswd)
                    {
                        MessageBox.Show("新密码和确认密码不匹配", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    // string.Compare with ignoreCase true, so an entry of "aB3d" against "AB3D"
                    // passes. An empty or whitespace entry fails whatever ValidateCode holds.
                    if (string.IsNullOrWhiteSpace(IndentifyingCode) || string.Compare(IndentifyingCode, ValidateCode, true) != 0)
                    {
                        MessageBox.Show("验证码输入错误！", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        // Pulse the refresh flag; the entered code values are left as they are,
                        // unlike after a failed request.
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        return;
                    }
                    var _request = new SETAccountPwdREQ();
                    // With no type picked, the first type (trade password) is changed.
                    _request.ActionFlag = (SelectedPasswordType ?? MyPasswordTypes[0]).Code;
                    _request.ExchID = MyAccountInfo.ExchID;
                    _request.InternalAcctId = MyAccountInfo.InternalAcctID;
                    // Each bound password value goes to the AES util's Decrypt, and the result
                    // goes to the MD5 util's Encrypt. That output, cast to StringField, is what
                    // the request carries, and old and new passwords go through the same two
                    // steps.
                    var encryption = Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.MD5);
                    var rsa=Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES);
                    _request.NewPassword = (StringField)(encryption.Encrypt(rsa.Decrypt(NewPassword)));
                    _request.OldPassword = (StringField)(encryption.Encrypt(rsa.Decrypt(OldPassword)));
                    _request.RegID = MyAccountInfo.RegID;
                    try
                    {
                        // Sent with the long timeout. The success message and Close run only if
                        // Request returns without throwing. Only RequestException is caught, so
                        // any other exception propagates out of this action.
                        RequestCenter.ReqCenter.Request(_request, Cubic.Connection.Timeout.Long);
                        System.Windows.MessageBox.Show("修改密码成功", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        Close();
                    }
                    catch (RequestException rex)
                    {
                        // On a failed request the dialog stays open and shows the server's
                        // ErrorMessage. ValidateCode is emptied, so a later attempt with a
                        // non-empty code fails the code check until ValidateCode is set again.
                        System.Windows.MessageBox.Show("修改密码失败:"+rex.ErrorMessage, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                        ValidateCode = string.Empty;
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                    }

                });
            }
        }


        /// <summary>
        /// Closes the window without sending any request.
        /// </summary>
        protected override void OnCancel()
        {
            this.Close();
        }
    }

     /// <summary>
     /// Ordered list of password kinds; index 0 is the fallback the command uses when nothing is
     /// selected.
     /// </summary>
     public class PasswordTypes : System.Collections.ObjectModel.ObservableCollection<PasswordType>
     {
         /// <summary>
         /// Builds a fresh collection on each call: code '0' for the trade password and '1' for the
         /// fund password. The chosen Code becomes the request's ActionFlag.
         /// </summary>
         public static PasswordTypes GetPasswordTypes()
         {
             PasswordTypes passwordTypes = new PasswordTypes()
             {
                 new PasswordType(){ Code='0',Name="交易密码"},
                 new PasswordType(){ Code='1',Name="资金密码"}
             };
             return passwordTypes;
         }
     }
     /// <summary>
     /// Code is the single character sent as ActionFlag; Name is the label text for the choice.
     /// </summary>
     public class PasswordType
     {
         public char Code { get; set; }
         public string Name { get; set; }

     }

}
