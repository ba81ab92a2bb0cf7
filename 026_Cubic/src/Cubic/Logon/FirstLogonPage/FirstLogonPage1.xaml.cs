/*
 * Shows the first page of the first-logon wizard. On construction it copies the default theme
 * resources for FirstLogonWindow into the page. Its Next button moves on to FirstLogonPage2 and
 * passes along the close callback that the later pages also receive.
 */
using Cubic.Wizard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Cubic.Logon.FirstLogonPage
{
    /// <summary>
    /// FirstLogonPage1.xaml 的交互逻辑
    /// </summary>
    public partial class FirstLogonPage1 : Page
    {
        FirstLogonPage2 page2 = null;
        readonly Action<Boolean, String> CloseAction;
        internal FirstLogonPage1(Action<Boolean, String> closeaction)
        {
            if (closeaction == null)
                throw new ArgumentNullException("closeaction");
            CloseAction = closeaction;
            InitializeComponent();
            // The key is the full name of FirstLogonWindow plus "_Default"; when no dictionary
            // matches, the page keeps only its XAML resources.
            var dickey = (typeof(FirstLogonWindow).FullName) + "_Default";
            var sourced = ThemeManager.FindResourceDictionaryByKey(dickey);
            if (sourced != null)
            {
                foreach (object key in sourced.Keys)
                {
                    this.Resources.Add(key, sourced[key]);
                }
                foreach (ResourceDictionary dictionary in sourced.MergedDictionaries)
                {
                    this.Resources.MergedDictionaries.Add(dictionary);
                }
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Built once and reused, so going back and then forward returns to the same page with
            // its input still in place.
            if (page2 == null)
                page2 = new FirstLogonPage2(CloseAction);
            this.NavigationService.Navigate(page2);
        }
    }
}
