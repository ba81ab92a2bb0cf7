/*
 * Dialog that shows an option account's bill text and records the user's confirmation of it. On
 * load it picks a query date range that defaults to today, or to the account's third system's
 * previous trade date when that system is known. QueryData then sends a synchronous common query,
 * and GetDataTable flattens the answer into the DataSource string. MySureCommand marks the bill as
 * confirmed on the server and in the local user config before closing. MyCancelCommand closes only
 * after the user accepts a warning, and every property raises a change notice only when its value
 * really changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Cubic.Wizard;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.GlobalInfo;
using System.Windows;
using Cubic.Config.User;
using Cubic.Config;

namespace Cubic.CommonComponents
{
    public class CheckSettleInfoView : WindowBase
    {
        private OAccountInfo selectedAccountInfo;
        private DateTime startDate;
        private DateTime endDate;
        private string dataSource;
        public CheckSettleInfoView(OAccountInfo acctInfo)
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("RiskPrompt\\CheckSettleInfoView.xaml", UriKind.Relative));
            SelectedAccountInfo = acctInfo;

            // The query waits until Loaded, so it runs when the dialog is shown rather than when
            // it is built. CheckSettleInfo builds the dialog on one thread and shows it later.
            this.Loaded += CheckSettleInfoView_Loaded;
        }

        void CheckSettleInfoView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            //设置日期默认值
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;

            // When the account's third system is found, both dates become its PrevTradeDate, so
            // the query covers that single day; otherwise both stay at today.
            ThirdSystemInfo thirdSysInfo = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == SelectedAccountInfo.ThirdSystemId);
            if (thirdSysInfo != null)
            {
                StartDate = DateTimeHelper.ToDate(thirdSysInfo.PrevTradeDate);
                EndDate = DateTimeHelper.ToDate(thirdSysInfo.PrevTradeDate);
            }
            // QueryData runs synchronously on the UI thread inside the Loaded handler.
            QueryData();
        }


        public OAccountInfo SelectedAccountInfo
        {
            get { return this.selectedAccountInfo; }
            set
            {
                if (this.selectedAccountInfo != value)
                {
                    this.selectedAccountInfo = value;
                    this.OnPropertyChanged("SelectedAccountInfo");
                }
            }
        }

        public DateTime StartDate
        {
            get { return this.startDate; }
            set
            {
                if (this.startDate != value)
                {
                    this.startDate = value;
                    this.OnPropertyChanged("StartDate");
                }
            }
        }

        public DateTime EndDate
        {
            get { return this.endDate; }
            set
            {
                if (this.endDate != value)
                {
                    this.endDate = value;
                    this.OnPropertyChanged("EndDate");
                }
            }
        }

        private void QueryData()
        {
            // ResultID "00" and the shared QueryCode identify the request. The account id and both
            // dates travel as dynamic fields, with the dates turned into integers by
            // DateTimeHelper.DateToInt.
            Protocol.QRYCommonQueryREQ request = new Protocol.QRYCommonQueryREQ();
            request.ResultID = "00";
            request.QueryCode = CheckSettleInfoBoss.QueryCode;
            request.DynamicComponent = new QUABETRO.DynamicComponent();
            request.DynamicComponent.SetValue(Protocol.FieldNumbers.InternalAcctId, SelectedAccountInfo.InternalAcctId);
            request.DynamicComponent.SetValue(Protocol.FieldNumbers.BeginDate, DateTimeHelper.DateToInt(StartDate));
            request.DynamicComponent.SetValue(Protocol.FieldNumbers.EndDate, DateTimeHelper.DateToInt(EndDate));
            // Waits for the answer with the short timeout and passes the result straight to
            // GetDataTable, which ignores a null answer.
            var requestANS = RequestCenter.ReqCenter.Request<Protocol.QRYCommonQueryANS>(request, Timeout.Short);

            GetDataTable(requestANS);
        }

        public string DataSource
        {
            get { return this.dataSource; }
            internal set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.OnPropertyChanged("DataSource");
                }
            }
        }

        /// <summary>
        /// Expects nested groups: the answer's top group, whose first item holds an inner group
        /// with one item per line of text. Each item's non-null ParaValue becomes one line, so
        /// items "A", null, "B" give "A" and "B" on separate lines. Items[0] requires the top group
        /// to hold at least one item. A null answer or group leaves DataSource unchanged.
        /// </summary>
        protected void GetDataTable(Protocol.QRYCommonQueryANS answers)
        {
            if (answers == null || answers.DynamicComponent == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            var component = answers.DynamicComponent.GetDynamicGroup();
            if (component == null)
            {
                return;
            }

            component = component.Items[0].GetDynamicGroup();
            foreach (var item in component.Items)
            {
                object val = item.GetValue(Protocol.FieldNumbers.ParaValue, null);
                if (val != null)
                {
                    sb.AppendLine(val.ToString());
                }
            }
            DataSource = sb.ToString();
        }

        public IControlCommand MySureCommand
        {
            get
            {
                // Each read of this property builds a new command object.
                return new ControlCommand(cc =>
                {
                    //记录本地账单确认配置信息
                    //获取用户本地信息配置
                    CheckSettleInfos chkSetInfos;
                    // The local user config must already hold a CheckSettleInfos node; without it
                    // the command throws before anything is saved or the window closes.
                    ConfigTool.GetNodeInUserConfig<CheckSettleInfos>(out chkSetInfos);
                    if (chkSetInfos == null)
                    {
                        throw new Exception("无账单核对本地信息");
                    }
                    if (chkSetInfos.CheckSettleInfoList == null)
                    {
                        chkSetInfos.CheckSettleInfoList = new List<CheckSettleInfo>();
                    }

                    ThirdSystemInfo thirdSystemInfo = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == SelectedAccountInfo.ThirdSystemId);
                    // If the account's third system is unknown or its CheckSettleInfo_O is not
                    // "Y", the command returns without saving or closing, and the dialog stays
                    // open.
                    if (thirdSystemInfo == null || thirdSystemInfo.CheckSettleInfo_O != "Y")
                    {
                        return;
                    }

                    // The server update is sent only for a valid account that is not yet
                    // confirmed.
                    if (!SelectedAccountInfo.IsLoginCheck && SelectedAccountInfo.IsValidFlag)
                    {
                        //服务端更新签署账单
                        SelectedAccountInfo.UpdateIsCheckSettleInfo();
                    }

                    //更新登录账户标识
                    if (SelectedAccountInfo.IsLoginCheck)
                    {
                        // The local record keyed by InternalAcctId gets the system's TradeDate, or
                        // a new record is added if none exists. Repeated confirmations therefore
                        // update one record instead of adding more. This step runs only when
                        // IsLoginCheck is true at this point.
                        CheckSettleInfo _settleInfo = chkSetInfos.CheckSettleInfoList.FirstOrDefault(x => x.InternalAcctID == SelectedAccountInfo.InternalAcctId);
                        //更新本地账单
                        if (_settleInfo != null)
                        {
                            _settleInfo.TradeDate = thirdSystemInfo.TradeDate;
                        }
                        else
                        {
                            chkSetInfos.CheckSettleInfoList.Add(new CheckSettleInfo() { TradeDate = thirdSystemInfo.TradeDate, InternalAcctID = SelectedAccountInfo.InternalAcctId });
                        }
                    }

                    //保存已签署账单信息
                    ConfigTool.SaveUserConfig<CheckSettleInfos>(chkSetInfos);
                    // Reached after the config save, whether or not a local record changed above.
                    Close();
                });
            }
        }

        public IControlCommand MyCancelCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // No is the default button, and DefaultDesktopOnly shows the box on the
                    // default desktop. Answering No leaves the dialog open.
                    MessageBoxResult mbr = MessageBox.Show("若取消确认，则该账户无法登录系统进行交易，是否确定取消该账单确认？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                    if (mbr == MessageBoxResult.Yes)
                    {
                        Close();
                    }
                });
            }
        }
    }
}
