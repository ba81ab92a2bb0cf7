/*
 * Lets the user pick one ETF from each of two symbol lists and stores both choices in the user
 * configuration. The constructor loads the markup, builds the save command and attaches the ID
 * change handlers. It then fills both lists from the quotation center's ETF entries and restores
 * the saved IDs from config. The handlers turn a selected ID into a display name, or an empty
 * string when none is chosen. Save copies the two IDs back into the loaded setting object, writes
 * it out and closes the dialog with a true result.
 */
using Cubic.Wizard;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common;
using Cubic.Business;
using QuadeRia.Common.Commands;
using Cubic.Config;
using Cubic.Quotation;
namespace Cubic.CombinQuotationWindow
{
    /// <summary>ZeroStockToETFSetting.xaml 的交互逻辑</summary>
    public class ZeroStockToETFSetting : WindowBase
    {
        /// <summary>
        /// Read from user config in the constructor and reused by Save, which changes only its two
        /// ID fields before writing the whole object back.
        /// </summary>
        private ZeroStockSetting _zeroStockSetting;

        public ZeroStockToETFSetting()
        {
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("ZeroStockToETFSetting.xaml", UriKind.Relative));

            InitCommand();

            // Handlers are attached before the IDs are restored further down, so that restore can
            // already fill the matching name properties.
            SelectedShangHaiSymbolIDChanged += ZeroStockToETFSetting_SelectedShangHaiSymbolIDChanged;
            SelectedShenZhenSymbolIDChanged += ZeroStockToETFSetting_SelectedShenZhenSymbolIDChanged;
            ShangHaiSymbols = new ObservableCollection<SymbolBase>();
            ShangHaiSymbols = new ObservableCollection<SymbolBase>();
            // Entries whose ExchID is '0' fill the ShangHai list; each TargetCode is resolved
            // through GetSymbol and the result is added as is.
            foreach (var item in QuotationCenter.QuotCenter.ETFSymbols.Where(s => s.ExchID == '0'))
            {
                ShangHaiSymbols.Add(BusinessCenter.QuotationCenter.GetSymbol(item.TargetCode));
            }
            ShenZhenSymbols = new ObservableCollection<SymbolBase>();
            // Same mapping for entries whose ExchID is '1', which feed the ShenZhen list.
            foreach (var item in QuotationCenter.QuotCenter.ETFSymbols.Where(s => s.ExchID == '1'))
            {
                ShenZhenSymbols.Add(BusinessCenter.QuotationCenter.GetSymbol(item.TargetCode));
            }
            // The two lines after this dereference the loaded object, so the ZeroStockSetting node
            // must load as an instance.
            ConfigTool.GetNodeInUserConfig<ZeroStockSetting>(out _zeroStockSetting);

            // The saved IDs become the initial selections for both lists.
            SelectedShangHaiSymbolID = _zeroStockSetting.ShangHaiSymbolID;
            SelectedShenZhenSymbolID = _zeroStockSetting.ShenZhenSymbolID;
            
        }

        #region Binding Method
       

        void ZeroStockToETFSetting_SelectedShenZhenSymbolIDChanged()
        {
            // A null or empty ID yields an empty name without any lookup; otherwise the Name of
            // the symbol found for the ID is shown.
            SelectedShenZhenSymbolName = !string.IsNullOrEmpty(SelectedShenZhenSymbolID) ? 
                BusinessCenter.QuotationCenter.GetSymbol(SelectedShenZhenSymbolID).Name : string.Empty;
        }

        void ZeroStockToETFSetting_SelectedShangHaiSymbolIDChanged()
        {
            // Same lookup as the ShenZhen handler, applied to the ShangHai selection.
            SelectedShangHaiSymbolName = !string.IsNullOrEmpty(SelectedShangHaiSymbolID) ? 
                BusinessCenter.QuotationCenter.GetSymbol(SelectedShangHaiSymbolID).Name : string.Empty;
        }


        #endregion

        #region Dependency Properties
        public ObservableCollection<SymbolBase> ShangHaiSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(ShangHaiSymbolsProperty); }
            set { SetValue(ShangHaiSymbolsProperty, value); }
        }
        /// <summary>
        /// All six data properties here are registered the same way: null default, two-way binding
        /// by default, the Journal flag and ControlBase's shared change callback.
        /// </summary>
        public static readonly DependencyProperty ShangHaiSymbolsProperty =
         DependencyProperty.Register("ShangHaiSymbols", typeof(ObservableCollection<SymbolBase>), typeof(ZeroStockToETFSetting),
             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
             ControlBase.DefaultPropertyChangedCallback));

        public string SelectedShangHaiSymbolID
        {
            get { return (string)GetValue(SelectedShangHaiSymbolIDProperty); }
            set { SetValue(SelectedShangHaiSymbolIDProperty, value); }
        }
        public static readonly DependencyProperty SelectedShangHaiSymbolIDProperty =
            DependencyProperty.Register("SelectedShangHaiSymbolID", typeof(string), typeof(ZeroStockToETFSetting),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The constructor attaches the handler that keeps SelectedShangHaiSymbolName in step with
        /// this ID.
        /// </summary>
        public event PropertyChangedHandler SelectedShangHaiSymbolIDChanged;

        public ObservableCollection<SymbolBase> ShenZhenSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(ShenZhenSymbolsProperty); }
            set { SetValue(ShenZhenSymbolsProperty, value); }
        }
        public static readonly DependencyProperty ShenZhenSymbolsProperty =
         DependencyProperty.Register("ShenZhenSymbols", typeof(ObservableCollection<SymbolBase>), typeof(ZeroStockToETFSetting),
             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
             ControlBase.DefaultPropertyChangedCallback));

        public string SelectedShenZhenSymbolID
        {
            get { return (string)GetValue(SelectedShenZhenSymbolIDProperty); }
            set { SetValue(SelectedShenZhenSymbolIDProperty, value); }
        }
        public static readonly DependencyProperty SelectedShenZhenSymbolIDProperty =
            DependencyProperty.Register("SelectedShenZhenSymbolID", typeof(string), typeof(ZeroStockToETFSetting),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SelectedShenZhenSymbolIDChanged;

        /// <summary>
        /// Display-only name derived from the selected ID; Save never writes it to config.
        /// </summary>
        public string SelectedShangHaiSymbolName
        {
            get { return (string)GetValue(SelectedShangHaiSymbolNameProperty); }
            set { SetValue(SelectedShangHaiSymbolNameProperty, value); }
        }
        public static readonly DependencyProperty SelectedShangHaiSymbolNameProperty =
            DependencyProperty.Register("SelectedShangHaiSymbolName", typeof(string), typeof(ZeroStockToETFSetting),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public string SelectedShenZhenSymbolName
        {
            get { return (string)GetValue(SelectedShenZhenSymbolNameProperty); }
            set { SetValue(SelectedShenZhenSymbolNameProperty, value); }
        }
        public static readonly DependencyProperty SelectedShenZhenSymbolNameProperty =
            DependencyProperty.Register("SelectedShenZhenSymbolName", typeof(string), typeof(ZeroStockToETFSetting),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        #endregion

        private void InitCommand()
        {
            // Wraps Save in a DelegateCommand and exposes it through SaveCommand for binding.
            SaveCommand = new DelegateCommand(Save);
        }

        private void Save()
        {
            // Whatever the selections hold, null or empty included, is stored unchanged.
            _zeroStockSetting.ShangHaiSymbolID = SelectedShangHaiSymbolID;
            _zeroStockSetting.ShenZhenSymbolID = SelectedShenZhenSymbolID;
            ConfigTool.SaveUserConfig<ZeroStockSetting>(_zeroStockSetting);
            // Setting DialogResult requires the window to have been shown with ShowDialog; the
            // caller then sees true only after a save.
            DialogResult = true;
            Close();
        }

        #region Commands

        
        public ICommand SaveCommand
        {
            get { return (ICommand)GetValue(SaveCommandProperty); }
            set { SetValue(SaveCommandProperty, value); }
        }
        /// <summary>
        /// Uses the command-specific ControlBase callback, and the value stays null until
        /// InitCommand assigns it.
        /// </summary>
        public static readonly DependencyProperty SaveCommandProperty =
                 DependencyProperty.Register("SaveCommand", typeof(ICommand), typeof(ZeroStockToETFSetting),
                 new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        #endregion
    }


}
