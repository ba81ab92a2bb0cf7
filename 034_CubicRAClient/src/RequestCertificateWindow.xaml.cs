/*
 * Opens the certificate request flow: on load it passes its LoginId and Password to a new
 * VerifyLoginIdPage shown in Frame, and it recenters itself after every size change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using QuadeRia.Common.Helpers;

namespace Cubic.RAClient
{
    public partial class RequestCertificateWindow : Cubic.Wizard.WindowBase
    {

        public string LoginId
        {
            get => _LoginId;
            set => _LoginId = value;
        }
        private string _LoginId;

        public string Password
        {
            get => _Password;
            set => _Password = value;
        }
        private string _Password;


        public RequestCertificateWindow()
        {
            InitializeComponent();
        }


        protected override void OnLoaded()
        {
            base.OnLoaded();

            var page = new VerifyLoginIdPage();
            page.LoginId = this.LoginId;
            // A null or blank Password gives the page an empty Password, which keeps its
            // NextCommand disabled; any other value gives it the constant below, and the value
            // itself travels in EncryptPassword.
            page.Password = string.IsNullOrWhiteSpace(Password) ? "" : oldPassword;
            page.EncryptPassword = this.Password;

            Frame.Navigate(page);
        }


        static readonly string oldPassword = "&*(O$!^";


        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Queued rather than run inline, so centering happens after the resize handling has
            // finished.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ViewHelper.CenterWindow(this.Window);
            }), DispatcherPriority.Render);
        }

    }
}
