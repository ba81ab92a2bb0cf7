namespace Cubic.AccountManage {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    
    
    public class Commision : IAccount {
        
        // Methods
        public Commision() {
        }

        // Properties
        public char ExchID { get; set; }
        public string StkID { get; set; }
        public string F_ProductID { get; set; }
        public int SortSerial { get; set; }
        public char FeeType { get; set; }
        public double OpenCloseRate { get; set; }
        public double OpenCloseFee { get; set; }
        public double CloseTodayRate { get; set; }
        public double CloseTodayFee { get; set; }
        public double DeliverRate { get; set; }
        public double DeliverFee { get; set; }
        public char ValueType { get; set; }
        public char AddOrUpdate { get; set; }
        public Cubic.Account.F_HedgeFlag F_hedgeFlag { get; set; }
    }
    
    public class FutureMargin : IAccount {
        
        // Methods
        public FutureMargin() {
        }

        // Properties
        public char ExchID { get; set; }
        public string StkID { get; set; }
        public char BsType { get; set; }
        public double HedgingMarginRate { get; set; }
        public double ArbMarginRate { get; set; }
        public string F_ProductId { get; set; }
        public int SortSerial { get; set; }
        public char FeeType { get; set; }
        public double MarginRate { get; set; }
        public double MarginAmt { get; set; }
        public char ValueType { get; set; }
        public Cubic.Account.F_HedgeFlag F_hedgeFlag { get; set; }
        public char AddOrUpdate { get; set; }
    }
    
    public class TradingFee : IAccount {
        
        // Methods
        public TradingFee() {
        }

        // Properties
        public double CommisionRate { get; set; }
        public char ExchID { get; set; }
        public string StkType { get; set; }
        public string TradeType { get; set; }
        public char BsType { get; set; }
        public char ValueType { get; set; }
        public char AddOrUpdate { get; set; }
        public char FeeType { get; set; }
    }
    
    public class StaticInfo {
        
        // Fields
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _FeeTypes;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _AcctAttribute;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _HedgeFlags;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _CurrencyIDs;
        private static System.Collections.Generic.List<CodeOrName> _ExchIDs;
        private static System.Collections.Generic.List<CodeOrName> _StockExchIDs;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _StkTypes;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _TradeTypes;
        private static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> _BSTypes;
        private static System.Collections.Generic.List<GlobalThirdSystemID> _ThirdSystemID;
        private static System.Collections.Generic.Dictionary<char, System.Collections.ObjectModel.ObservableCollection<Cubic.GlobalInfo.GlobalConst>> _produceIDs = new System.Collections.Generic.Dictionary<char, System.Collections.ObjectModel.ObservableCollection<Cubic.GlobalInfo.GlobalConst>>();
        
        // Methods
        public StaticInfo() {
        }

        // Properties
        public static System.Collections.Generic.Dictionary<char, System.Collections.ObjectModel.ObservableCollection<Cubic.GlobalInfo.GlobalConst>> ProduceIDs {
            get {
                return _produceIDs;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> FeeTypes {
            get {
                if (_FeeTypes != null && _FeeTypes.Count != 0) {
                    return _FeeTypes;
                }
                _FeeTypes = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("FutureFeeType");
                _FeeTypes.Sort(new FeeTypeComparer());
                return _FeeTypes;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> AcctAttribute {
            get {
                if (_AcctAttribute != null && _AcctAttribute.Count != 0) {
                    return _AcctAttribute;
                }
                _AcctAttribute = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("AcctAttribute");
                return _AcctAttribute;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> HedgeFlags {
            get {
                if (_HedgeFlags != null && _HedgeFlags.Count != 0) {
                    return _HedgeFlags;
                }
                _HedgeFlags = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("F_hedgeFlag");
                return _HedgeFlags;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> CurrencyIDs {
            get {
                if (_CurrencyIDs != null && _CurrencyIDs.Count != 0) {
                    return _CurrencyIDs;
                }
                _CurrencyIDs = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("CurrencyID");
                return _CurrencyIDs;
            }
        }
        public static System.Collections.Generic.List<CodeOrName> ExchIDs {
            get {
                if (_ExchIDs != null && _ExchIDs.Count != 0) {
                    return _ExchIDs;
                }
                System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> futureExchanges = new System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst>() {
                    Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "F"),
                    Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "S"),
                    Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "D"),
                    Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "Z")
                };
                _ExchIDs = new System.Collections.Generic.List<CodeOrName>();
                foreach (Cubic.GlobalInfo.GlobalConst exchange in futureExchanges) {
                    _ExchIDs.Add(new CodeOrName() { Code = exchange.InteriorId[0], Display = exchange.DisplayName });
                }
                return _ExchIDs;
            }
        }
        public static System.Collections.Generic.List<CodeOrName> StockExchIDs {
            get {
                if (_StockExchIDs != null && _StockExchIDs.Count != 0) {
                    return _StockExchIDs;
                }
                Cubic.GlobalInfo.GlobalConst firstExchange = Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "0");
                Cubic.GlobalInfo.GlobalConst secondExchange = Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "1");
                Cubic.GlobalInfo.GlobalConst thirdExchange = Cubic.GlobalInfo.GlobalConst.GetGlobalConst("ExchID", "5");
                _StockExchIDs = new System.Collections.Generic.List<CodeOrName>() {
                    new CodeOrName() { Code = firstExchange.InteriorId[0], Display = firstExchange.DisplayName },
                    new CodeOrName() { Code = secondExchange.InteriorId[0], Display = secondExchange.DisplayName },
                    new CodeOrName() { Code = thirdExchange.InteriorId[0], Display = thirdExchange.DisplayName }
                };
                return _StockExchIDs;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> StkTypes {
            get {
                if (_StkTypes != null && _StkTypes.Count != 0) {
                    return _StkTypes;
                }
                _StkTypes = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("StkType");
                return _StkTypes;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> TradeTypes {
            get {
                if (_TradeTypes != null && _TradeTypes.Count != 0) {
                    return _TradeTypes;
                }
                _TradeTypes = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("TradeType");
                return _TradeTypes;
            }
        }
        public static System.Collections.Generic.List<Cubic.GlobalInfo.GlobalConst> BSTypes {
            get {
                if (_BSTypes != null && _BSTypes.Count != 0) {
                    return _BSTypes;
                }
                _BSTypes = Cubic.GlobalInfo.GlobalConst.GetGlobalConstDataList("StockFeeBSType");
                return _BSTypes;
            }
        }
        public static System.Collections.Generic.List<GlobalThirdSystemID> ThirdSystemID {
            get {
                if (_ThirdSystemID != null && _ThirdSystemID.Count != 0) {
                    return _ThirdSystemID;
                }
                System.Collections.Generic.IEnumerable<Cubic.GlobalInfo.ThirdSystemInfo> thirdSystems = Cubic.GlobalInfo.ThirdSystemInfo.ThirdSystemInfos;
                if (thirdSystems != null) {
                    _ThirdSystemID = new System.Collections.Generic.List<GlobalThirdSystemID>();
                    foreach (Cubic.GlobalInfo.ThirdSystemInfo info in thirdSystems) {
                        GlobalThirdSystemID item = new GlobalThirdSystemID();
                        item.ThirdSystemID = info.ThirdSystemId;
                        item.ThirdSystemName = info.ThirdSystemName;
                        item.SupportAttributeList = info.SupportAttributeList;
                        _ThirdSystemID.Add(item);
                    }
                }
                return _ThirdSystemID;
            }
        }
    }
    
    public class CodeOrName {
        
        // Methods
        public CodeOrName() {
        }

        // Properties
        public char Code { get; set; }
        public string Display { get; set; }
    }
    
    internal class FeeTypeComparer : Comparer<Cubic.GlobalInfo.GlobalConst> {
        
        // Methods
        public override int Compare(Cubic.GlobalInfo.GlobalConst x, Cubic.GlobalInfo.GlobalConst y) {
            return x.DisplayName.CompareTo(y.DisplayName);
        }
    }
    
    public class ControlHelper {
        
        // Methods
        public ControlHelper() {
        }
        public static void RefreshDataGridRowTemplate(DataGrid dataGrid, int rowIndex) {
            int columnCount = dataGrid.Columns.Count;
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++) {
                DataGridCell cell = GetJustCell(dataGrid, rowIndex, columnIndex);
                if (cell != null) {
                    cell.IsEditing = !cell.IsEditing;
                }
            }
        }
        public static DataGridCell GetJustCell(DataGrid dataGrid, int rowIndex, int cellIndex) {
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
            if (presenter == null) {
                return null;
            }
            return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(cellIndex);
        }
        public static T GetVisualChild<T>(Visual parent) where T : Visual {
            T child = default(T);
            if (parent == null) {
                return default(T);
            }
            int childCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childCount; i++) {
                Visual visual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = visual as T;
                if (child == null) {
                    child = GetVisualChild<T>(visual);
                }
                if (child != null) {
                    break;
                }
            }
            return child;
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static T TryFindParent<T>(System.Windows.DependencyObject child) where T : class {
            System.Windows.DependencyObject parentObject = GetParentObject(child);
            if (parentObject == null && child is Grid) {
                parentObject = (child as Grid).Parent;
            }
            if (parentObject == null) {
                return default(T);
            }
            T parent = parentObject as T;
            if (parent != null) {
                return parent;
            }
            return TryFindParent<T>(parentObject);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static System.Windows.DependencyObject GetParentObject(System.Windows.DependencyObject child) {
            if (child == null) {
                return null;
            }
            ContentElement contentElement = child as ContentElement;
            System.Windows.DependencyObject parent = null;
            if (contentElement != null) {
                parent = ContentOperations.GetParent(contentElement);
                if (parent != null) {
                    return parent;
                }
                FrameworkContentElement frameworkContentElement = contentElement as FrameworkContentElement;
                if (frameworkContentElement == null) {
                    return null;
                }
                return frameworkContentElement.Parent;
            }
            parent = VisualTreeHelper.GetParent(child);
            if (parent == null && child is FrameworkElement) {
                return (child as FrameworkElement).Parent;
            }
            return parent;
        }
    }
}

namespace Cubic.AccountManage.Properties {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [CompilerGenerated]
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        // Fields
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        
        // Methods
        internal Resources() {
        }

        // Properties
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager manager = new ResourceManager("Cubic.AccountManage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
