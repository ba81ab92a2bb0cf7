using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Config;
using Cubic.Wizard;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// The risk reminder list (menu key SystemMessage): RiskPromptBoss.Messages, a detail window
    /// per message type, and "do not prompt again today" saved in the user config on close.
    /// </summary>
    public class RiskPromptBrief : WindowBase
    {
        public RiskPromptBrief()
        {
            // Opened from the menu before any reminder ran: gather the messages now.
            if (RiskPromptBoss.Messages == null)
            {
                RiskPromptBoss.GetRiskPromptInfos();
                RiskPromptBoss.Messages = RiskPromptBoss.GetTotalRiskMessage();
            }
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"RiskPrompt\RiskPromptBrief.xaml", UriKind.Relative));
            // A message's double-click opens its detail (the ListBoxItem takes the press itself).
            GetElementByName<ListBox>("messages").MouseDoubleClick += (s, e) =>
            {
                var item = e.OriginalSource is DependencyObject ? ((DependencyObject)e.OriginalSource).TryFindParentWPF<ListBoxItem>() : null;
                if (item != null)
                    ShowDetailCommand.Execute(item.DataContext);
            };
        }

        public ObservableCollection<RiskMessage> Messages
        {
            get { return RiskPromptBoss.Messages; }
        }

        public bool DoNotPrompted { get; set; }

        public ICommand ShowDetailCommand
        {
            get
            {
                return new DelegateCommand<RiskMessage>(message =>
                {
                    if (message == null) return;
                    var detail = new RiskPromptDetail();
                    detail.RiskCode = message.MsgType;
                    detail.Show(Window);
                });
            }
        }

        protected override void OnSure()
        {
            RiskPromptCfg cfg;
            ConfigTool.GetNodeInUserConfig<RiskPromptCfg>(out cfg);
            if (cfg != null)
            {
                cfg.DoNotPrompted = DoNotPrompted;
                cfg.Date = DateTime.Now.ToString("yyyy-MM-dd");
                ConfigTool.SaveUserConfig<RiskPromptCfg>(cfg);
            }
            base.OnSure();
        }
    }
}
