/*
 * Dialog for finding and adding servers. Search parses the IP text and asks the data service for
 * the servers at that address. FoundServers then shows only those whose ServerID is not among the
 * existing servers passed in. Add sends the servers selected in FoundList to the data service. On
 * success it raises ServerInfoSaved with what the service returned and closes; on error it shows
 * the message and stays open. IsBusy is set while each call is pending and cleared in its
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Wizard;
using Mgmt.Models;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.SystemMonitorWindow
{
    /// <summary>
    /// Dialog that searches the servers at an IP address, adds the chosen ones through the data
    /// service and raises ServerInfoSaved with them. Servers already in the list are not offered.
    /// </summary>
    public class ServerSearch : WindowBase
    {
        /// <summary>
        /// Commands and results are dependency properties so that the XAML can bind to them.
        /// </summary>
        public static readonly DependencyProperty IPAddressTextProperty = DependencyProperty.Register(
            "IPAddressText", typeof(string), typeof(ServerSearch));

        public static readonly DependencyProperty FoundServersProperty = DependencyProperty.Register(
            "FoundServers", typeof(ObservableCollection<ServerInfo>), typeof(ServerSearch));

        public static readonly DependencyProperty SearchCommandProperty = DependencyProperty.Register(
            "SearchCommand", typeof(ICommand), typeof(ServerSearch));

        public static readonly DependencyProperty AddCommandProperty = DependencyProperty.Register(
            "AddCommand", typeof(ICommand), typeof(ServerSearch));

        public event EventHandler<ServerInfoSavedEventArgs> ServerInfoSaved;

        private readonly IDataService _dataService;
        /// <summary>
        /// May be null; then no found server is filtered out.
        /// </summary>
        private readonly IEnumerable<ServerInfo> _existingServers;

        public ServerSearch(IEnumerable<ServerInfo> existingServers)
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ServerSearch.xaml", UriKind.Relative));
            Caption = "搜索服务器";
            _dataService = ServiceLocator.GetService();
            _existingServers = existingServers;
            // Commands are assigned after LoadComponent; as dependency properties, the bindings
            // already made still pick them up.
            SearchCommand = new DelegateCommand(search);
            AddCommand = new DelegateCommand(add);
        }

        public string IPAddressText
        {
            get => (string)GetValue(IPAddressTextProperty);
            set => SetValue(IPAddressTextProperty, value);
        }

        public ObservableCollection<ServerInfo> FoundServers
        {
            get => (ObservableCollection<ServerInfo>)GetValue(FoundServersProperty);
            set => SetValue(FoundServersProperty, value);
        }

        public ICommand SearchCommand
        {
            get => (ICommand)GetValue(SearchCommandProperty);
            set => SetValue(SearchCommandProperty, value);
        }

        public ICommand AddCommand
        {
            get => (ICommand)GetValue(AddCommandProperty);
            set => SetValue(AddCommandProperty, value);
        }

        private void search()
        {
            IPAddress ip;
            // Text that is not a valid IP address ends the search quietly, with no message.
            if (!IPAddress.TryParse(IPAddressText, out ip))
                return;

            IsBusy = true;
            _dataService.SearchServers(ip, (servers, ex) =>
            {
                // IsBusy is cleared before the error check, so it is also cleared on failure.
                IsBusy = false;
                if (ex != null)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                // A null result gives an empty list. For example, found IDs 1, 2 and 3 with
                // existing ID 2 leave 1 and 3.
                FoundServers = (servers ?? new ServerInfo[0])
                    .Where(s => _existingServers == null || !_existingServers.Any(e => e.ServerID == s.ServerID))
                    .ToObservableCollection();
            });
        }

        private void add()
        {
            // The selection is read from the list box itself because several servers can be
            // chosen; with none chosen, nothing is sent.
            var selected = GetElementByName<ListBox>("FoundList").SelectedItems.Cast<ServerInfo>().ToList();
            if (selected.Count == 0)
                return;

            IsBusy = true;
            _dataService.TryAddServerInfos(selected, (saved, ex) =>
            {
                IsBusy = false;
                if (ex == null)
                {
                    if (ServerInfoSaved != null)
                        ServerInfoSaved(this, new ServerInfoSavedEventArgs(saved));
                    Close();
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            });
        }
    }
}
