/*
 * A dialog that edits one of the user's amount settings for stock, credit, future or option, taken
 * from GlobalContext.UserContext.CommonAmountSetting. The constructor copies the chosen setting's
 * fields into properties that raise change notification, so the XAML works on local values. OnSure
 * writes every property back into the setting, calls its OnValueChanged and closes with
 * DialogResult true. OnCancel closes without writing anything back. AllRatio gives the XAML the
 * ratio choices built by AmountItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents
{
    public class AmountSettingPlusWindow : WindowBase
    {
        private int type;
        private int maxValue;
        private int defaultAmount;
        private int amount1;
        private int amount2;
        private int amount3;
        private long ratio1;
        private long ratio2;
        private long ratio3;
        //读取GlobalContext.UserContext.CommonAmountSetting用户基本配置的数据,用来保存比例报单
        private readonly Cubic.GlobalInfo.AmountSetting Setting;

        public int Type
        {
            get { return this.type; }
            set
            {
                this.type = value;
                OnPropertyChanged("Type");
            }
        }
        //数量上限
        public int MaxValue
        {
            get { return this.maxValue; }
            private set
            {
                this.maxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }
        //默认项
        public int DefaultAmount
        {
            get { return this.defaultAmount; }
            set
            {
                this.defaultAmount = value;
                OnPropertyChanged("DefaultAmount");
            }
        }
        //下拉项
        public int Amount1
        {
            get { return this.amount1; }
            set
            {
                this.amount1 = value;
                OnPropertyChanged("Amount1");
            }
        }
        //下拉项
        public int Amount2
        {
            get { return this.amount2; }
            set
            {
                this.amount2 = value;
                OnPropertyChanged("Amount2");
            }
        }
        //下拉项
        public int Amount3
        {
            get { return this.amount3; }
            set
            {
                this.amount3 = value;
                OnPropertyChanged("Amount3");
            }
        }
        //比例1
        public long Ratio1
        {
            get { return this.ratio1; }
            set
            {
                this.ratio1 = value;
                OnPropertyChanged("Ratio1");
            }
        }
        //比例2
        public long Ratio2
        {
            get { return this.ratio2; }
            set
            {
                this.ratio2 = value;
                OnPropertyChanged("Ratio2");
            }
        }
        //比例3
        public long Ratio3
        {
            get { return this.ratio3; }
            set
            {
                this.ratio3 = value;
                OnPropertyChanged("Ratio3");
            }
        }

        //使用构造好的比例项
        public List<Tuple<long, string>> AllRatio { get; private set; }

        internal AmountSettingPlusWindow(AmountType type)
        {
            // AllRatio raises no change notification, so it is filled before the XAML is loaded.
            this.AllRatio = AmountItem.AllRatioItems.ToList();

            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("AmountSettingPlusWindow.xaml", UriKind.Relative));
            
            //按类型取对应的数量配置
            switch (type)
            {
                case AmountType.Stock:
                    this.Setting = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting;
                    break;
                case AmountType.Credit:
                    this.Setting = GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting;
                    break;
                case AmountType.Future:
                    this.Setting = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting;
                    break;
                case AmountType.Option:
                    this.Setting = GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting;
                    break;
                default:
                    throw new ArgumentException("type");
            }


            // From here the properties hold copies of the setting's fields. Edits stay local until
            // OnSure writes them back.
            this.MaxValue = int.MaxValue;
            this.Type = this.Setting.Type;
            this.Amount1 = this.Setting.Amount1;
            this.Amount2 = this.Setting.Amount2;
            this.Amount3 = this.Setting.Amount3;
            this.DefaultAmount = this.Setting.DefaultAmount;
            this.Ratio1 = this.Setting.Ratio1;
            this.Ratio2 = this.Setting.Ratio2;
            this.Ratio3 = this.Setting.Ratio3;
            

        }

        /// <summary>
        /// Cancelling writes nothing back, so the shared setting keeps its earlier values.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();

            this.Close();
        }

        //确认保存
        protected override void OnSure()
        {
            base.OnSure();

            // All eight fields are written before OnValueChanged is raised, so listeners never see
            // a half-updated setting.
            this.Setting.Type = this.Type;
            this.Setting.Amount1 = this.Amount1;
            this.Setting.Amount2 = this.Amount2;
            this.Setting.Amount3 = this.Amount3;
            this.Setting.DefaultAmount = this.DefaultAmount;
            this.Setting.Ratio1 = this.Ratio1;
            this.Setting.Ratio2 = this.Ratio2;
            this.Setting.Ratio3 = this.Ratio3;

            this.Setting.OnValueChanged();

            // True tells a caller of ShowDialog that the values were saved.
            this.DialogResult = true;
            this.Close();
        }
    }
}
