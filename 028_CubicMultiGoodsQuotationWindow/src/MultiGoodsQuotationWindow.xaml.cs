/*
 * Shows quotations for a list of goods symbols in a WPF window and stores that list in the user
 * config. On first activation, GetInitInfo loads the saved symbols into the bound SymbolIDList. If
 * the saved list is empty, it seeds sixteen default symbols instead. The grid is then sized 3×3
 * for up to nine symbols and 4×4 for more. On dispose, the current list is copied back into
 * MyConfig and saved. Double-clicking a quotation runs MyCommand, which by default opens a
 * tendency window for that symbol. SymbolIDNode is the change-notifying item each entry binds to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.Config;
using Cubic.MultiGoodsQuotationWindow.Config;
using System.Windows.Media.Effects;
using Cubic.QuotationComponents;
using System.ComponentModel;

namespace Cubic.MultiGoodsQuotationWindow
{
    public partial class MultiGoodsQuotationWindow : WindowBase
    {
        /// <summary>
        /// Filled by GetInitInfo and stays null if the user config has no such node. OnDispose
        /// creates a fresh instance in that case and when Goods is null.
        /// </summary>
        public Config.MultiGoodsQuotationWindow MyConfig = null;


        #region 依存属性、自动触发属性
        public ObservableCollection<SymbolIDNode> SymbolIDList
        {
            get { return (ObservableCollection<SymbolIDNode>)GetValue(SymbolIDListProperty); }
            set { SetValue(SymbolIDListProperty, value); }
        }

        /// <summary>
        /// Two-way by default, so a bound control can replace the whole collection. Changes go
        /// through DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDListProperty = DependencyProperty.Register(
                     "SymbolIDList", typeof(ObservableCollection<SymbolIDNode>), typeof(MultiGoodsQuotationWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler SymbolIDListChanged;

  
        public static readonly DependencyProperty ColumnCountProperty = DependencyProperty.Register(
                    "ColumnCount", typeof(int), typeof(MultiGoodsQuotationWindow), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }
        public event PropertyChangedHandler ColumnCountChanged;


        public static readonly DependencyProperty RowCountProperty = DependencyProperty.Register(
                     "RowCount", typeof(int), typeof(MultiGoodsQuotationWindow), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }
        public event PropertyChangedHandler RowCountChanged;
        #endregion
        /// <summary>
        /// 初始化MultiGoodsQuotationWindow类的新实例。
        /// </summary>
        public MultiGoodsQuotationWindow()
        {
            // Loads the window's XAML from a URI built by XamlHelper, not through a generated
            // InitializeComponent.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("MultiGoodsQuotationWindow.xaml", UriKind.Relative));
            IsRecursiveTriggerEnabled = false;
            // Stores the command once; the DefaultMyCommand getter builds a new DelegateCommand on
            // every read.
            MyCommand = DefaultMyCommand;
            // Must be non-null before OnFirstActived, because GetInitInfo adds items without
            // checking for null.
            SymbolIDList = new ObservableCollection<SymbolIDNode>();
        }

        protected override void OnFirstActived()
        {
            GetInitInfo();
            if (SymbolIDList != null)
            {
                // The grid size follows the symbol count: 0 to 9 symbols give 3×3, and anything
                // above, including the 16 defaults, gives 4×4. Counts over 16 still get 4×4.
                if (SymbolIDList.Count <= 9)
                {
                    ColumnCount = 3;
                    RowCount = 3;
                }
                else
                {
                    ColumnCount = 4;
                    RowCount = 4;
                }
            }

            // The base activation logic runs only after the list and grid size are set.
            base.OnFirstActived();
        }

        #region IDispose 成员
        public override void OnDispose()
        {
            base.OnDispose();
            // Covers both the case where GetInitInfo found nothing and the case where the loaded
            // config lacks Goods.
            if (MyConfig == null || MyConfig.Goods == null)
            {
                MyConfig = new Config.MultiGoodsQuotationWindow();
            }
            if (MyConfig.Goods.Node == null)
            {
                MyConfig.Goods.Node = new List<Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo>();
            }
            // Clears first so the saved list matches SymbolIDList exactly, including removals.
            // IsClick is not saved.
            MyConfig.Goods.Node.Clear();
            foreach (SymbolIDNode symbol in SymbolIDList)
            {
                if (symbol != null)
                {
                    Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo currentsymbol = new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo();
                    currentsymbol.SymbolID = symbol.SymbolID;
                    currentsymbol.GoodsType = symbol.GoodsType;

                    MyConfig.Goods.Node.Add(currentsymbol);
                }
            }
            // Writes the rebuilt config back to the user config store so the next GetInitInfo
            // reads this list.
            ConfigTool.SaveUserConfig(MyConfig);
        }
        #endregion

        private void GetInitInfo()
        {
            // The out parameter may come back null, and the following check guards against that.
            ConfigTool.GetNodeInUserConfig<Cubic.MultiGoodsQuotationWindow.Config.MultiGoodsQuotationWindow>(out MyConfig);
            if (MyConfig != null && MyConfig.Goods != null && MyConfig.Goods.Node != null)
            {
                // Only an existing but empty list is replaced by the defaults. A missing config,
                // Goods or Node leaves SymbolIDList empty, which OnFirstActived turns into a 3×3
                // grid.
                if (MyConfig.Goods.Node.Count == 0)
                {
                    MyConfig.Goods.Node = new List<Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo>
                    {
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000001"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000002"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000004"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000005"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000006"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000007"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000008"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo{ SymbolID = "1000009"},

                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600000"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600004"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600005"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600006"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600007"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600008"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600009"},
                        new Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo(){ SymbolID = "0600010"}
                    };
                }
                foreach (Cubic.MultiGoodsQuotationWindow.Config.SymbolInfo symbol in MyConfig.Goods.Node)
                {
                    if (symbol != null)
                    {
                        // Null entries in the saved list are skipped. Every restored node starts
                        // with IsClick false.
                        SymbolIDList.Add(new SymbolIDNode()
                        {
                            SymbolID = symbol.SymbolID,
                            GoodsType = symbol.GoodsType,
                            IsClick = false

                        });
                    }
                }


            }



        }

        #region ITrigger 成员
        /// <summary>
        /// Trigger notifications are received but ignored; this window reacts to none of them.
        /// </summary>
        protected override void InnerTrigger(TriggerInfo source, string name, object value)
        {

        }

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {

        }

        #endregion


        #region ITriggerControl 成员

        /// <summary>
        /// No group or automatic trigger behaviour is defined for this window.
        /// </summary>
        protected override void GroupTrigger(bool outer)
        {

        }

        protected override void AutoTrigger(string name, object value, DependencyProperty property)
        {

        }

        #endregion

        #region 按钮绑定的必须的方法

        /// <summary>
        /// The change callback is ControlBase.DefaultControlCommandChangedCallback, shared with
        /// other controls.
        /// </summary>
        public static readonly DependencyProperty MyCommandProperty = DependencyProperty.Register(
"MyCommand", typeof(ICommand), typeof(MultiGoodsQuotationWindow),
new FrameworkPropertyMetadata(
    ControlBase.DefaultControlCommandChangedCallback
)
);
        public ICommand MyCommand
        {
            get { return (ICommand)GetValue(MyCommandProperty); }
            set { SetValue(MyCommandProperty, value); }
        }


        private void Tile_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Passes sender and event args together as a two-element object array to whatever
            // command is currently assigned.
            MyCommand.Execute(new object[] { sender, e });
        }

        public ICommand DefaultMyCommand
        {
            get
            {
                // The sender is typed as a MultiGoodsQuotation. A tendency window owned by this
                // window opens only when that quotation has a Symbol, so double-clicking an empty
                // one does nothing.
                return new DelegateCommand<QuotationComponents.MultiGoodsQuotation, MouseButtonEventArgs>(
              (s, e) =>
              {
                  if (s.Symbol != null)
                  {
                      Business.SymbolTendencyWindow.Show(s.Symbol, Window);
                  }
              });
            }
        }
        #endregion

    }


    // 实体类
    public class SymbolIDNode : INotifyPropertyChanged
    {
        private string symbolID;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string SymbolID
        {
            get { return symbolID; }
            set
            {
                symbolID = value;
                OnPropertyChanged("SymbolID");
            }
        }

        private int _goodsType;
        public int GoodsType
        {
            get { return _goodsType; }
            set
            {
                // Unlike SymbolID and IsClick, assigning the current value is a no-op and raises
                // no notification.
                if (_goodsType == value)
                {
                    return;
                }
                else
                    _goodsType = value;
                OnPropertyChanged("GoodsType");
            }
        }

        private bool isClick;
        /// <summary>
        /// Restored nodes start false. Each set notifies bindings, with no equality check.
        /// </summary>
        public bool IsClick
        {
            get { return isClick; }
            set
            {
                isClick = value;
                OnPropertyChanged("IsClick");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check covers the case where no binding has subscribed yet.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }
}
