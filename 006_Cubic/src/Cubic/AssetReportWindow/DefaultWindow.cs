/*
 * Shows the current asset report. The template selectors and the export command are created before
 * the view loads. A CurrentAssetManager is created only on the first activation, and the view is
 * then told to re-read the three collections it exposes. Until that moment those collections are
 * null and Export does nothing. On dispose, the manager is disposed if it was created.
 */
using System;
using System.Windows;
using Cubic.AssetReportWindow.Components;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.Wizard;
using Microsoft.Win32;
using QuadeRia.Common.Collections.ObjectModel;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.AssetReportWindow
{
    /// <summary>
    /// Current asset report (menu key AssetReport): the logged-in accounts to check, the totals per
    /// account type, each checked account's asset and positions, and the Excel export.
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Null until the window is first activated, and it stays null if that never happens. The
        /// collection properties, Export and OnDispose all check for this.
        /// </summary>
        private CurrentAssetManager manager;

        public AutoSortedObservableCollection<AccountItem> Accounts { get { return manager == null ? null : manager.Accounts; } }
        public AutoSortedObservableCollection<IAsset> CheckedAccounts { get { return manager == null ? null : manager.CheckedAccounts; } }
        public AutoSortedObservableCollection<AccountTypeSummary> TypeSummary { get { return manager == null ? null : manager.TypeSummary; } }

        public AssetPanelTemplateSelector PanelTemplateSelector { get; private set; }
        public AssetHeaderTemplateSelector HeaderTemplateSelector { get; private set; }
        public AssetPositionTemplateSelector PositionTemplateSelector { get; private set; }

        public DelegateCommand ExportCommand { get; private set; }

        public DefaultWindow()
        {
            // These properties raise no change notification, so they are set before LoadComponent,
            // when the view's bindings first read them.
            PanelTemplateSelector = new AssetPanelTemplateSelector(this);
            HeaderTemplateSelector = new AssetHeaderTemplateSelector(this);
            PositionTemplateSelector = new AssetPositionTemplateSelector(this);
            ExportCommand = new DelegateCommand(Export);
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            manager = new CurrentAssetManager();
            // The three properties returned null before this point. Raising the changes makes the
            // view read the manager's collections.
            OnPropertyChanged("Accounts");
            OnPropertyChanged("CheckedAccounts");
            OnPropertyChanged("TypeSummary");
        }

        private void Export()
        {
            var dialog = new SaveFileDialog() { Filter = "Excel|*.xlsx", FileName = "资产报表.xlsx" };
            // The manager is checked first, so before first activation no dialog is even shown.
            if (manager != null && dialog.ShowDialog() == true)
            {
                manager.SaveToExcel(dialog.FileName);
            }
        }

        /// <summary>
        /// Disposes the manager only if it was created; a window never activated has none.
        /// </summary>
        public override void OnDispose()
        {
            if (manager != null)
            {
                manager.Dispose();
            }
            base.OnDispose();
        }
    }
}
