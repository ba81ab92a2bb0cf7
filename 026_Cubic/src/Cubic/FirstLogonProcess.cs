/*
 * Drives first-time activation of an authorization code over the logon connection. CreateProcess
 * sends a login request with the code and password and, once the exchange returns, builds an
 * instance holding them and the client type from the reply. CheckLoginID queries the server with a
 * chosen login ID, and StartAuthCodeActivateProgress sends every field collected on the instance,
 * then installs any certificate the reply carries. Each request first prepares the logon socket
 * and client connection info on the shared ConnectionCenter.ConnCenter, then goes through
 * SendMessage to the login service.
 */
using Cubic.Connection;
using System.Net.Sockets;
using Cubic.GlobalInfo;
using QuadeRia.Common.Utils;
using System.Security.Cryptography.X509Certificates;

namespace Cubic
{
	/// <summary>
	/// 首次登录进度列表
	/// </summary>
	internal class FirstLogonProcess
	{
		/// <summary>
		/// Key passed to the certificate parser when an activation reply carries certificate data.
		/// </summary>
		private System.Security.Cryptography.RSACryptoServiceProvider _privateKey;
		#region 属性

		/// <summary>
		/// 授权码
		/// </summary>
		internal string AuthCode { get; private set; }

		/// <summary>
		/// 授权码密码
		/// </summary>
		internal string AuthCodePwd { get; private set; }

		/// <summary>
		/// 登录账户
		/// </summary>
		internal string LoginID { get; set; }
		internal string LoginPassword { get; set; }

		internal string Email { get; set; }
		internal string MobilePhone { get; set; }
		internal string Telephone { get; set; }
		/// <summary>
		/// 通讯地址
		/// </summary>
		internal string Address { get; set; }
		/// <summary>
		/// 预留信息
		/// </summary>
		internal string PreReserveMsg { get; set; }
		/// <summary>
		/// 客户端类型
		/// </summary>
		internal int? ClientType { get; set; }

		#endregion 属性

		/// <summary>
		/// Private, so instances come only from CreateProcess after its login request has gone
		/// through.
		/// </summary>
		private FirstLogonProcess(string authcode, string password, int? clientType)
		{
			AuthCode = authcode;
			AuthCodePwd = password;
			ClientType = clientType;
		}


		/// <summary>
		/// 检查授权码信息开始
		/// </summary>
		/// <param name="authcode"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		internal static FirstLogonProcess CreateProcess(string authcode, string password)
		{
			Protocol.CubicLoginREQ mess = new Protocol.CubicLoginREQ();
			mess.AuthCode = authcode;
			mess.LoginPwd = password;
			mess.LoginMode = 'A';

			ConnectionCenter.ConnCenter.CreateLogonSocket();
			ConnectionCenter.ConnCenter.SetClientConnInfo(mess);

			FirstLogonProcess result = null;
			Protocol.CubicLoginANS ans;
			// SendMessage returns true whenever Request returns, so a null reply still yields an
			// instance, with ClientType left null by the ?. operator.
			if (SendMessage<Protocol.CubicLoginANS>(mess, Timeout.Short, out ans))
			{
				result = new FirstLogonProcess(authcode, password, ans?.ClientType);
			}

			return result;
		}


		/// <summary>
		/// 检查LoginID是否可用
		/// </summary>
		/// <param name="LoginID"></param>
		/// <returns></returns>
		internal Protocol.CubicLoginANS CheckLoginID(string LoginID)
		{
			Protocol.CubicLoginREQ mess = new Protocol.CubicLoginREQ();
			mess.AuthCode = AuthCode;
			mess.LoginID = LoginID;
			mess.LoginMode = 'E';

			ConnectionCenter.ConnCenter.CreateLogonSocket();
			ConnectionCenter.ConnCenter.SetClientConnInfo(mess);

			Protocol.CubicLoginANS result;
			// The return value is ignored; the caller gets whatever reply Request produced, which
			// may be null.
			SendMessage<Protocol.CubicLoginANS>(mess, Timeout.Short, out result);

			return result;
		}


		/// <summary>
		/// 授权码激活开始
		/// </summary>
		/// <returns></returns>
		public bool StartAuthCodeActivateProgress()
		{
			Protocol.AuthCodeActiveREQ mess = new Protocol.AuthCodeActiveREQ();
			mess.AuthCode = AuthCode;
			mess.LoginPwd = AuthCodePwd;
			mess.LoginID = LoginID;
			mess.NewPassword = LoginPassword;
			mess.Email = Email;
			mess.MobilePhone = MobilePhone;
			mess.Telephone = Telephone;
			mess.Address = Address;
			mess.PreReserveMsg = PreReserveMsg;

			ConnectionCenter.ConnCenter.CreateLogonSocket();
			ConnectionCenter.ConnCenter.SetClientConnInfo(mess);

			Protocol.AuthCodeActiveANS ans = null;
			var result = false;

			try
			{
				result = SendMessage<Protocol.AuthCodeActiveANS>(mess, Timeout.Short, out ans);
			}
			finally
			{
				// This runs in finally, so it is reached even when SendMessage throws; result is
				// then still false, nothing is installed, and the exception continues to the
				// caller.
				if (result && ans != null && ans.Certificate != null && ans.Certificate.Length > 0)//分站成功后再尝试获取证书账户信息
				{
					//这里解码EncyptDate~~
					var userCertificate = RAClient.RAHelper.ParserCertificateData(ans.Certificate, _privateKey);
					UserCertificate.InstallUserCertificate(userCertificate);
				}
			}


			return result;
		}

		
		private static bool SendMessage<T>(Protocol.IBusinessMessage mess, Cubic.Connection.Timeout timeout, out T ans) where T : class, Protocol.IBusinessMessage
		{
			ConnectionCenter.ConnCenter.CreateLogonSocket();

			// A single request to the login service with the reply typed as T; true is returned as
			// soon as this call comes back without throwing.
			ans = ConnectionHelper.Request<T>(ConnectionCenter.ConnCenter, (NorraBex.Service)NorraBex.Service.ConstService.Login, mess, timeout);

			return true;
		}

	}
}
