/*
 * Fetches system notices and shows them in a NotifyInfoView over the main window. The login and
 * reconnect paths ask the server through GetManagementInfo, which first reads a serial number
 * stored in the local user database through GetSerialNo and sends it as the query condition. The
 * online path instead converts notices pushed in a NotifyNoticeInfoREQ message. The view is
 * created through the dispatcher at ApplicationIdle priority, and only when at least one notice
 * was found. Errors are logged and not rethrown.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Windows;
using System.Collections.Generic;
using System.Threading;
using Protocol;
using Cubic.Business;
using Cubic.CommonComponents;
using Cubic.RAClient;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;
using BLToolkit.Data.Linq;
using QuadeRia.Common;


namespace Cubic.Logon.NoticeInfo
{
	public class NoticeInfoManager
	{
		#region public static void ShowLogonNoticeInfo()
		public static void ShowLogonNoticeInfo()
		{
			// The work is queued to the thread pool so the server request and database access do
			// not block the caller; the handler sits inside the work item because an exception
			// escaping a pool thread would not reach any caller.
			ThreadPool.QueueUserWorkItem(x =>
			{
				try
				{
                    IDispatcher Dispatcher = CommonDispatcher.Dispatcher;

					// GetManagementInfo never returns null: a failure there yields an empty list,
					// so no window opens.
					List<SystemManagementInfo> systemManagementInfos = GetManagementInfo('L');

					if (systemManagementInfos.Count > 0)
					{
						// The window has to be created on the UI thread, so it is marshalled
						// through the dispatcher; ApplicationIdle holds it back until
						// higher-priority pending work has been processed.
						Dispatcher.BeginInvoke(
						 () =>
						 {
							 NotifyInfoView view = new NotifyInfoView(systemManagementInfos);
							 view.Show(WindowManager.MainWindow, false);
							 view.Focus();
						 }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
					}
				}
				catch (Exception ex)
				{
					LogHelper.LogErrMsg("登录展示系统消息异常 {0}", ex.Message);
				}
			});
		}
		#endregion

		#region public static void ShowOnLineNoticeInfo(Protocol.NotifyNoticeInfoREQ message)
		public static void ShowOnLineNoticeInfo(NotifyNoticeInfoREQ message)
		{
			ThreadPool.QueueUserWorkItem(x =>
			{
				try
				{
                    IDispatcher Dispatcher = CommonDispatcher.Dispatcher;
					List<SystemManagementInfo> systemManagementInfos = new List<SystemManagementInfo>();

					// A message with a null group produces an empty list, so no window opens.
					if (message.NoticeInfosGroup != null)
					{
						foreach (NotifyNoticeInfoREQ.NoticeInfos.NoticeInfosItem item in message.NoticeInfosGroup)
						{
							SystemManagementInfo systemInfo = new SystemManagementInfo();

							// Pushed items carry no time range, so both BeginTime and EndTime are
							// stamped with the current time in DateTimeHelper's integer form, and
							// ParaType is fixed to "1^1".
							systemInfo.BeginTime = DateTimeHelper.DateTimeToInt(DateTime.Now);
							systemInfo.EndTime = DateTimeHelper.DateTimeToInt(DateTime.Now);
							systemInfo.NoticeSectionText = item.NoticeSectionText;
							systemInfo.NoticeSourcetype = item.NoticeSourcetype;
							systemInfo.NoticeTitle = item.NoticeTitle;
							systemInfo.ParaType = "1^1";
							systemInfo.SerialNo = item.SerialNo;

							systemManagementInfos.Add(systemInfo);
						}
					}

					if (systemManagementInfos.Count > 0)
					{
						Dispatcher.BeginInvoke(
						 () =>
						 {
							 NotifyInfoView view = new NotifyInfoView(systemManagementInfos);
							 view.Show(WindowManager.MainWindow, false);
							 view.Focus();
						 }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
					}
				}
				catch (Exception ex)
				{
					LogHelper.LogErrMsg("展示在线推送系统消息异常 {0}", ex.Message);
				}
			});
		}
		#endregion

		#region public static void ReConnectedMessage()
		public static void ReConnectedMessage()
		{
			// Unlike the other two entry points, this runs on the calling thread, so the blocking
			// request in GetManagementInfo runs there too; the view is also not focused after
			// being shown.
			try
			{
                IDispatcher Dispatcher = CommonDispatcher.Dispatcher;
			
				List<SystemManagementInfo> systemManagementInfos = GetManagementInfo('O');

				if (systemManagementInfos.Count > 0)
				{
					Dispatcher.BeginInvoke(
						() =>
						{
							NotifyInfoView view = new NotifyInfoView(systemManagementInfos);
							 view.Show(WindowManager.MainWindow, false);
						}, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogErrMsg("重连查询系统通知异常 {0}", ex.Message);
			}
		}
		#endregion

		#region private static List<SystemManagementInfo> GetManagementInfo(char queryType)
		/// <summary>
		/// Sends a QRYSystemManagementNotifyREQ with the given query type and the stored serial
		/// number, waits with the short timeout, and copies each returned item field by field. Any
		/// failure, including a timeout or a null answer, is logged and the list filled so far is
		/// returned, so callers only need to check Count.
		/// </summary>
		private static List<SystemManagementInfo> GetManagementInfo(char queryType)
		{
			List<SystemManagementInfo> systemManagementInfos = new List<SystemManagementInfo>();

			try
			{
				string serialNo = GetSerialNo();

				QRYSystemManagementNotifyREQ req = new QRYSystemManagementNotifyREQ();
				req.QueryType = queryType;
				req.ConditionValue = serialNo;
				
				QRYSystemManagementNotifyANS ans  = RequestCenter.ReqCenter.Request<QRYSystemManagementNotifyANS>(req, Cubic.Connection.Timeout.Short);
				if (ans.SystemManagementNoticeInfosGroup != null)
				{
					foreach (QRYSystemManagementNotifyANS.SystemManagementNoticeInfos.SystemManagementNoticeInfosItem item in ans.SystemManagementNoticeInfosGroup)
					{
						SystemManagementInfo systemInfo = new SystemManagementInfo();

						systemInfo.BeginTime = item.BeginTime;
						systemInfo.EndTime = item.EndTime;
						systemInfo.NoticeSectionText = item.NoticeSectionText;
						systemInfo.NoticeSourcetype = item.NoticeSourcetype;
						systemInfo.NoticeTitle = item.NoticeTitle;
						systemInfo.ParaType = item.ParaType;
						systemInfo.SerialNo = item.SerialNo;

						systemManagementInfos.Add(systemInfo);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogErrMsg("请求系统消息异常 {0}", ex.Message);
			}

			return systemManagementInfos;
		}
		#endregion

		#region private static string GetSerialNo()
		/// <summary>
		/// Uses one user-database connection for both queries and returns the SERIALNO of the first
		/// remaining NOTICEINFO row for the current AuthCode, or an empty string when there is
		/// none.
		/// </summary>
		private static string GetSerialNo()
		{
            NOTICEINFO noti = null;
			using (GlobalContext.UserContext.UserDB.GetConnection())
			{
				// Deleting this user's rows whose TRADEDATE is earlier than today's integer date
				// before reading means a serial number from an earlier trade date is never
				// returned.
				NOTICEINFO.Records
					.Where(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode && x.TRADEDATE < DateTimeHelper.DateToInt(DateTime.Now))
					.Delete();

                noti = 
                NOTICEINFO.Records
					.Where(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode).FirstOrDefault();
			}
            if (noti == null)
            {
                return string.Empty;
            }
            return noti.SERIALNO;
		}
		#endregion
	}
}
