/*
 * First step of the certificate request: the user's login ID and password, bound through
 * change-notifying properties, are checked against the login service by NextCommand. The command
 * opens a login connection if none exists and sends a QRYLoginRegisterREQ carrying the ID and a
 * password value. On a non-null answer it moves to VerifyQuestionAnswerPage with the ID, that same
 * password value and the returned question. EncryptPassword is read only when Password equals the
 * oldPassword constant, which lets a value supplied by RequestCertificateWindow be sent without
 * hashing. Errors from any step are shown in a message box and leave the user on this page.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.GlobalInfo.EntityClass;
using QuadeRia.Common.Commands;
using NorraBex;
using Encryption;
using Protocol;

namespace Cubic.RAClient
{
    public partial class VerifyLoginIdPage : System.Windows.Controls.Page, INotifyPropertyChanged
    { 

        #region 属性

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// 用户的登录名
        /// </summary>
        public string LoginId
        {
            get => _LoginId;
            set
            {
                _LoginId = value;
                OnPropertyChanged(nameof(LoginId));
            }
        }
        private string _LoginId;


        /// <summary>
        /// 用户的原始密码（加密前）
        /// </summary>
        public string Password
        {
            get => _Password;
            set
            {
                _Password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        private string _Password;


        /// <summary>
        /// 用户的密码（已经加密）
        /// </summary>
        public string EncryptPassword
        {
            get => _encryptPassword;
            set
            {
                _encryptPassword = value;
                OnPropertyChanged(nameof(EncryptPassword));
            }
        }
        private string _encryptPassword;
        #endregion

        #region 命令


        /// <summary>
        /// Each read builds a new DelegateCommand; it can run only while LoginId and Password are
        /// both non-empty, so whitespace alone still enables it.
        /// </summary>
        public ICommand  NextCommand
        {
            get
            {
                return new DelegateCommand(() =>
                                {
                                    try
                                    {
                                        // Without a Login service connection, tries each
                                        // configured login server in order and stops at the first
                                        // that connects; if none connects the loop just ends and
                                        // the request below is still made.
                                        if (!ConnectionCenter.ConnCenter.IsExist(Service.ConstService.Login))
                                        {
                                            foreach (var info in ConnectionCenter.ConnCenter.LoginServerInfos)
                                            {
                                                // Entries whose IP is not a literal address are
                                                // skipped, not resolved.
                                                if (System.Net.IPAddress.TryParse(info.IP, out var ipAddress))
                                                {
                                                    if (ConnectionCenter.ConnCenter.ConnectionLogin(new System.Net.IPEndPoint(ipAddress, info.Port), Timeout.Short))
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }


                                        // Example: RequestCertificateWindow given a non-blank
                                        // password sets Password to oldPassword, so
                                        // EncryptPassword is sent as is; once the user retypes the
                                        // password it no longer matches and is hashed with SHA.
                                        var pwd = string.Equals(oldPassword, this.Password) ? this.EncryptPassword : EncryptManager.GetEncryptUtil(EncryptAlgorithms.SHA).Encrypt(this.Password);
                                        var ques = new QRYLoginRegisterREQ();
                                        ques.SetValue(FieldNumbers.LoginID, this.LoginId.Trim());
                                        ques.SetValue(FieldNumbers.LoginPwd, pwd);

                                        var ans = ConnectionHelper.Request<QRYLoginRegisterANS>(ConnectionCenter.ConnCenter, Service.ConstService.Login, ques, Timeout.Short);
                                        // A null answer shows a warning and keeps the user on this
                                        // page.
                                        if (ans == null)
                                        {
                                            MessageBox.Show("获取设置的问题失败", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                                            return;
                                        }

                                        var page = new VerifyQuestionAnswerPage();
                                        page.LoginId = LoginId;
                                        // The next page receives the value actually sent, not the
                                        // typed password.
                                        page.Password = pwd;
                                        page.Question1 = (string)ans.LoginQuestion;

                                        this.NavigationService.Navigate(page);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }, () =>
                                {
                                    return (!string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Password));
                                });
            }
        }

        
        /// <summary>
        /// Must equal RequestCertificateWindow.oldPassword for the comparison in NextCommand to
        /// recognise a forwarded password.
        /// </summary>
        static readonly string oldPassword = "&*(O$!^";
        #endregion



        public VerifyLoginIdPage()
        {
            InitializeComponent();

            this.Loaded += VerifyLoginIdPage_Loaded;
        }

        void VerifyLoginIdPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.PageContent.Focus();
        }
    }
}
