/*
 * Collects real-time account messages into one shared, newest-first list and feeds them to message
 * windows. MessageBoss is a singleton that subscribes to AccountCenter's account events. On a
 * thread-pool thread it turns order confirmations, trade executions, trade-order results and fund
 * exceptions into one or more OnLineMessage rows. Each row is inserted at the top of a static
 * collection and then announced through OnReceiveMessageEvent. MessageAllView copies the existing
 * rows when it is first activated and then inserts each announced row on the dispatcher thread,
 * optionally keeping only rows with a memo. On disposal it unsubscribes and clears the new-item
 * flag on every shared row.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;

namespace Cubic.OnLineMessServer
{
    /// <summary>
    /// Singleton hub; its one instance is built by the static constructor and reached through
    /// Instance, and it holds the process-wide message list that every MessageAllView reads from.
    /// </summary>
    public class MessageBoss : IDisposable
    {
        /// <summary>
        /// Assigned once in the static constructor, after dataSource exists, so Instance is never
        /// observed as null by callers.
        /// </summary>
        private static MessageBoss instance = null;
        /// <summary>
        /// Static backing list for all messages, newest at index 0; only this class mutates it, and
        /// outside code sees it through the read-only DataSource wrapper.
        /// </summary>
        private static readonly ObservableCollection<OnLineMessage> dataSource;
        static MessageBoss()
        {
            // This assignment must stay ahead of the next line: constructing the instance runs the
            // DataSource field initializer, which wraps InnerDataSource, and it would receive null
            // if dataSource were not yet set.
            dataSource = new ObservableCollection<OnLineMessage>();
            instance = new MessageBoss();
        }
        /// <summary>
        /// Read-only view over the static list, so windows can enumerate and observe changes
        /// without inserting or removing items themselves.
        /// </summary>
        public ReadOnlyObservableCollection<OnLineMessage> DataSource = new ReadOnlyObservableCollection<OnLineMessage>(InnerDataSource);
        private MessageBoss()
        {
            // Subscribes the singleton to account push events for the life of the process; Dispose
            // is the only place that detaches it.
            AccountCenter.Instance.AccountRTSEvent += Instance_AccountRTSEvent;
        }
        public void Dispose()
        {
            AccountCenter.Instance.AccountRTSEvent -= Instance_AccountRTSEvent;
        }
          
        public static MessageBoss Instance
        {
            get { return instance; }
        }          

        /// <summary>
        /// Runs on whatever thread AccountCenter raises its event on; the work is queued to the
        /// thread pool so the raiser returns immediately and message translation never holds it up.
        /// </summary>
        private void Instance_AccountRTSEvent(object sender, AccountRTSEventArgs e)
        {             
            ThreadPool.QueueUserWorkItem(x =>
            {
                // The catch logs and swallows every failure, because an exception escaping a
                // thread-pool work item would terminate the process.
                try
                {   
                    //委托确认，成交回报，交易结果
                    if (e.Message.Code == TRDKnockExecutionANS.MSGCODE || e.Message.Code == TRDOrderConfirmANS.MSGCODE || e.Message.Code == TRDTradeOrderANS.MSGCODE)
                    {
                        // For a trade-order result this can hold several rows, one per detail
                        // item, and for the other two codes it holds at most one.
                        List<OnLineMessage> messages = TranslateToOnLineMessage(e.Message);
                        foreach (OnLineMessage message in messages)
                        {
                            // Inserting each row at index 0 keeps the list newest-first. For
                            // detail items A, B and C, A goes in first and C ends up on top, so
                            // the top three rows read C, B, A.
                            dataSource.Insert(0, message);
                            // Subscribers are notified only after the row is already in the shared
                            // list, so a handler that rereads DataSource will find it; the
                            // notification arrives on the thread-pool thread.
                            this.OnReceiveMessage(message);
                        }
                    }
                   
                    //资金异常
                    else if (e.Message.Code == RTSAccountExceptionInfoANS.MSGCODE)
                    {
                        // Only a message that really is the exception type is translated; if the
                        // cast yields null the message is dropped silently.
                        RTSAccountExceptionInfoANS exceptionInfo = e.Message as RTSAccountExceptionInfoANS;
                        if (exceptionInfo != null)
                        {
                            List<OnLineMessage> messages = TranslateToOnLineMessage(e.Message);
                            foreach (OnLineMessage message in messages)
                            {
                                dataSource.Insert(0, message);
                                this.OnReceiveMessage(message);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    LogHelper.LogErrMsg(exception, "消息窗口");
                }
            });
        }             

        /// <summary>
        /// 消息解析
        /// </summary>
        /// <param name="rtsMessage"></param>
        /// <returns></returns>
        private List<OnLineMessage> TranslateToOnLineMessage(IBusinessMessage rtsMessage)
        {
            // The handler iterates whatever comes back, so an empty list (for example a
            // trade-order result with no detail group) simply adds nothing.
            List<OnLineMessage> messages = new List<OnLineMessage>();

            //成交通知
            if (rtsMessage.Code == TRDKnockExecutionANS.MSGCODE) 
            {
                messages.Add(new OnLineMessage(rtsMessage as TRDKnockExecutionANS));
            }

            //委托确认
            else if (rtsMessage.Code == TRDOrderConfirmANS.MSGCODE) 
            {               
                    messages.Add(new OnLineMessage(rtsMessage as TRDOrderConfirmANS));
                
            }

            //资金异常通知
            else if (rtsMessage.Code == RTSAccountExceptionInfoANS.MSGCODE)
            {
                RTSAccountExceptionInfoANS exceptionInfo = rtsMessage as RTSAccountExceptionInfoANS;
                if (exceptionInfo != null)
                {
                    messages.Add(new OnLineMessage(exceptionInfo));
                }
            }

            //rtd交易结果
            else
            {
                // Reached only for the trade-order result code, because the handler calls this
                // method just for the four codes tested here.
                TRDTradeOrderANS RTD = rtsMessage as TRDTradeOrderANS;
                if (RTD.TradeOrderDetailsGroup != null)
                {
                    // Each detail item becomes its own row, so one trade-order answer can add many
                    // rows to the list.
                    foreach (var details in RTD.TradeOrderDetailsGroup)
                    {
                        messages.Add(new OnLineMessage(details));
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// Static accessor used by the DataSource field initializer, which cannot name the instance
        /// being built.
        /// </summary>
        private static ObservableCollection<OnLineMessage> InnerDataSource { get { return dataSource; } }

        #region 事件
        /// <summary>
        /// Raised once per translated row, from a thread-pool thread; handlers that touch UI
        /// objects must marshal to the dispatcher themselves, as MessageAllView does.
        /// </summary>
        public event Action<OnLineMessage> OnReceiveMessageEvent;
        public void OnReceiveMessage(OnLineMessage message)
        {
            if (OnReceiveMessageEvent != null) OnReceiveMessageEvent(message);
        }

        /// <summary>
        /// 添加消息处理完毕事件
        /// </summary>
        public event EventHandler OnProcessAccountMessageEvent;
        #endregion

        /// <summary>
        /// Raises OnProcessAccountMessageEvent with null for both the sender and the event args, so
        /// handlers must not read either.
        /// </summary>
        public void OnProcessAccountMessage()
        {
            if (OnProcessAccountMessageEvent != null) OnProcessAccountMessageEvent(null, null);
        }
    }   

    /// <summary>
    /// Flat display row for all four message kinds. Each constructor copies only the fields its
    /// source carries, so fields it does not copy keep their defaults (0, null or '\0'). Only
    /// IsNewItem raises change notifications; the other properties are plain auto-properties, so a
    /// bound grid will not refresh if they change later.
    /// </summary>
    public class OnLineMessage : QuadeRia.Common.NotifyObjectBase
    {
        public OnLineMessage(TRDKnockExecutionANS message)
        {
            this.AuthCode = message.AuthCode;
            this.BatchSerialNo = message.BatchSerialNo;
            this.BSType = message.BSType;
            this.ByPatchSerialNo = message.ByPatchSerialNo;
            this.Channel = message.Channel;
            this.Commission = message.Commission;
            this.ContractNo = message.ContractNo;
            this.ExchID = message.ExchID;
            this.F_hedgeFlag = message.F_hedgeFlag;
            this.F_MatchCondition = message.F_MatchCondition;
            this.F_OrderPriceType = message.F_OrderPriceType;
            this.InternalAcctId = message.InternalAcctId;
            this.KnockAmt = message.KnockAmt;
            this.KnockAvgPrice = message.knockAvgPrice;
            this.KnockCode = message.KnockCode;
            this.KnockPrice = message.KnockPrice;
            this.KnockQty = message.KnockQty;
            this.KnockTime = message.KnockTime;
            // A non-blank memo here makes the execution row pass the Error filter in
            // MessageAllView.
            this.memo = message.memo;
            this.MktOrderFlag = message.MktOrderFlag;
            this.OccurTime = message.OccurTime;
            this.OCFlag = message.OCFlag;
            this.OptionUsedAssureFlag = message.OptionUsedAssureFlag;
            this.OrderPrice = message.OrderPrice;
            this.OrderQty = message.OrderQty;
            this.OrderTypeDetailFlag = message.OrderTypeDetailFlag;
            this.OrderTypeFlag = message.OrderTypeFlag;
            this.OrigSerialNo = message.OrigSerialNo;
            this.ReckoningAmt = message.ReckoningAmt;
            this.RegID = message.RegID;
            this.ReportType = message.ReportType;
            this.Source = message.Source;
            this.StatusCode = message.StatusCode;
            this.StkID = message.StkID;
            this.StkName = message.StkName;
            this.StopPrice = message.StopPrice;
            this.TotalCommission = message.TotalCommission;
            this.TotalKnockAmt = message.TotalKnockAmt;
            this.TotalKnockQty = message.TotalKnockQty;
            this.TotalReckoningAmt = message.TotalReckoningAmt;
            this.IsNewItem = true;
        }
        public OnLineMessage(TRDOrderConfirmANS message)
        {
            this.AuthCode = message.AuthCode;
            this.BatchSerialNo = message.BatchSerialNo;
            this.BSType = message.BSType;
            this.ByPatchSerialNo = message.ByPatchSerialNo;
            this.Channel = message.Channel;
            this.ContractNo = message.ContractNo;
            this.ExchID = message.ExchID;
            this.F_hedgeFlag = message.F_hedgeFlag;
            this.F_MatchCondition = message.F_MatchCondition;
            this.F_OrderPriceType = message.F_OrderPriceType;
            this.InternalAcctId = message.InternalAcctId;
            this.MktOrderFlag = message.MktOrderFlag;
            this.OccurTime = message.OccurTime;
            this.OCFlag = message.OCFlag;
            this.OptionUsedAssureFlag = message.OptionUsedAssureFlag;
            this.OrderPrice = message.OrderPrice;
            this.OrderQty = message.OrderQty;
            this.OrderTypeDetailFlag = message.OrderTypeDetailFlag;
            this.OrderTypeFlag = message.OrderTypeFlag;
            this.OrigSerialNo = message.OrigSerialNo;
            this.RegID = message.RegID;
            this.Source = message.Source;
            this.StatusCode = message.StatusCode;
            this.StkID = message.StkID;
            this.StkName = message.StkName;
            this.StopPrice = message.StopPrice;
            this.TotalKnockQty = message.TotalKnockQty;
            this.TotalWithdrawQty = message.TotalWithdrawQty;
            // The confirmation's error text becomes memo, so confirmations that carry an error
            // show up in MessageAllView's Error display mode.
            this.memo = message.ErrMsg;
            this.IsNewItem = true;
        }
        /// <summary>
        /// Detail rows get a reduced set of fields; memo, StkName and the execution amounts stay at
        /// their defaults, so these rows never pass the Error filter.
        /// </summary>
        public OnLineMessage(TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem message)
        {   
            this.BSType = message.BSType;
            this.ByPatchSerialNo = message.ByPatchSerialNo;
            this.ExchID = message.ExchID;
            this.F_MatchCondition = message.F_MatchCondition;
            this.F_OrderPriceType = message.F_OrderPriceType;
            this.InternalAcctId = message.InternalAcctId;
            this.MktOrderFlag = message.MktOrderFlag;
            this.OccurTime = message.OccurTime;
            this.OCFlag = message.OCFlag;
            this.OrderPrice = message.OrderPrice;
            this.OrderQty = message.OrderQty;
            this.OrderTypeDetailFlag = message.OrderTypeDetailFlag;
            this.OrderTypeFlag = message.OrderTypeFlag;
            this.RegID = message.RegID;
            this.StatusCode = message.StatusCode;
            this.StkID = message.StkID;
            this.StopPrice = message.StopPrice;
            this.IsNewItem = true;
        }

        public OnLineMessage(RTSAccountExceptionInfoANS message)
        {
            this.OccurTime = message.OccurTime;
            // "AF" is the marker that DefaultDataGridDoubleClickCommand checks to open the fund
            // synchronisation window for this account.
            this.StatusCode = "AF";
            // A fixed, non-blank memo guarantees fund-exception rows are kept when a view filters
            // for errors.
            this.memo = "资金、持仓可能不正确，请手动同步";
            this.InternalAcctId = message.InternalAcctId;
            this.IsNewItem = true;
        }
        
        #region 属性
        /// <summary>
        /// 验证码
        /// </summary>
        public string AuthCode { get; private set; }
        /// <summary>
        /// 批量委托对应的内部流水号
        /// </summary>
        public Int64 BatchSerialNo { get; private set; }
        /// <summary>
        /// 买卖标志  0-买  1-卖
        /// </summary>
        public char BSType { get; private set; }
        /// <summary>
        /// 本地委托对应的内部流(批量)
        /// </summary>
        public Int64 ByPatchSerialNo { get; private set; }
        /// <summary>
        /// 委托渠道
        /// </summary>
        public Char Channel { get; private set; }
        /// <summary>
        /// 成交佣金
        /// </summary>
        public double Commission { get; private set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String ContractNo { get; private set; }
        /// <summary>
        /// 交易所代码  
        /// </summary>
        public Char ExchID { get; private set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public String F_hedgeFlag { get; set; }
        /// <summary>
        /// 触发条件
        /// </summary>
        public string F_MatchCondition { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public String F_OrderPriceType { get; set; }
        /// <summary>
        /// 投资者账户内部编号
        /// </summary>
        public Int64 InternalAcctId { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double KnockAmt { get; set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double KnockAvgPrice { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public String KnockCode { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double KnockPrice { get; set; }
        /// <summary>
        /// 成交量:单次成交总量
        /// </summary>
        public Int64 KnockQty { get; set; }
        /// <summary>
        /// 成交时间 HHMMSSseq
        /// </summary>
        public Int64 KnockTime { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 市价委托标志  I-非市价委托 O-市价委托
        /// </summary>
        public char MktOrderFlag { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public Int64 OccurTime { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string OccurTimeStr
        {
            get
            {
                // Recomputed on every read from OccurTime through DateTimeHelper.ToDateTime and
                // formatted with the current culture's long time pattern ("T"); no change
                // notification is raised for it.
                return String.Format("{0:T}", DateTimeHelper.ToDateTime(OccurTime));
            }
        }
        /// <summary>
        /// 开平标志
        /// </summary>
        public Char OCFlag { get; set; }
        /// <summary>
        /// 委托保证金
        /// </summary>
        public short OptionUsedAssureFlag { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public Int64 OrderQty { get; set; }
        /// <summary>
        /// 委托类别Ｂ
        /// </summary>
        public String OrderTypeDetailFlag { get; set; }
        /// <summary>
        /// 委托类别主类型
        /// </summary>
        public String OrderTypeFlag { get; set; }
        /// <summary>
        /// 原始委托编号
        /// </summary>
        public Int64 OrigSerialNo { get; set; }
        /// <summary>
        /// 清算金额
        /// </summary>
        public double ReckoningAmt { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public String RegID { get; set; }
        /// <summary>
        /// 2.2.6.2	委托成交相关消息
        /// </summary>
        public char ReportType { get; set; }
        /// <summary>
        /// 委托来源
        /// </summary>
        public Char Source { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public String StatusCode { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String StkID { get; set; }
        /// <summary>
        /// 合约名称
        /// </summary>
        public String StkName { get; set; }
        /// <summary>
        /// 止损价格
        /// </summary>
        public double StopPrice { get; set; }
        /// <summary>
        /// 累计成交佣金
        /// </summary>
        public double TotalCommission { get; set; }
        /// <summary>
        /// 累计成交金额
        /// </summary>
        public double TotalKnockAmt { get; set; }
        /// <summary>
        /// 成交总数量：截止当前股票累计成交数量
        /// </summary>
        public Int64 TotalKnockQty { get; set; }
        /// <summary>
        /// 清算金额
        /// </summary>
        public double TotalReckoningAmt { get; set; }
        /// <summary>
        /// 累计撤单数量
        /// </summary>
        public Int64 TotalWithdrawQty { get; set; }

        private bool isNewItem;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so setting false on a row
        /// that is already false costs nothing; rows start true and MessageAllView.OnDispose clears
        /// them.
        /// </summary>
        public bool IsNewItem
        {
            get { return isNewItem; }
            set
            {
                if (isNewItem != value)
                {
                    isNewItem = value;
                    this.OnPropertyChanged("IsNewItem");
                }
            }
        }


        #endregion
    }

    public partial class MessageAllView : Cubic.Wizard.WindowBase
    {
        #region 构造与析构
        /// <summary>
        /// The XAML is loaded by relative URI instead of a generated InitializeComponent; each
        /// window then gets its own row collection and the default double-click behaviour.
        /// </summary>
        public MessageAllView()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"\View\MessageAllView.xaml", UriKind.Relative));

            this.DataSource = new ObservableCollection<OnLineMessage>();
            this.DataGridDoubleClickCommand = DefaultDataGridDoubleClickCommand;
        }
        #endregion
        #region 属性
        /// <summary>
        /// Registered with a null default, but the constructor always assigns a fresh collection,
        /// so the handlers below can add to it without a null check.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
                                                                                        typeof(ObservableCollection<OnLineMessage>),
                                                                                        typeof(MessageAllView),
                                                                                        new FrameworkPropertyMetadata(null,
                                                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                                      Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<OnLineMessage> DataSource
        {
            get
            {
                return (ObservableCollection<OnLineMessage>)GetValue(DataSourceProperty);
            }
            set
            {
                SetValue(DataSourceProperty, value);
            }
        }
        public event Cubic.Wizard.PropertyChangedHandler DataSourceChanged;

        /// <summary>
        /// Defaults to All. The Error check is made only when rows are added (first activation and
        /// each new message), so rows already in the grid are not refiltered by this property
        /// alone.
        /// </summary>
        public static readonly DependencyProperty DisplayTypeProperty = DependencyProperty.Register("DisplayType",
                                                               typeof(OnLineMessageType),
                                                               typeof(MessageAllView),
                                                               new FrameworkPropertyMetadata(OnLineMessageType.All,
                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                             Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback));
        public OnLineMessageType DisplayType
        {
            get
            {
                return (OnLineMessageType)GetValue(DisplayTypeProperty);
            }
            set
            {
                SetValue(DisplayTypeProperty, value);
            }
        }

        /// <summary>
        /// Replaceable through binding; the constructor installs DefaultDataGridDoubleClickCommand
        /// as the initial value.
        /// </summary>
        public static readonly DependencyProperty DataGridDoubleClickCommandProperty = DependencyProperty.Register("DataGridDoubleClickCommand",
                                                               typeof(ICommand),
                                                               typeof(MessageAllView),
                                                               new FrameworkPropertyMetadata(Cubic.Wizard.ControlBase.DefaultControlCommandChangedCallback));
        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return (ICommand)GetValue(DataGridDoubleClickCommandProperty);
            }
            set
            {
                SetValue(DataGridDoubleClickCommandProperty, value);
            }
        }
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Sender and event args are packed into a two-element array as the command parameter;
            // the default command's lambda takes them as its DataGrid sender and
            // MouseButtonEventArgs.
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// Each read builds a new command object; the constructor reads it once and stores the
        /// result in the dependency property.
        /// </summary>
        public ICommand DefaultDataGridDoubleClickCommand
        {
            get
            {
                return new QuadeRia.Common.Commands.DelegateCommand<Object, MouseButtonEventArgs>
                    ((s, e) =>
                    {
                        // A double click already handled elsewhere is ignored so it does not open
                        // a second window.
                        if (e.Handled) return;
                        DataGrid dataGrid = s as DataGrid;
                        OnLineMessage message = dataGrid.SelectedItem as OnLineMessage;
                        if (message != null)
                        {
                            // Only fund-exception rows, the ones the RTSAccountExceptionInfoANS
                            // constructor marks "AF", react to a double click; all other rows do
                            // nothing.
                            if (message.StatusCode == "AF")
                            {
                                // The window is created by assembly and type name. If the creator
                                // returns null, no window is shown and the click has no effect.
                                Cubic.Wizard.WindowBase windowBase = Cubic.Wizard.WindowManager.WindowCreator.CreateWindow("Cubic.CommonComponents.dll", "Cubic.CommonComponents.SyncAccountMessage");
                                if (windowBase != null)
                                {
                                    // The account's internal id is handed over as a string so the
                                    // sync window knows which account to synchronise.
                                    windowBase.Parameters = message.InternalAcctId.ToString();
                                    windowBase.Caption = "资金同步";
                                    // Shown modally, so this handler does not return until the
                                    // sync window closes.
                                    windowBase.ShowDialog(null, null);
                                }
                                windowBase = null;

                            }
                        }
                    });
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Subscribes first and then copies the rows already in the singleton. Rows are appended
        /// with Add, so the copy keeps the singleton's newest-first order.
        /// </summary>
        protected override void OnFirstActived()
        {
            MessageBoss.Instance.OnReceiveMessageEvent += new Action<OnLineMessage>(Instance_OnReceiveMessageEvent);
            foreach (OnLineMessage obj in MessageBoss.Instance.DataSource)
            {
                // Null entries are skipped so the filter below can read memo without a null check.
                if (obj == null) continue;

                // In Error mode only rows with a non-blank memo are kept: executions with a memo,
                // confirmations with an error message, and fund exceptions.
                if (this.DisplayType == OnLineMessageType.Error)
                {
                    if (!String.IsNullOrWhiteSpace(obj.memo))
                        this.DataSource.Add(obj);
                }
                else
                {
                    this.DataSource.Add(obj);
                }
            };
            base.OnFirstActived();
        }
        private void Instance_OnReceiveMessageEvent(OnLineMessage obj)
        {
            // Invoke runs synchronously on the dispatcher thread, so the window's collection,
            // which a grid is bound to, is changed on the UI thread while the thread-pool worker
            // waits for it.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Takes the same lock that OnDispose holds while it walks the shared rows.
                lock (((ICollection)MessageBoss.Instance.DataSource).SyncRoot)
                {
                    if (this.DisplayType == OnLineMessageType.Error)
                    {
                        if (!String.IsNullOrWhiteSpace(obj.memo))
                            this.DataSource.Insert(0, obj);
                    }
                    else
                    {
                        // Inserting at 0 keeps this window newest-first, the same order as the
                        // singleton's list.
                        this.DataSource.Insert(0, obj);
                    }
                }
            }));
        }
        public override void OnDispose()
        {
            // Removal works with a new delegate instance because delegates compare equal when
            // their target and method match, so this detaches the handler added in OnFirstActived.
            MessageBoss.Instance.OnReceiveMessageEvent -= new Action<OnLineMessage>(Instance_OnReceiveMessageEvent);
            // The rows are the same objects the other windows show, so clearing IsNewItem here
            // marks every message as seen everywhere, not just in this window.
            lock (((ICollection)MessageBoss.Instance.DataSource).SyncRoot)
            {
                // Runs under the SyncRoot lock shared with Instance_OnReceiveMessageEvent; each
                // row actually changed raises an IsNewItem change notification.
                foreach (OnLineMessage message in MessageBoss.Instance.DataSource)
                    message.IsNewItem = false;
            }

            base.OnDispose();
        }

        #endregion
    }
}
