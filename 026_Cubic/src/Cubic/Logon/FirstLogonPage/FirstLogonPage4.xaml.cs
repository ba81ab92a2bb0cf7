/*
 * Final wizard page: it checks the contact details the user typed, copies them into the shared
 * FirstLogonProcess and starts activation. Validation stops at the first bad field, shows a
 * message and focuses that field. Only when every check passes is the server called, and on
 * success the window's close callback receives the login ID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Text.RegularExpressions;
using Cubic.Wizard;

namespace Cubic.Logon.FirstLogonPage
{
	/// <summary>
	/// 表单验证
	/// </summary>
	public partial class FirstLogonPage4 : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector
	{
		private readonly Action<bool, string> CloseAction;
		private readonly FirstLogonProcess LogonProcess;

		internal FirstLogonPage4(FirstLogonProcess process, Action<bool, string> closeaction)
		{
			if (process == null)
				throw new ArgumentNullException("process");
			if (closeaction == null)
				throw new ArgumentNullException("closeaction");

			this.LogonProcess = process;
			this.DataContext = this;

			this.CloseAction = closeaction;

			// Email exists only after InitializeComponent, so focusing it must come after this
			// call.
			InitializeComponent();
			Email.Focus();
		}


		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

		}

		private void SubmitButton_Click(object sender, RoutedEventArgs e)
		{

			if (string.IsNullOrWhiteSpace(Email.Text))
			{
				MessageBox.Show("请填写邮件地址！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				Email.Focus();
				return;
			}
			if (!Regex.IsMatch(Email.Text, @"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,4})+$"))
			{
				MessageBox.Show("邮件地址不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
				Email.Focus();
				return;
			}
			if (string.IsNullOrWhiteSpace(MobilePhone.Text))
			{
				MessageBox.Show("请填写移动电话！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				MobilePhone.Focus();
				return;
			}

			if (!Regex.IsMatch(MobilePhone.Text, @"^((\+86)|(86))?((13\d{9})|(150|151|152|153|155|156|157|158|159|180|182|185|186|187|188|189|147)\d{8})"))
			{
				MessageBox.Show("手机号输入不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
				MobilePhone.Focus();
				return;
			}
			// Area code and landline number are optional and are checked only when filled in.
			if (!string.IsNullOrWhiteSpace(PreTelephone.Text) && !Regex.IsMatch(PreTelephone.Text, @"(010|021|022|023|024|025|027|028|029)|(^0[3-9]\d{2})"))
			{
				MessageBox.Show("固定区号填写不正确", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
				PreTelephone.Focus();
				return;
			}
			if (!string.IsNullOrWhiteSpace(Telephone.Text) && !Regex.IsMatch(Telephone.Text, @"\d{7,8}"))
			{
				MessageBox.Show("固定电话格式不对！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
				Telephone.Focus();
				return;
			}
			// The library helper measures this in bytes, so the limit of 100 applies to that count
			// and not to visible characters.
			var addresslen = QuadeRia.Common.Utils.Functions.GetStringByteLength(Address.Text);
			if (addresslen > 100)
			{
				System.Windows.MessageBox.Show("通讯地址长度超过了100个字符长度！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				Address.Focus();
				return;
			}
			var preservelen = QuadeRia.Common.Utils.Functions.GetStringByteLength(PreReserveMsg.Text);
			if (preservelen > 100)
			{
				System.Windows.MessageBox.Show("预留信息长度超过了100个字符长度！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				PreReserveMsg.Focus();
				return;
			}

			LogonProcess.PreReserveMsg = PreReserveMsg.Text;
			// The two parts are joined with a plus sign: area code 010 and number 12345678 give
			// "010+12345678", and with both boxes empty the stored value is "+".
			LogonProcess.Telephone = string.Format("{0}+{1}", PreTelephone.Text, Telephone.Text);
			LogonProcess.MobilePhone = MobilePhone.Text;
			LogonProcess.Email = Email.Text;
			LogonProcess.Address = Address.Text;

			bool result = false;
			try
			{
				// Exceptions from the request are shown to the user and leave result false, so the
				// page stays open for another attempt.
				result = LogonProcess.StartAuthCodeActivateProgress();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("授权码激活失败,{0}", ex.Message), "失败", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			if (result)
			{
				MessageBox.Show("授权码激活完成", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
				//登录成功
				CloseAction(result, LogonProcess.LoginID);
			}

		}

		private void PreviousButton_Click(object sender, RoutedEventArgs e)
		{
			// Goes back to the previous page in the frame; values typed here reach the process
			// only when Submit is clicked.
			this.NavigationService.GoBack();
		}

	}
}
