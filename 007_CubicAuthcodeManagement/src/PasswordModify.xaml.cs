/*
 * A password change dialog whose new password, confirmation and verification code are dependency
 * properties bound two-way by default. PwdSureCommand runs its checks in order and stops at the
 * first failure. On failure it shows a message, pulses RefreshCheckCode and clears ValidateCode.
 * It closes with DialogResult true only when every check passes, and CancelButtonCommand closes
 * with false. The bound password values are AES-encrypted and are decrypted only to measure their
 * length.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Encryption;

namespace Cubic.AuthcodeManagement
{
    /// <summary>
    /// PasswordModify.xaml 的交互逻辑
    /// </summary>
    public partial class PasswordModify : Cubic.Wizard.WindowBase
    {
        #region 属性定义
        /// <summary>
        /// 新密码
        /// </summary>
        public static readonly DependencyProperty LoginNewPwdProperty = DependencyProperty.Register(
            "LoginNewPwd", typeof(string), typeof(PasswordModify), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));
        public string LoginNewPwd
        {
            get { return (string)GetValue(LoginNewPwdProperty); }
            set { SetValue(LoginNewPwdProperty, value); }
        }
        public event PropertyChangedHandler LoginNewPwdChanged;

        /// <summary>
        /// 确认密码
        /// </summary>
        public static readonly DependencyProperty SureLoginPwdProperty = DependencyProperty.Register(
            "SureLoginPwd", typeof(string), typeof(PasswordModify), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public string SureLoginPwd
        {
            get { return (string)GetValue(SureLoginPwdProperty); }
            set { SetValue(SureLoginPwdProperty, value); }
        }
        public event PropertyChangedHandler SureLoginPwdChanged;

        /// <summary>
        /// 验证码
        /// </summary>
        public static readonly DependencyProperty ValidateCodeProperty = DependencyProperty.Register(
            "ValidateCode", typeof(string), typeof(PasswordModify), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public string ValidateCode
        {
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }
        public event PropertyChangedHandler ValidateCodeChanged;

        /// <summary>
        /// 声明刷新检查码属性
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty =
            DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(DefaultWindow),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The command uses this as a pulse: it is set true and then straight back to false. Each
        /// refresh is therefore one observable change, and the flag is left ready for the next
        /// refresh.
        /// </summary>
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }
        public event PropertyChangedHandler RefreshCheckCodeChanged;

        /// <summary>
        /// 声明验证码属性
        /// </summary>
        public static readonly DependencyProperty IndentifyingCodeProperty =
            DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(PasswordModify),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Compared case-insensitively with ValidateCode. ValidateCode is cleared after every
        /// failed attempt.
        /// </summary>
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }
        public event PropertyChangedHandler IndentifyingCodeChanged;

        /// <summary>
        /// Unlike the other properties, this one has no change callback and defaults to "1".
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register(
            "DisplayMode", typeof(string), typeof(PasswordModify), new FrameworkPropertyMetadata("1",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        #endregion

        public PasswordModify()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("PasswordModify.xaml", UriKind.Relative));
        }

        #region  命令
        #region 确定命令
        /// <summary>
        /// A new command object is built each time this property is read.
        /// </summary>
        public IControlCommand PwdSureCommand
        {
            get
            {
                return new ControlCommand(x =>
                {
                    /* 密码采用AES加密，需解密之后再做校验。 */
                    if (string.IsNullOrWhiteSpace(LoginNewPwd))
                    {
                        MessageBox.Show("新密码为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Every failure branch repeats this same reset: it refreshes the check
                        // code and clears the typed code, so each retry needs a fresh code.
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    // The bound values are AES ciphertext, so the six-character minimum is checked
                    // on the decrypted text.
                    var decryService = EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES);
                    if (decryService.Decrypt(LoginNewPwd).Length < 6)
                    {
                        MessageBox.Show("新密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(SureLoginPwd))
                    {
                        MessageBox.Show("确认密码为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    if (decryService.Decrypt(SureLoginPwd).Length < 6)
                    {
                        MessageBox.Show("确认密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    // The match test compares the encrypted strings as given, not the decrypted
                    // text. The two inputs pass only if their encrypted forms are identical.
                    if (!LoginNewPwd.Equals(SureLoginPwd))
                    {
                        MessageBox.Show("确认密码与新密码不一致！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }

                    // An empty IndentifyingCode fails even when ValidateCode is also empty.
                    // Otherwise "aB3d" matches "AB3D", because the comparison ignores case.
                    if (string.IsNullOrWhiteSpace(IndentifyingCode) || string.Compare(IndentifyingCode, ValidateCode, true) != 0)
                    {
                        MessageBox.Show("验证码输入错误！", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        RefreshCheckCode = true;
                        RefreshCheckCode = false;
                        ValidateCode = string.Empty;
                        return;
                    }
                    else
                    {
                        // Reached only after all six checks pass: both fields are non-empty, both
                        // decrypt to at least six characters, they match, and the code matches.
                        DialogResult = true;
                        Close();
                    }
                });
            }
        }
        #endregion

        #region 取消命令
        public IControlCommand CancelButtonCommand
        {
            get
            {
                // Cancel runs none of the checks.
                return new ControlCommand(x =>
                {
                    this.DialogResult = false;
                    this.Close();
                });
            }
        }
        #endregion
        #endregion
    }
}
