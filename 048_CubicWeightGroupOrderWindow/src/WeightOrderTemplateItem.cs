/*
 * Template tab for a weight-order group. The user sets a security code and a target weight, and
 * AddItem turns them into a template detail after an account check, or offers to replace the
 * weight if the security is already listed. Details live in a private collection that is exposed
 * only read-only, so every change goes through AddItem, RemoveItem, AddItems or RemoveAll. These
 * methods dispose the details they drop, which ends their quote subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using QuadeRia.Common;
using Cubic.Account;
using Cubic.Quotation;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 权重委托的模板类
    /// </summary>
    public class WeightOrderTemplateItem : NotifyObjectBase, IControlTemplateItem, IDisposable
    {
        public WeightOrderTemplateItem(string itemName)
        {
            ItemName = itemName;
            // The read-only wrapper passes on the private collection's change notifications, so
            // bound views see each addition and removal.
            OrderTemplateDetails = new ReadOnlyObservableCollection<WeightOrderTemplateDetail>(orderTemplateDetails);
        }

        /// <summary>
        /// Tab的名称
        /// </summary>
        public string ItemName { get; set; }

        private string symbolID;
        /// <summary>
        /// 证券代码.
        /// </summary>
        public string SymbolID
        {
            get
            {
                return symbolID;
            }
            set
            {
                if (symbolID != value)
                {
                    symbolID = value;
                    OnPropertyChanged("SymbolID");
                    OnSymbolIDChanged();
                }
            }
        }
        /// <summary>
        /// 当证券代码变更后，更新相应的证券数据
        /// </summary>
        private void OnSymbolIDChanged()
        {
            // A blank or whitespace code clears Symbol, which makes AddItem do nothing.
            if (string.IsNullOrWhiteSpace(symbolID))
            {
                Symbol = null;
                return;
            }
            Symbol = QuotationCenter.QuotCenter.GetSymbol(symbolID);
        }
        /// <summary>
        /// 证券对象
        /// </summary>
        private Cubic.Quotation.SymbolBase Symbol;
        
        private double targetWeight;
        /// <summary>
        /// 目标权重
        /// </summary>
        public double TargetWeight
        {
            get { return targetWeight; }
            set
            {
                if (targetWeight != value)
                {
                    targetWeight = value;
                    OnPropertyChanged("TargetWeight");
                }
            }
        }

        private readonly ObservableCollection<WeightOrderTemplateDetail> orderTemplateDetails = new ObservableCollection<WeightOrderTemplateDetail>();
        /// <summary>
        /// 添加到Detail集合
        /// </summary>
        public ReadOnlyObservableCollection<WeightOrderTemplateDetail> OrderTemplateDetails { get; set; }
        /// <summary>
        /// 将设置好的Symbol和TargetWeight,添加到Detail集合.
        /// </summary>
        public void AddItem(AccountInfo account)
        {
            // Without a resolved security, nothing is added and no message is shown.
            if (Symbol == null)
            {
                return;
            }
            // With an account, GetMainRegIDByExchID must return a non-blank value for the
            // security's exchange; otherwise a message names the account and exchange, and nothing
            // is added. A null account skips this check.
            if (account != null)
            {
                string mainRegID = account.GetMainRegIDByExchID(Symbol.ExchID, null);
                if (string.IsNullOrWhiteSpace(mainRegID))
                {
                    System.Windows.MessageBox.Show(string.Format("资金帐号{0}在市场{1}下面没有对应的股东账号，不能进行委托。", account.AcctID, Symbol.ExchID));
                    return;
                }
            }
            // A listed security is matched with ==. The prompt defaults to No, and Yes only
            // overwrites that detail's target weight, so no second detail or subscription is
            // created.
            if (this.orderTemplateDetails.Any(x => x.Symbol == Symbol))
            {
                if (System.Windows.MessageBox.Show("模板中已经有此证券信息,是否替换?", "是否替换",
                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No)
                    == System.Windows.MessageBoxResult.Yes)
                {
                    this.orderTemplateDetails.First(x => x.Symbol == Symbol).TargetWeight = TargetWeight;
                }
            }
            else
            {
                // The new detail subscribes to quotes for the security as it is built.
                this.orderTemplateDetails.Add(new WeightOrderTemplateDetail(Symbol, TargetWeight));
            }
        }
        /// <summary>
        /// 移除权重委托详细信息
        /// </summary>
        /// <param name="detail"></param>
        public void RemoveItem(WeightOrderTemplateDetail detail)
        {
            // Disposed before removal so that its quote subscription ends.
            detail.Dispose();
            this.orderTemplateDetails.Remove(detail);
        }
        /// <summary>
        /// 导入权重委托Details
        /// </summary>
        /// <param name="list"></param>
        public void AddItems(List<WeightOrderTemplateDetail> list)
        {
            // Import replaces the whole list. The old details are disposed first, and the given
            // ones are added as they are, without AddItem's duplicate or account checks.
            RemoveAll();
            foreach (WeightOrderTemplateDetail item in list)
            {
                this.orderTemplateDetails.Add(item);
            }
        }
        public void RemoveAll()
        {
            foreach (var item in this.orderTemplateDetails)
            {
                item.Dispose();
            }
            this.orderTemplateDetails.Clear();
        }

        #region IDisposable 成员

        /// <summary>
        /// The details are disposed but stay in the collection.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in this.orderTemplateDetails)
            {
                item.Dispose();
            }
        }

        #endregion
    }
}
