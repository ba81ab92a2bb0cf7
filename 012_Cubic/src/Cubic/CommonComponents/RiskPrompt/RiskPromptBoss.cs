/*
 * Collects risk alerts for the current user and shows them in a brief window. An account status
 * change, or a direct call to ShowRiskPrompt, queues DoRiskPrompt on a pool thread. DoRiskPrompt
 * checks the messageType constants and the user's daily suppression setting, then asks each
 * handler from GetRiskBase to load its data. It then builds RiskMessage rows from the stored
 * RISKCOLUMN and RISKINFO records. The rows go into the static Messages collection, and the window
 * opens on the main window's dispatcher only when at least one row exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

using System.IO;
using System.Threading;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

using Cubic.Wizard;
using QuadeRia.Common;
using Cubic.Config;
using Cubic.GlobalInfo;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using QuadeRia.Common.Utils;


namespace Cubic.CommonComponents.RiskPrompt
{
    public class RiskPromptBoss
    {
        /// <summary>
        /// Each instance adds its own handler to the account center event, so several instances
        /// would each trigger the prompt on every status change.
        /// </summary>
        public RiskPromptBoss()
        {
            //订阅账户变化事件
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
        }

        /// <summary>
        /// 当账户状态变化时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // The handler moves onto the common dispatcher, but ShowRiskPrompt only queues work,
            // so the record lookup still runs off that thread.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                ShowRiskPrompt();
            }));
        }

        /// <summary>
        /// 风险提示
        /// </summary>
        public static void ShowRiskPrompt()
        {
            // Any exception in the pool-thread work is logged here instead of escaping the worker,
            // including the config failure thrown in DoRiskPrompt.
            ThreadPool.QueueUserWorkItem((x =>
                {
                    try
                    {
                        DoRiskPrompt();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(string.Format("无法进行风险提示原因:{0}", ex.ToString()));
                    }
                }));
        }

        /// <summary>
        /// 进行风险提示
        /// </summary>
        public static void DoRiskPrompt()
        {
            List<GlobalConst> constList = GlobalConst.GetGlobalConstDataList("messageType");
            // With no messageType constants there is nothing to check, so the run ends before the
            // config is read.
            if (constList == null || constList.Count == 0)
            {
                return;
            }

            RiskPromptCfg riskPromptCfg;
            ConfigTool.GetNodeInUserConfig<RiskPromptCfg>(out riskPromptCfg);

            // A missing config node is treated as an error, and ShowRiskPrompt turns it into a log
            // entry.
            if (riskPromptCfg == null)
            {
                throw new Exception("取配置文件异常");
            }

            DateTime outDateTime;
            // Suppression only holds for the day stored in Date. An empty, unparseable or
            // different date clears the flag on the loaded config, so a flag saved yesterday no
            // longer hides today's prompt.
            if (!DateTime.TryParse(riskPromptCfg.Date, out outDateTime) || outDateTime.Date != System.DateTime.Now.Date)
            {
                riskPromptCfg.DoNotPrompted = false;
            }

            if (riskPromptCfg.DoNotPrompted)
            {
                return;
            }

            //getRiskMessages
            GetRiskPromptInfos();
            // Handlers load their data first, and the message list is then built and shown.
            ShowRiskPromptInfo();
        }


        /// <summary>
        /// 外部获取数据方法
        /// </summary>
        public static ObservableCollection<RiskMessage> Messages { get; set; }
        /// <summary>
        /// Adds one message per risk type that meets three conditions: it has column records for
        /// the current AuthCode, it has a RISKINFO record, and that record's CONTENT deserializes
        /// to a table with at least one row. Types that fail any check add nothing, so the
        /// collection can be empty.
        /// </summary>
        public static ObservableCollection<RiskMessage> GetTotalRiskMessage()
        {
            ObservableCollection<RiskMessage> ueyRiskMessages = new ObservableCollection<RiskMessage>();
            // These RiskBase instances are newly created, so only their RiskType is used here, and
            // the rows come from the stored records.
            List<RiskBase> riskBaseList = GetRiskBase();
            if (riskBaseList != null && riskBaseList.Count > 0)
            {
                foreach (RiskBase riskBaxe in riskBaseList)
                {
                    List<RISKCOLUMN> list;

                    using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
                    {
                        list = (from x in ModelBase<RISKCOLUMN>.Records
                                where x.MSGTYPE == riskBaxe.RiskType
                                && x.AuthCode == GlobalContext.UserContext.AuthCode
                                select x).ToList<RISKCOLUMN>();
                    }

                    if (list != null && list.Count != 0)
                    {
                        RISKINFO riskInfo;
                        using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
                        {
                            riskInfo = (from x in ModelBase<RISKINFO>.Records
                                        where x.MSGTYPE == riskBaxe.RiskType
                                        select x).FirstOrDefault();
                        }


                        if (riskInfo != null)
                        {
                            // CONTENT holds an XML-serialized DataTable. Fields are read from its
                            // first row only, while the full row count goes into the message text.
                            StringReader stringReader = new StringReader(riskInfo.CONTENT);

                            using (XmlReader reader = XmlReader.Create(stringReader))
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(DataTable));
                                var table = serializer.Deserialize(reader) as DataTable;
                                if (table.Rows.Count > 0)
                                {

                                    string AcctID = string.Empty;
                                    if (table.Columns.Contains("ACCTID"))
                                    {
                                        // A missing column leaves the field empty, and a DBNull
                                        // cell also becomes an empty string through ToString.
                                        AcctID = (table.Rows[0]["ACCTID"] == null ? "" : table.Rows[0]["ACCTID"].ToString());
                                    }

                                    char exchID = '\0';
                                    if (table.Columns.Contains("EXCHID"))
                                    {
                                        string exch = table.Rows[0]["EXCHID"] == null ? "" : table.Rows[0]["EXCHID"].ToString();
                                        // Only the first character is kept, so "XY" gives 'X',
                                        // while a blank or absent value gives '\0'.
                                        exchID = string.IsNullOrWhiteSpace(exch) ? '\0' : exch[0];
                                    }

                                    string message = string.Empty;
                                    // Without a matching constant the message stays empty but the
                                    // row is still added. With a display name and 3 table rows,
                                    // the count in the text reads 3.
                                    GlobalConst globalConst = GlobalConst.GetGlobalConst("messageType", riskBaxe.RiskType);
                                    if (globalConst != null)
                                    {
                                        string messTypeName = GlobalConst.GetGlobalConst("messageType", riskBaxe.RiskType).DisplayName;

                                        message = string.Format("存在{0}信息({1})条", messTypeName, table.Rows.Count);
                                    }

                                    string OrderType = string.Empty;
                                    if (table.Columns.Contains("ORDERTYPE"))
                                    {
                                        OrderType = table.Rows[0]["ORDERTYPE"] == null ? "" : table.Rows[0]["ORDERTYPE"].ToString();
                                    }

                                    string RegID = string.Empty;
                                    if (table.Columns.Contains("REGID"))
                                    {
                                        RegID = table.Rows[0]["REGID"] == null ? "" : table.Rows[0]["REGID"].ToString();
                                    }

                                    string StkID = string.Empty;
                                    if (table.Columns.Contains("STKID"))
                                    {
                                        StkID = table.Rows[0]["STKID"] == null ? "" : table.Rows[0]["STKID"].ToString();
                                    }

                                    string StkName = string.Empty;
                                    if (table.Columns.Contains("STKNAME"))
                                    {
                                        StkName = table.Rows[0]["STKNAME"] == null ? "" : table.Rows[0]["STKNAME"].ToString();
                                    }

                                    // DetailFlag is always 0 for rows built here.
                                    ueyRiskMessages.Add(new RiskMessage
                                                            {
                                                                AcctID = AcctID,
                                                                ExchID = exchID,
                                                                Message = message,
                                                                MsgType = riskBaxe.RiskType,
                                                                OrderType = OrderType,
                                                                RegID = RegID,
                                                                StkID = StkID,
                                                                StkName = StkName,
                                                                DetailFlag = 0
                                                            });
                                }
                            }
                        }
                    }
                }
            }
            return ueyRiskMessages;
        }

        /// <summary>
        /// 去获取数据并且用业务层发出来的风险编号，去获取枚举值风险提示类型（初始化时需要加载的数据存于book文件中）
        /// </summary>
        public static void GetRiskPromptInfos()
        {
            // GetRiskDatas is called on each handler in list order, and a null or empty list does
            // nothing.
            List<RiskBase> riskBaseList = GetRiskBase();
            if (riskBaseList != null && riskBaseList.Count > 0)
            {
                foreach (RiskBase riskBaxe in riskBaseList)
                {
                    riskBaxe.GetRiskDatas();
                }
            }

        }

        /// <summary>
        /// Maps each messageType constant's InteriorId to a handler class. Ids outside the four
        /// checked values are skipped, and a repeated id yields another instance. Null is returned
        /// only when there are no constants at all.
        /// </summary>
        public static List<RiskBase> GetRiskBase()
        {
            List<GlobalConst> constList = GlobalConst.GetGlobalConstDataList("messageType");
            if (constList == null || constList.Count == 0)
            {
                return null;
            }
            //实例化咯
            List<RiskBase> riskBaseList = new List<RiskBase>();
            foreach (GlobalConst gConst in constList)
            {
                if (gConst.InteriorId == "222501")
                {
                    riskBaseList.Add(new Risk220501());
                }
                else if (gConst.InteriorId == "222510")
                {
                    riskBaseList.Add(new Risk220510());
                }
                else if (gConst.InteriorId == "222505")
                {
                    riskBaseList.Add(new Risk220505());
                }
                else if (gConst.InteriorId == "222520")
                {
                    riskBaseList.Add(new Risk220520());
                }
            }

            return riskBaseList;     
        }

        //消息提醒是必须要显示的啊
        public static void ShowRiskPromptInfo()
        {
            // Messages is replaced by a fresh collection on each run, before the window is
            // created.
            Messages = GetTotalRiskMessage();
            if (Messages.Count > 0)
            {
                // This code runs on a pool thread, so the window is created and shown through the
                // main window's dispatcher, and nothing is shown when the list is empty.
                WindowManager.MainWindow.Dispatcher.Invoke(new Action(()=>
                    {
                        RiskPromptBrief riskPromptBrief=new RiskPromptBrief();
                        riskPromptBrief.Show(WindowManager.MainWindow);
                    }));
            }

 
        }
    }
}
