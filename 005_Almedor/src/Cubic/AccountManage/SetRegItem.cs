/*
 * Holds one account's settlement registration setting: the account, currency, exchange,
 * third-party system and internal account, plus an observable list of registration rows. Each row
 * carries an exchange, registration id, name and main flag. Rows are appended with SetRegInfo. A
 * row is then chosen either by exchange and registration id through SetSelectedItem or as the
 * first row through SetDefaultSelectedItem. Selecting a row copies its RegID, RegName and main
 * flag onto the setting. Both classes raise change notifications through NotifyObjectBase only
 * when a stored value actually differs.
 */
using System;
using System.Linq;
using QuadeRia.Common;
using System.Collections.ObjectModel;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 结算登记设置对象
    /// </summary>
    public class SetRegItem : NotifyObjectBase
    {
        /// <summary>
        /// 登记对应的账户
        /// </summary>
        ObservableCollection<SetRegComItem> dataSource;
        /// <summary>
        /// 是否是主登记
        /// </summary>
        bool isMainReg;
        /// <summary>
        /// 当前选中的结算登记公共行
        /// </summary>
        SetRegComItem selectedItem;

        /// <summary>
        /// 结算登记设置基本信息
        /// </summary>
        /// <param name="acctID">账号</param>
        /// <param name="currencyID">币种</param>
        /// <param name="exchID">交易所</param>
        /// <param name="thirdSystemId">所属三方系统标识</param> 
        /// <param name="internalAcctId">内部账号</param> 
        public SetRegItem(string acctID,
            string currencyID, char exchID,
            string thirdSystemId, long internalAcctId)
        {
            this.AcctID = acctID;
            this.CurrencyID = currencyID;
            this.ExchID = exchID;
            this.ThirdSystemID = thirdSystemId;
            this.InternalAcctID = internalAcctId;
            // The list is created here so SetRegInfo can add rows right away. The DataSource
            // setter can later replace it with another list or with null, which is why both
            // selection methods check it for null.
            this.dataSource = new ObservableCollection<SetRegComItem>();
        }

        /// <summary>
        /// 账号
        /// </summary>
        public string AcctID { get; set; }
        /// <summary>
        /// 币别
        /// </summary>
        public string CurrencyID { get; set; }
        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID { get; set; }
        /// <summary>
        /// 结算登记账户
        /// </summary>
        public string RegID { get; set; }
        /// <summary>
        /// 结算登记账户名称
        /// </summary>
        public string RegName { get; set; }
        /// <summary>
        /// 所属三方系统标识
        /// </summary>
        public string ThirdSystemID { get; set; }

        /// <summary>
        /// 内部账号
        /// </summary>
        public long InternalAcctID { get; set; }

        /// <summary>
        /// 登记列表
        /// </summary>
        public ObservableCollection<SetRegComItem> DataSource
        {
            get { return dataSource; }
            set
            {
                // This compares references, so assigning the same collection raises nothing.
                // Replacing the list does not clear SelectedItem, which may then point at a row no
                // longer in the list.
                if (dataSource != value)
                {
                    dataSource = value;
                    OnPropertyChanged("DataSource");
                }
            }
        }

        /// <summary>
        /// 是否主登记
        /// </summary>
        public bool IsMainReg
        {
            get { return isMainReg; }
            set
            {
                if (isMainReg != value)
                {
                    isMainReg = value;
                    OnPropertyChanged("IsMainReg");
                }
            }
        }


        /// <summary>
        /// 登记列表选中状态
        /// </summary>
        public SetRegComItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                    // Setting the selection to null leaves RegID, RegName and IsMainReg at the
                    // last selected row's values. RegID and RegName are plain auto-properties, so
                    // of the three copied values only IsMainReg raises a change notification.
                    if (selectedItem != null)
                    {
                        RegID = selectedItem.RegID;
                        RegName = SelectedItem.RegName;
                        IsMainReg = selectedItem.IsMainReg;
                    }
                }
            }
        }

        /// <summary>
        /// 设置登记
        /// </summary>
        /// <param name="exchId">交易所</param>
        /// <param name="regID">登记Id</param>
        /// <param name="regName">登记名称</param>
        /// <param name="isMainReg">是否主登记</param>
        public void SetRegInfo(char exchId, string regID, string regName, bool isMainReg)
        {
            // No duplicate check is made, so the same exchange and registration id can be added
            // twice; SetSelectedItem then always picks the earlier one. Adding a row does not
            // change the current selection.
            this.DataSource.Add(new SetRegComItem(exchId, regID, regName, isMainReg));
        }

        /// <summary>
        /// 设置交易所选中项
        /// </summary>
        /// <param name="exchId">交易所</param>
        /// <param name="regId">登记账户ID</param>
        public void SetSelectedItem(char exchId, string regId)
        {
            if (this.DataSource == null)
            {
                return;
            }
            // Both the exchange and the id must match, and string == compares by value. For
            // example, with rows ('A', "R1") and ('B', "R1"), a call with ('B', "R1") selects the
            // second row. When nothing matches, the existing selection and the copied values stay
            // as they were.
            var selectItem = this.DataSource.FirstOrDefault(x => x.ExchID.Equals(exchId) && x.RegID == regId);
            if (selectItem != null)
            {
                this.SelectedItem = selectItem;
            }
        }

        /// <summary>
        /// 默认选中第一个
        /// </summary>
        public void SetDefaultSelectedItem()
        {
            // With an empty or null list the method does nothing, so any earlier selection is
            // kept.
            if (DataSource != null && DataSource.Count > 0)
            {
                this.SelectedItem = this.dataSource.First();
            }
        }
    }

    /// <summary>
    /// 结算登记公共行
    /// </summary>
    public class SetRegComItem : NotifyObjectBase
    {
        /// <summary>
        /// 交易所
        /// </summary>
        private char exchID;
        /// <summary>
        /// 结算登记账户
        /// </summary>
        private string regId;
        /// <summary>
        /// 结算登记账户名称
        /// </summary>
        private string regName;
        /// <summary>
        /// 是否主登记账户
        /// </summary>
        private bool isMain;

        /// <summary>
        /// 公共行初始化
        /// </summary>
        /// <param name="exchId">交易所</param>
        /// <param name="regId">结算登记账号ID</param>
        /// <param name="regName">结算登记名称</param>
        /// <param name="isMain">是否主登记账户</param>
        public SetRegComItem(char exchId, string regId, string regName, bool isMain)
        {
            // Values are assigned through the setters, so a non-default value raises a
            // notification during construction, before any listener could be attached. A null
            // regId, a false isMain or a zero exchange character equals the field default and
            // raises nothing.
            this.RegID = regId;
            this.RegName = regName;
            this.IsMainReg = isMain;
            this.ExchID = exchId;
        }

        /// <summary>
        /// 交易所信息
        /// </summary>
        public char ExchID
        {
            get { return exchID; }
            // The setter is internal, so code outside this assembly can read but not change a row
            // after construction; the same holds for the other three properties.
            internal set
            {
                if (exchID != value)
                {
                    exchID = value;
                    OnPropertyChanged("ExchID");
                }
            }
        }

        /// <summary>
        /// 结算登记账号ID
        /// </summary>
        public string RegID
        {
            get { return regId; }
            internal set
            {
                // String inequality here is by value, so assigning an equal but separate string
                // instance raises no notification.
                if (regId != value)
                {
                    regId = value;
                    OnPropertyChanged("RegID");
                }
            }
        }

        /// <summary>
        /// 结算登记账户名称
        /// </summary>
        public string RegName
        {
            get { return regName; }
            internal set
            {
                if (regName != value)
                {
                    regName = value;
                    OnPropertyChanged("RegName");
                }
            }
        }

        /// <summary>
        /// 是否主登记账户
        /// </summary>
        public bool IsMainReg
        {
            get { return isMain; }
            internal set
            {
                if (isMain != value)
                {
                    isMain = value;
                    OnPropertyChanged("IsMainReg");
                }
            }
        }

    }
}
