/*
 * Shows one account's history asset report over a date range. Query asks the HistoryAssetManager
 * for the selected account's asset and starts its asynchronous query for Begin to End. When the
 * query completes, its callback sets Asset, which the view shows. Both export commands wait for an
 * Asset: they open a save dialog and let it write either the current table or all tables to the
 * chosen file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History;
using Cubic.Business;
using Cubic.Wizard;
using Microsoft.Win32;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.AssetReportWindow
{
    /// <summary>
    /// History asset report (menu key HisAssetReport): one account's daily summaries and positions
    /// between two dates, queried from the server, and their Excel export.
    /// </summary>
    public class HistoryReportWindow : WindowBase
    {
        /// <summary>
        /// Created with the window and kept for its whole life. Each Query asks it for the asset of
        /// the selected account.
        /// </summary>
        private readonly HistoryAssetManager manager = new HistoryAssetManager();

        public IEnumerable<AccountInfo> AccountInfos { get { return BusinessCenter.AccountCenter.AccountInfos; } }

        private AccountInfo selectedAccount;
        public AccountInfo SelectedAccount { get { return selectedAccount; } set { selectedAccount = value; OnPropertyChanged("SelectedAccount"); } }

        /// <summary>
        /// The range defaults to one month back through today. Opened on 31 March, AddMonths clamps
        /// the start to the last day of February.
        /// </summary>
        private DateTime begin = DateTime.Today.AddMonths(-1);
        public DateTime Begin { get { return begin; } set { begin = value; OnPropertyChanged("Begin"); } }

        private DateTime end = DateTime.Today;
        public DateTime End { get { return end; } set { end = value; OnPropertyChanged("End"); } }

        private IHistoryAsset asset;
        /// <summary>
        /// Set only by the query callback; until then both exports do nothing.
        /// </summary>
        public IHistoryAsset Asset { get { return asset; } private set { asset = value; OnPropertyChanged("Asset"); } }

        public DelegateCommand QueryCommand { get; private set; }
        public DelegateCommand ExportCurrentCommand { get; private set; }
        public DelegateCommand ExportAllCommand { get; private set; }

        public HistoryReportWindow()
        {
            QueryCommand = new DelegateCommand(Query);
            // Asset is read when the command runs, not when it is built, so the export uses
            // whatever result is shown at that moment.
            ExportCurrentCommand = new DelegateCommand(() => Export(x => Asset.GetCurrentExportTable(x)));
            ExportAllCommand = new DelegateCommand(() => Export(x => Asset.GetAllExportTable(x)));
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("HistoryReportWindow.xaml", UriKind.Relative));
        }

        private void Query()
        {
            var found = manager.GetAsset(SelectedAccount);
            // When GetAsset finds nothing, the click does nothing and the result already shown
            // stays.
            if (found != null)
            {
                // The previous Asset stays on screen until the callback replaces it.
                found.QueryAsync(Begin, End, x => Asset = x);
            }
        }

        private void Export(Action<string> save)
        {
            var dialog = new SaveFileDialog() { Filter = "Excel|*.xlsx", FileName = "历史资产报表.xlsx" };
            // Asset is checked first, so with no result yet no dialog opens.
            if (Asset != null && dialog.ShowDialog() == true)
            {
                save(dialog.FileName);
            }
        }
    }
}
