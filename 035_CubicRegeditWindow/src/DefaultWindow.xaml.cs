/*
 * Window for viewing and changing the logged-in account's registration details and for changing
 * its login password. On first activation it fetches the current details with QRYLoginRegisterREQ
 * into dependency properties that bind two-way by default, and reads the check-code display type
 * from the global UI config. OnSure validates the contact fields and sends SETLoginRegisterREQ
 * with update flag '2'. PwdSureCommand validates the three password fields and the typed check
 * code, then sends the same request type with flag '3'; on success it passes the new password to
 * the user context and the connection center. A failed validation shows a message box and returns
 * before any request is sent.
 */
namespace Cubic.RegeditWindow
{
	/// <summary>
	/// DefaultWindow.xaml 的交互逻辑
	/// </summary>
	public class DefaultWindow : Wizard.WindowBase
	{
        /// <summary>
        /// 构造函数
        /// </summary>
        public DefaultWindow()
		{
			// The markup is loaded at run time from DefaultWindow.xaml, using a relative URI built
			// by XamlHelper.GetRelativeUri.
			System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("DefaultWindow.xaml", System.UriKind.Relative));
		}

        /// <summary>
        /// 首次激活时
        /// </summary>
        protected override void OnFirstActived()
        {
            // The base handling runs first, then the details are loaded, and only then is the
            // config read, so DisplayMode is set after the fields are filled.
            base.OnFirstActived();
            // Request returns the reply directly, so the window waits here for the query, bounded
            // by Timeout.Short, before going on.
            GetQRYLoginRegisterREQ();
            //获取UI配置参数
            Config.Parameter.ControlPara uiPara;
            Config.ConfigTool.GetNodeInGloabalParaConfig<Config.Parameter.ControlPara>(out uiPara);
            // A null config node or a blank CheckCodeType leaves DisplayMode at its registered
            // default of "1".
            if (uiPara != null && !string.IsNullOrWhiteSpace(uiPara.CheckCodeType))
            {
                DisplayMode = uiPara.CheckCodeType;
            }
        }


        /// <summary>
        /// 授权码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty AuthCodeProperty
            = System.Windows.DependencyProperty.Register(
            "AuthCode",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Both requests take the auth code from GlobalContext.UserContext, not from this property.
        /// </summary>
        public string AuthCode
        {
            get { return (string)GetValue(AuthCodeProperty); }
            set { SetValue(AuthCodeProperty, value); }
        }

        public event Wizard.PropertyChangedHandler AuthCodeChanged;



        /// <summary>
        /// 登录帐户属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty LoginIDProperty
            = System.Windows.DependencyProperty.Register(
            "LoginID",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is filled from the query reply and sent back unchanged in both the registration and
        /// the password requests.
        /// </summary>
        public string LoginID
        {
            get { return (string)GetValue(LoginIDProperty); }
            set { SetValue(LoginIDProperty, value); }
        }

        public event Wizard.PropertyChangedHandler LoginIDChanged;



        /// <summary>
        /// 原登录密码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty LoginPwdProperty
            = System.Windows.DependencyProperty.Register(
            "LoginPwd",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This holds encrypted text. The length checks decrypt it with the AES util first, and the
        /// password request sends it as it is held.
        /// </summary>
        public string LoginPwd
        {
            get { return (string)GetValue(LoginPwdProperty); }
            set { SetValue(LoginPwdProperty, value); }
        }

        public event Wizard.PropertyChangedHandler LoginPwdChanged;


        /// <summary>
        /// 新登录密码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty LoginNewPwdProperty
            = System.Windows.DependencyProperty.Register(
            "LoginNewPwd",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// After a successful change this value, still in its held form, is copied into the user
        /// context and given to the connection center.
        /// </summary>
        public string LoginNewPwd
        {
            get { return (string)GetValue(LoginNewPwdProperty); }
            set { SetValue(LoginNewPwdProperty, value); }
        }

        public event Wizard.PropertyChangedHandler LoginNewPwdChanged;



        /// <summary>
        /// 确认登录密码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty SureLoginPwdProperty
            = System.Windows.DependencyProperty.Register(
            "SureLoginPwd",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This value is only checked for length and compared with LoginNewPwd; it is never sent.
        /// </summary>
        public string SureLoginPwd
        {
            get { return (string)GetValue(SureLoginPwdProperty); }
            set { SetValue(SureLoginPwdProperty, value); }
        }

        public event Wizard.PropertyChangedHandler SureLoginPwdChanged;


        /// <summary>
        /// 密码提示问题属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty LoginQuestionProperty
            = System.Windows.DependencyProperty.Register(
            "LoginQuestion",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is filled from the query reply; neither request sends it.
        /// </summary>
        public string LoginQuestion
        {
            get { return (string)GetValue(LoginQuestionProperty); }
            set { SetValue(LoginQuestionProperty, value); }
        }

        public event Wizard.PropertyChangedHandler LoginQuestionChanged;



        /// <summary>
        /// 密码提示问题回答属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty LoginAnswerProperty
            = System.Windows.DependencyProperty.Register(
            "LoginAnswer",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        public string LoginAnswer
        {
            get { return (string)GetValue(LoginAnswerProperty); }
            set { SetValue(LoginAnswerProperty, value); }
        }

        public event Wizard.PropertyChangedHandler LoginAnswerChanged;



        /// <summary>
        /// E-mail属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty EmailProperty
            = System.Windows.DependencyProperty.Register(
            "Email",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        public string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }

        public event Wizard.PropertyChangedHandler EmailChanged;



        /// <summary>
        /// 手机号属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty MobilePhoneProperty
            = System.Windows.DependencyProperty.Register(
            "MobilePhone",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        public string MobilePhone
        {
            get { return (string)GetValue(MobilePhoneProperty); }
            set { SetValue(MobilePhoneProperty, value); }
        }

        public event Wizard.PropertyChangedHandler MobilePhoneChanged;



        /// <summary>
        /// 电话号码前缀属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty PreTelephoneProperty
            = System.Windows.DependencyProperty.Register(
            "PreTelephone",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is the area code. Before sending it is joined to Telephone as "area+number", and
        /// the query splits that form back apart.
        /// </summary>
        public string PreTelephone
        {
            get { return (string)GetValue(PreTelephoneProperty); }
            set { SetValue(PreTelephoneProperty, value); }
        }

        public event Wizard.PropertyChangedHandler PreTelephoneChanged;



        /// <summary>
        /// 电话号码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty TelephoneProperty
            = System.Windows.DependencyProperty.Register(
            "Telephone",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        public string Telephone
        {
            get { return (string)GetValue(TelephoneProperty); }
            set { SetValue(TelephoneProperty, value); }
        }

        public event Wizard.PropertyChangedHandler TelephoneChanged;



        /// <summary>
        /// 预留信息属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty PreReserveMsgProperty
            = System.Windows.DependencyProperty.Register(
            "PreReserveMsg",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Like Address, this is limited in OnSure to 100 as measured by GetStringByteLength.
        /// </summary>
        public string PreReserveMsg
        {
            get { return (string)GetValue(PreReserveMsgProperty); }
            set { SetValue(PreReserveMsgProperty, value); }
        }

        public event Wizard.PropertyChangedHandler PreReserveMsgChanged;



        /// <summary>
        /// 通信地址属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddressProperty
            = System.Windows.DependencyProperty.Register(
            "Address",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public event Wizard.PropertyChangedHandler AddressChanged;


        /// <summary>
        /// 更新标志属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty UpdateFlagProperty
            = System.Windows.DependencyProperty.Register(
            "UpdateFlag",
            typeof(char),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata('0',
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The requests set their own flag ('2' for details, '3' for the password) rather than
        /// reading this property.
        /// </summary>
        public char UpdateFlag
        {
            get { return (char)GetValue(UpdateFlagProperty); }
            set { SetValue(UpdateFlagProperty, value); }
        }

        public event Wizard.PropertyChangedHandler UpdateFlagChanged;


        /// <summary>
        /// 验证码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValidateCodeProperty
            = System.Windows.DependencyProperty.Register(
            "ValidateCode",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is the expected check code. It is compared case-insensitively with IndentifyingCode
        /// and set to empty after every failed password validation.
        /// </summary>
        public string ValidateCode
        {
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }

        public event Wizard.PropertyChangedHandler ValidateCodeChanged;



        /// <summary>
        /// 输入验证码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty IndentifyingCodeProperty
            = System.Windows.DependencyProperty.Register(
            "IndentifyingCode",
            typeof(string),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is the check code as typed by the user.
        /// </summary>
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }

        public event Wizard.PropertyChangedHandler IndentifyingCodeChanged;

        /// <summary>
        /// 刷新验证码属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty RefreshCheckCodeProperty
            = System.Windows.DependencyProperty.Register(
            "RefreshCheckCode",
            typeof(bool),
            typeof(DefaultWindow),
            new System.Windows.FrameworkPropertyMetadata(false,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.Journal,
                Wizard.ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// This is used as a pulse. Setting it true and then false raises two change notifications
        /// and leaves it false, so the next failure can pulse it again. Setting it to a value it
        /// already holds would raise no notification.
        /// </summary>
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }

        public event Wizard.PropertyChangedHandler RefreshCheckCodeChanged;


        #region 验证码类型
        /// <summary>
        /// 验证码类型访问
        /// </summary>
        public static readonly System.Windows.DependencyProperty DisplayModeProperty
            = System.Windows.DependencyProperty.Register(
                "DisplayMode",
                typeof(string),
                typeof(DefaultWindow),
                new System.Windows.FrameworkPropertyMetadata("1",
                    System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    System.Windows.FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Unlike the other properties, this one is registered without
        /// Wizard.ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        #endregion 验证码类型

        #region 注册信息修改
        /// <summary>
        /// 注册信息修改
        /// </summary>
        protected override void OnSure()
        {
            // The checks run in a fixed order: email required, email form, mobile required, mobile
            // form, then the optional area code and number, and finally the two length limits. The
            // first failure is the only one reported.
            if (string.IsNullOrWhiteSpace(Email))
            {
                System.Windows.MessageBox.Show("请填写Email！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            if (!System.Text.RegularExpressions.Regex.IsMatch(Email, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$"))
            {
                System.Windows.MessageBox.Show("请输入正确邮箱地址！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            if (string.IsNullOrWhiteSpace(MobilePhone))
            {
                System.Windows.MessageBox.Show("请填写手机号！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            // The pattern allows an optional +86 or 86, then either 13 followed by nine digits or
            // one of the listed three-digit prefixes followed by eight digits. It is anchored only
            // at the start, so characters after the matched digits are not checked.
            if (!System.Text.RegularExpressions.Regex.IsMatch(MobilePhone, @"^((\+86)|(86))?((13\d{9})|(150|151|152|153|155|156|157|158|159|180|182|185|186|187|188|189|147)\d{8})"))
            {
                System.Windows.MessageBox.Show("手机号输入不正确！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return;
            }
            if (!string.IsNullOrWhiteSpace(PreTelephone))
            {
                // The listed three-digit codes match anywhere in the text, while the 0[3-9]xx form
                // must start the text. For example, "010" passes through the first branch and
                // "0571" through the second.
                if (!System.Text.RegularExpressions.Regex.IsMatch(PreTelephone, @"(010|021|022|023|024|025|027|028|029)|(^0[3-9]\d{2})"))
                {
                    System.Windows.MessageBox.Show("固定区号填写不正确", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return;
                }
            }
            if (!string.IsNullOrWhiteSpace(Telephone))
            {
                // The pattern is unanchored, so any text that contains seven consecutive digits
                // passes; both "1234567" and "12345678" match.
                if (!System.Text.RegularExpressions.Regex.IsMatch(Telephone, @"\d{7,8}"))
                {
                   System.Windows.MessageBox.Show("固定电话格式不对！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                   return;
                }
            }
            int iLength = 100;
            // The limit applies to the value GetStringByteLength returns, and a value of exactly
            // 100 passes.
            int PreAddressLength = QuadeRia.Common.Utils.Functions.GetStringByteLength(Address);
            if (PreAddressLength > iLength)
            {
                System.Windows.MessageBox.Show("通讯地址长度超过了" + iLength.ToString() + "个字符长度！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;

            }
            int iLength2 = 100;
            int PreReserveMsgLength = QuadeRia.Common.Utils.Functions.GetStringByteLength(PreReserveMsg);
            if (PreReserveMsgLength > iLength2)
            {
                System.Windows.MessageBox.Show("预留信息长度超过了" + iLength2.ToString() + "个字符长度！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;

            }

            Protocol.SETLoginRegisterREQ SETLoginRegisterREQ = new Protocol.SETLoginRegisterREQ();
            SETLoginRegisterREQ.AuthCode = Cubic.GlobalInfo.GlobalContext.UserContext.AuthCode;
            SETLoginRegisterREQ.LoginID = LoginID;
            SETLoginRegisterREQ.Email = Email;
            SETLoginRegisterREQ.MobilePhone = MobilePhone;
            // The result is "010+12345678" for area "010" and number "12345678". An empty area
            // code gives "+12345678", and both fields empty give "+".
            SETLoginRegisterREQ.Telephone = string.Format("{0}+{1}", PreTelephone, Telephone);
            SETLoginRegisterREQ.Address = Address;
            SETLoginRegisterREQ.PreReserveMsg = PreReserveMsg;
            // Flag '2' goes with the contact details only; the password fields are left unset in
            // this request.
            SETLoginRegisterREQ.UpdateFlag = '2';
            Protocol.BizAckMsg BizAckMsg = null;
            try
            {
                // On an exception, BizAckMsg stays null, so only the failure box is shown. A reply
                // that is not a BizAckMsg also becomes null, and then no message is shown at all.
                BizAckMsg = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(SETLoginRegisterREQ, Cubic.Connection.Timeout.Short) as Protocol.BizAckMsg;
            }
            catch (System.Exception)
            {
                System.Windows.MessageBox.Show("保存失败！", "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            if (BizAckMsg != null)
            {
                // A success message appears only when ResponseFailed returns false; otherwise the
                // reply's own error text is shown.
                if (!Cubic.Connection.ConnectionHelper.ResponseFailed(BizAckMsg))
                {
                    System.Windows.MessageBox.Show("保存成功！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
                else
                {
                    System.Windows.MessageBox.Show(BizAckMsg.ErrorMessage.ErrMsg, "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
            }
        }
        #endregion 注册信息修改

        #region 密码修改
        /// <summary>
        /// 修改密码设置
        /// </summary>
        public Wizard.IControlCommand PwdSureCommand
        {
            get
            {
                // A new command object is built on every read of this property; the checks run
                // only when it executes.
                return new Wizard.ControlCommand((x) =>
                {
                    // Each of the old, new and confirm passwords is checked first for blank and
                    // then for a decrypted length of at least 6. After that the new and confirm
                    // values are compared, and the check code is checked last.
                    if (string.IsNullOrWhiteSpace(LoginPwd))
                    {
                        System.Windows.MessageBox.Show("原密码不能为空！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        // The check code is refreshed and ValidateCode is cleared on every
                        // validation failure, so the user has to enter a fresh code each time.
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    // The length is that of the decrypted text, so a plain password "12345" is
                    // rejected and "123456" passes.
                    if (Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Decrypt(LoginPwd).Length < 6)
                    {
                        System.Windows.MessageBox.Show("原密码不能小于6位！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(LoginNewPwd))
                    {
                        System.Windows.MessageBox.Show("新密码为空！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Decrypt(LoginNewPwd).Length < 6)
                    {
                        System.Windows.MessageBox.Show("新密码不能小于6位！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(SureLoginPwd))
                    {
                        System.Windows.MessageBox.Show("确认密码为空！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Decrypt(SureLoginPwd).Length < 6)
                    {
                        System.Windows.MessageBox.Show("确认密码不能小于6位！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    // This compares the two held strings exactly, case-sensitively, without
                    // decrypting them.
                    if (!LoginNewPwd.Equals(SureLoginPwd))
                    {
                        System.Windows.MessageBox.Show("确认密码与新密码不一致！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }


                    // A blank typed code is always rejected. Otherwise the comparison ignores
                    // case, so "AbC1" matches "abc1".
                    if (string.IsNullOrWhiteSpace(IndentifyingCode) || string.Compare(IndentifyingCode, ValidateCode, true) != 0)
                    {
                        System.Windows.MessageBox.Show("验证码输入错误！", "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        RefreshCheckCode = true; RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    // Flag '3' goes with the old and new passwords; the contact fields are left
                    // unset in this request.
                    Protocol.SETLoginRegisterREQ SETLoginRegisterREQ = new Protocol.SETLoginRegisterREQ();
                    SETLoginRegisterREQ.AuthCode = Cubic.GlobalInfo.GlobalContext.UserContext.AuthCode;
                    SETLoginRegisterREQ.LoginID = LoginID;
                    SETLoginRegisterREQ.LoginPwd = LoginPwd;
                    SETLoginRegisterREQ.NewPassword = LoginNewPwd;
                    SETLoginRegisterREQ.UpdateFlag = '3';
                    Protocol.BizAckMsg BizAckMsg = null;
                    try
                    {
                        BizAckMsg = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(SETLoginRegisterREQ, Cubic.Connection.Timeout.Short) as Protocol.BizAckMsg;
                    }
                    catch (System.Exception PObjException)
                    {
                        // A request error shows the exception text but, unlike a validation
                        // failure, leaves the check code and RefreshCheckCode as they are.
                        System.Windows.MessageBox.Show(PObjException.Message, "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    }
                    if (BizAckMsg != null)
                    {
                        if (!Cubic.Connection.ConnectionHelper.ResponseFailed(BizAckMsg))
                        {
                            // The user context and the connection center are updated only after
                            // the server accepts the change, and both receive the new password in
                            // its held form.
                            Cubic.GlobalInfo.GlobalContext.UserContext.LoginPwd = SETLoginRegisterREQ.NewPassword;
                            Cubic.Connection.ConnectionCenter.ConnCenter.SetPassword(SETLoginRegisterREQ.NewPassword);
                            System.Windows.MessageBox.Show("保存成功！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                          
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(BizAckMsg.ErrorMessage.ErrMsg, "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        }
                    }


                });
            }
        }
        #endregion 密码修改

        #region 取消窗体
        public Wizard.IControlCommand CancelButtonCommand
        {
            get
            {
                return new Wizard.ControlCommand((x) =>
                {
                    // Close is called with no check for unsaved edits.
                    Close();
                });
            }
        }
        #endregion 取消窗体

        /// <summary>
        /// 获取登录注册信息
        /// </summary>
        private void GetQRYLoginRegisterREQ()
        {
            // This query goes through Business.BusinessCenter.RequestCenter, while the save
            // requests use Cubic.GlobalInfo.RequestCenter.ReqCenter. A null reply, or one of
            // another type, leaves every property unchanged.
            Protocol.QRYLoginRegisterANS BusinessReply = Business.BusinessCenter.RequestCenter.Request(new Protocol.QRYLoginRegisterREQ(), Cubic.Connection.Timeout.Short) as Protocol.QRYLoginRegisterANS;
            if (BusinessReply != null)
            {
                LoginID = BusinessReply.LoginID;
                Email = BusinessReply.Email;
                MobilePhone = BusinessReply.MobilePhone;
                if (BusinessReply.Telephone != null)
                {
                    // "010+12345678" splits into PreTelephone "010" and Telephone "12345678",
                    // which reverses the format used in OnSure. "+" splits into two empty strings.
                    string[] tel = BusinessReply.Telephone.ToString().Split('+');
                    if (tel.Length == 2)
                    {
                        Telephone = tel[1];
                        PreTelephone = tel[0];
                    }
                    else
                    {
                        // When there is no '+' or more than one, the whole string goes to
                        // Telephone and PreTelephone keeps whatever value it had before.
                        Telephone = BusinessReply.Telephone;
                    }
                }
                Address = BusinessReply.Address;
                PreReserveMsg = BusinessReply.PreReserveMsg;
                LoginQuestion = BusinessReply.LoginQuestion;
                
            }
        }
    }
}
