/*
 * Second step of the certificate request: the user answers the question returned by the login
 * service and enters an authorisation code and place, all bound through change-notifying
 * properties. RequestCertificateCommand builds a CertificateAuthenticationREQ from these values
 * plus a signing request made by RAHelper.CreateRequest, which also hands back the new private
 * key. The returned certificate bytes are combined with that key and installed as the user
 * certificate, and then the hosting window is closed. PrevCommand returns to the previous page;
 * any exception in the request path is shown in a message box and leaves the page open.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Connection;
using QuadeRia.Common.Commands;
using NorraBex;
using Protocol;

namespace Cubic.RAClient
{

    public partial class VerifyQuestionAnswerPage : System.Windows.Controls.Page, INotifyPropertyChanged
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
            get => this._LoginId;
            set
            {
                this._LoginId = value;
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
        /// <summary>
        /// VerifyLoginIdPage sets this to the password value it sent to the login service, and it
        /// is forwarded unchanged as LoginPwd.
        /// </summary>
        private string _Password;

        /// <summary>
        /// 申请验证码
        /// </summary>
        public string AuthCode
        {
            get => _AuthCode;
            set
            {
                _AuthCode = value;
                OnPropertyChanged(nameof(AuthCode));
            }
        }
        private string _AuthCode;


        /// <summary>
        /// 安装机构
        /// </summary>
        public string Place
        {
            get => _Place;
            set
            {
                _Place = value;
                OnPropertyChanged(nameof(Place));
            }
        }
        private string _Place;


        /// <summary>
        /// 问题一
        /// </summary>
        public string Question1
        {
            get => _Question1;
            set
            {
                _Question1 = value;
                OnPropertyChanged(nameof(Question1));
            }
        }
        private string _Question1;


        /// <summary>
        /// 问题一的答案
        /// </summary>
        public string Answer1
        {
            get => _Answer1;
            set
            {
                _Answer1 = value;
                OnPropertyChanged(nameof(Answer1));
            }
        }
        private string _Answer1;


        /// <summary>
        /// 问题二
        /// </summary>
        public string Question2
        {
            get => _Question2;
            set
            {
                _Question2 = value;
                OnPropertyChanged(nameof(Question2));
            }
        }
        private string _Question2;


        /// <summary>
        /// 问题二的答案
        /// </summary>
        public string Answer2
        {
            get => _Answer2;
            set
            {
                _Answer2 = value;
                OnPropertyChanged(nameof(Answer2));
            }
        }
        private string _Answer2;
        #endregion



        public VerifyQuestionAnswerPage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Uses the page's navigation journal, so it relies on this page having been reached by
        /// navigation.
        /// </summary>
        public ICommand PrevCommand
        {
            get
            {
                return new DelegateCommand(() =>
                                {
                                    this.NavigationService.GoBack();
                                });
            }
        }


        /// <summary>
        /// Each read builds a new command object.
        /// </summary>
        public ICommand RequestCertificateCommand
        {
            get
            {
                return new DelegateCommand(() =>
                                {
                                    try
                                    {
                                        {
                                            // An existing certificate for this login ID asks for
                                            // confirmation with No as the default; any answer but
                                            // Yes stops here.
                                            if (GlobalInfo.UserCertificate.GetUserCertificate(this.LoginId) != null)
                                            {
                                                var result = MessageBox.Show("本机已经存在一个合法的数字证书，是否确认要重新申请？", "确认信息", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                                if (result != MessageBoxResult.Yes)
                                                    return;
                                            }
                                        }

                                        // LoginAnswer carries Answer1; AuthCode and LoginID are
                                        // trimmed, while Place is sent as entered.
                                        var ques = new CertificateAuthenticationREQ
                                        {
                                            AuthCode = this.AuthCode.Trim(),
                                            LoginID = this.LoginId.Trim(),
                                            LoginPwd = this.Password,
                                            Place = this.Place,
                                            LoginAnswer = Answer1
                                        };

                                        // Filled by CreateRequest and kept until the answer
                                        // arrives, since parsing the returned certificate needs
                                        // this same key.
                                        System.Security.Cryptography.RSACryptoServiceProvider privateKey;
                                        // The signing request uses the trimmed code, ID and place;
                                        // a whitespace-only AuthCode such as "  " passes the
                                        // enable check and reaches here as an empty string.
                                        ques.Certificate = RAHelper.CreateRequest(out privateKey, this.AuthCode.Trim(), this.LoginId.Trim(), this.Place.Trim());

                                        // Uses the long timeout, unlike the short one used for the
                                        // login check.
                                        var ans = ConnectionHelper.Request<CertificateAuthenticationANS>(ConnectionCenter.ConnCenter, Service.ConstService.Login, ques, Timeout.Long);
                                        // A null answer, a null certificate or a zero-length
                                        // certificate all end with the same warning and nothing
                                        // installed.
                                        if (ans == null || ans.Certificate == null || ans.Certificate.Length == 0)
                                        {
                                            MessageBox.Show("申请数字证书失败", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                                            return;
                                        }


                                        // Installation runs only after parsing, so a parse
                                        // exception skips it and is shown by the catch below.
                                        var certificate = RAHelper.ParserCertificateData((byte[])ans.Certificate, privateKey);
                                        GlobalInfo.UserCertificate.InstallUserCertificate(certificate);
                                        MessageBox.Show("成功申请并安装数字证书", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                                        // Closes whichever window hosts this page once
                                        // installation has succeeded.
                                        Window.GetWindow(this).Close();
                                    }
                                    catch (System.Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }, () =>
                                {
                                    // Only AuthCode and Place gate the command; the answer fields
                                    // may still be empty.
                                    return (!string.IsNullOrEmpty(AuthCode) && !string.IsNullOrEmpty(Place));
                                });
            }
        }
    }
}
