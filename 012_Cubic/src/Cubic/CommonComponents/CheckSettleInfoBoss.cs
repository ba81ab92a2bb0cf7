/*
 * Finds option accounts whose bill confirmation is still pending and shows a CheckSettleInfoView
 * dialog for each, owned by the main window. GetOptionAccountList supplies the accounts for the
 * two list-based entry points. SyncCheckSettleInfo() shows the dialogs one after another on the
 * calling thread. CheckSettleInfo() hands each dialog to the UI dispatcher from a thread-pool work
 * item, so the caller's loop does not wait for any dialog. SyncCheckSettleInfo(long) does the same
 * for one account picked by id, and QueryCode is read by the dialog when it requests the bill
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cubic.Account;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using System.Windows.Threading;
using System.Windows;

namespace Cubic.CommonComponents
{
    public class CheckSettleInfoBoss
    {
        /// <summary>
        /// 账单确认请求码
        /// </summary>
        public static string QueryCode = "222099";

          /// <summary>
        /// 账单确认处理
        /// </summary>
        public static void SyncCheckSettleInfo()
        {
            // Any exception, including one thrown inside GetOptionAccountList, is caught below and
            // logged with its message only. A failure for one account also stops the dialogs for
            // the accounts after it in the list.
            try
            { 
            //{账单确认交易}:确认(是) -> 查询(账单日期) -> 通知(有则弹窗账单提示框等待确认(确认(关闭)))循环结束
            //获取期权账户信息
            List<AccountInfo> listAccountInfo = GetOptionAccountList();

            //遍历账单确认-
            if (listAccountInfo.Count > 0)
            {
                foreach (var accInfo in listAccountInfo)
                {
                    OAccountInfo oAccountInfo = accInfo as OAccountInfo;
                    if (oAccountInfo != null)
                    {
                        CheckSettleInfoView view = new CheckSettleInfoView(oAccountInfo);
                        // The next account's dialog is created only after this ShowDialog call
                        // returns. With two pending accounts, the second dialog therefore follows
                        // the first.
                        view.ShowDialog(WindowManager.MainWindow);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("账单确认异常 {0}", ex.Message);
            }
        }

        /// <summary>
        /// Single-account variant: only an account with this InternalAcctId, attribute 'O' and
        /// IsLoginCheck false is shown. Unlike GetOptionAccountList, IsValidFlag is not consulted
        /// here.
        /// </summary>
        public static void SyncCheckSettleInfo(long internalAcctId)
        {
            try
            {
                //{账单确认交易}:确认(是) -> 查询(账单日期) -> 通知(有则弹窗账单提示框等待确认(确认(关闭)))循环结束
                //获取期权账户信息
                List<AccountInfo> accountInfoList = AccountCenter.Instance.AccountInfos;

                AccountInfo accountinfo = accountInfoList.FirstOrDefault(x => x.InternalAcctId == internalAcctId && x.AcctAttribute == 'O' && !x.IsLoginCheck);
                //遍历账单确认-
                OAccountInfo oAccountOnfo = accountinfo as OAccountInfo;
                // No dialog appears when no account matches or when the match is not an
                // OAccountInfo.
                if (oAccountOnfo != null)
                {
                    CheckSettleInfoView view = new CheckSettleInfoView(oAccountOnfo);
                    view.ShowDialog(WindowManager.MainWindow);
                }
                
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("账单确认异常 {0}", ex.Message);
            }
        }

        /// <summary>
        /// 账单确认异步处理
        /// </summary>
        public static void CheckSettleInfo()
        {
            try
            {
            //{账单确认交易}:确认(是) -> 查询(账单日期) -> 通知(有则弹窗账单提示框等待确认(确认(关闭)))循环结束
            //获取期权账户信息
            List<AccountInfo> listAccountInfo = GetOptionAccountList();

            if (listAccountInfo.Count > 0)
            {
                foreach (var accInfo in listAccountInfo)
                {
                    OAccountInfo oAccountInfo = accInfo as OAccountInfo;
                    if (oAccountInfo != null)
                    {
                        // The view is constructed here on the calling thread; only the call that
                        // shows it is deferred to the pool item.
                        CheckSettleInfoView view = new CheckSettleInfoView(oAccountInfo);

                        //异步调用UI线程，使弹出窗口不阻塞线程执行
                        ThreadPool.QueueUserWorkItem(x =>
                        {
                            try
                            {
                                // Dispatcher.Invoke waits on the pool thread, not the caller, and
                                // ApplicationIdle priority lets pending UI work run first. Each
                                // account gets its own work item, so the order of the dialogs is
                                // not tied to the order of the list.
                                var dispatcher = CommonDispatcher.Dispatcher;
                                dispatcher.Invoke(() =>
                                {
                                    view.ShowDialog(WindowManager.MainWindow);
                                }, DispatcherPriority.ApplicationIdle);
                            }
                            catch (Exception e)
                            {
                                // Errors raised on the pool thread never reach the outer catch, so
                                // they are logged here in full with e.ToString().
                                LogHelper.LogErrMsg("账单确认调用UI线程方法异常 {0}", e.ToString());
                            }
                        });
                    }
                }
            }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("账单确认异常 {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns the option accounts (AcctAttribute 'O') that are valid and not yet confirmed; an
        /// empty list means there is nothing to show. Cast&lt;OAccountInfo&gt; throws if an 'O'
        /// account has another type, and the callers' catch blocks log that.
        /// </summary>
        public static List<AccountInfo> GetOptionAccountList()
        {
            List<AccountInfo> listAccountInfo = new List<AccountInfo>();
            //筛选尚未确认账单的期权账户
            List<OAccountInfo> listOptionAccount = AccountCenter.Instance.AccountInfos.Where(x => x.AcctAttribute == 'O' && !x.IsLoginCheck).Cast<OAccountInfo>().ToList();
            if (listOptionAccount.Count > 0)
            {
                foreach (var acc in listOptionAccount)
                {
                    // Accounts with IsValidFlag false are skipped and get no dialog.
                    if (acc.IsValidFlag == false)
                    {
                        continue;
                    }
                    //已确认账单的账户不弹窗
                    if (acc.IsLoginCheck)
                    {
                        continue;
                    }
                    listAccountInfo.Add(acc);
                }
            }
            return listAccountInfo;
        }
    }
}
