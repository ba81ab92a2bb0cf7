using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Wizard.Helpers;
using Cubic.OptionTradeWindow.BasicOptionStrategyComponents;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权基础策略
    /// </summary>
    public class BasicOptionStrategy : WindowBase
    {
        /// <summary>
        /// Loads the window layout from XAML relative to this assembly. The strategy makers build
        /// the strategies of the options listed for the chosen underlying and month.
        /// </summary>
        public BasicOptionStrategy()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategy.xaml", UriKind.Relative));
            EndDates = new ObservableCollection<DateTime>();
            Makers = new List<StrategyMakerBase>
            {
                new LongPutStrategyMaker(),
                new ShortCallLongOrShortPutSpreadStrategyMaker(),
                new ShortPutLongOrShortCallSpreadStrategyMaker(),
                new LongStrangleStraddleStrategyMaker(),
                new ShortStrangleStraddleStrategyMaker()
            };
            foreach (var maker in Makers)
            {
                maker.StrategyTypeChanged += Maker_StrategyTypeChanged;
            }
        }

        /// <summary>
        /// The strategy makers, in the order the view's strategy buttons name them.
        /// </summary>
        public List<StrategyMakerBase> Makers { get; private set; }

        private string underlyingID;
        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingID
        {
            get { return underlyingID; }
            set
            {
                if (underlyingID == value)
                    return;
                underlyingID = value;
                OnPropertyChanged("UnderlyingID");
                EndDates.Clear();
                foreach (var date in Options().Where(x => x.EndDate.HasValue).Select(x => x.EndDate.Value).Distinct().OrderBy(x => x))
                {
                    EndDates.Add(date);
                }
                SelectedEndDate = EndDates.Count > 0 ? EndDates[0] : null;
            }
        }

        /// <summary>
        /// 到期月份
        /// </summary>
        public ObservableCollection<DateTime> EndDates { get; private set; }

        private DateTime? selectedEndDate;
        public DateTime? SelectedEndDate
        {
            get { return selectedEndDate; }
            set
            {
                selectedEndDate = value;
                OnPropertyChanged("SelectedEndDate");
                OptionSymbols = value == null ? null : Options().Where(x => x.EndDate == value).ToList();
            }
        }

        private List<CNOSymbol> optionSymbols;
        /// <summary>
        /// The options of the underlying and month, handed to the option list and to every maker.
        /// </summary>
        public List<CNOSymbol> OptionSymbols
        {
            get { return optionSymbols; }
            set
            {
                optionSymbols = value;
                OnPropertyChanged("OptionSymbols");
                foreach (var maker in Makers)
                {
                    maker.SetInfo(optionSymbols);
                }
                StrategyPackage = CurrentMaker == null ? null : CurrentMaker.GetStrategyPackage();
            }
        }

        private AccountInfo accountInfo;
        /// <summary>
        /// 账号: the strategies are priced and ordered for it.
        /// </summary>
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            set { accountInfo = value; OnPropertyChanged("AccountInfo"); }
        }

        private StrategyMakerBase currentMaker;
        /// <summary>
        /// The maker of the chosen strategy; the view shows its price levels.
        /// </summary>
        public StrategyMakerBase CurrentMaker
        {
            get { return currentMaker; }
            private set { currentMaker = value; OnPropertyChanged("CurrentMaker"); }
        }

        private StrategyPackage strategyPackage;
        /// <summary>
        /// The strategies of the chosen type, for the detail list.
        /// </summary>
        public StrategyPackage StrategyPackage
        {
            get { return strategyPackage; }
            set { strategyPackage = value; OnPropertyChanged("StrategyPackage"); }
        }

        /// <summary>
        /// 选择策略: the parameter is the BasicStrategyType of the button.
        /// </summary>
        public ICommand SelectStrategyCommand
        {
            get
            {
                return new DelegateCommand<BasicStrategyType>(type =>
                {
                    var maker = MakerOf(Makers, type);
                    maker.SelectedStrategyType = type;
                    CurrentMaker = maker;
                    StrategyPackage = maker.GetStrategyPackage();
                });
            }
        }

        /// <summary>
        /// The maker that builds a strategy type.
        /// </summary>
        internal static StrategyMakerBase MakerOf(IEnumerable<StrategyMakerBase> makers, BasicStrategyType type)
        {
            switch (type)
            {
                case BasicStrategyType.LongPut:
                    return makers.OfType<LongPutStrategyMaker>().First();
                case BasicStrategyType.ShortCall:
                case BasicStrategyType.LongOrShortPutSpread:
                    return makers.OfType<ShortCallLongOrShortPutSpreadStrategyMaker>().First();
                case BasicStrategyType.ShortPut:
                case BasicStrategyType.LongOrShortCallSpread:
                    return makers.OfType<ShortPutLongOrShortCallSpreadStrategyMaker>().First();
                case BasicStrategyType.LongStrangle:
                case BasicStrategyType.LongStraddle:
                    return makers.OfType<LongStrangleStraddleStrategyMaker>().First();
                default:
                    return makers.OfType<ShortStrangleStraddleStrategyMaker>().First();
            }
        }

        private void Maker_StrategyTypeChanged(object sender, EventArgs e)
        {
            // A level changed on the maker shown: its strategies are built again.
            if (sender == CurrentMaker)
            {
                StrategyPackage = CurrentMaker.GetStrategyPackage();
            }
        }

        private IEnumerable<CNOSymbol> Options()
        {
            if (string.IsNullOrWhiteSpace(UnderlyingID))
                return Enumerable.Empty<CNOSymbol>();
            return BusinessCenter.QuotationCenter.AllSymbols
                .Where(x => x.SymbolType == SymbolType.Option).Cast<CNOSymbol>()
                .Where(x => x.BasicStkId == UnderlyingID);
        }

        public override void OnDispose()
        {
            base.OnDispose();
            foreach (var maker in Makers)
            {
                maker.StrategyTypeChanged -= Maker_StrategyTypeChanged;
                maker.Dispose();
            }
        }
    }
}
