using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Captcha: shows a random code (IndentifyingCode) that the user types back. DisplayMode "1"
    /// draws digits only, any other mode digits and letters. A click or a rising Refresh draws a
    /// new code; the first one is drawn when the control is loaded.
    /// </summary>
    public class CheckCode : TextBlock
    {
        private const string Digits = "0123456789";
        private const string Letters = "ABCDEFGHJKLMNPQRSTUVWXYZ";
        private static readonly Random random = new Random();

        public static readonly DependencyProperty IndentifyingCodeProperty = DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(CheckCode),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(string), typeof(CheckCode),
            new FrameworkPropertyMetadata("1", (d, e) => ((CheckCode)d).RefreshCode()));

        public static readonly DependencyProperty RefreshProperty = DependencyProperty.Register("Refresh", typeof(bool), typeof(CheckCode),
            new FrameworkPropertyMetadata(false, (d, e) => { if ((bool)e.NewValue) ((CheckCode)d).RefreshCode(); }));

        public CheckCode()
        {
            FontSize = 16;
            FontWeight = FontWeights.Bold;
            Background = Brushes.WhiteSmoke;
            Cursor = Cursors.Hand;
            MouseLeftButtonUp += (s, e) => RefreshCode();
            // The first code is drawn once the view's bindings are in place, so the bound source
            // gets it rather than replacing it.
            Loaded += CheckCode_Loaded;
        }

        private void CheckCode_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= CheckCode_Loaded;
            RefreshCode();
        }

        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }

        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        public bool Refresh
        {
            get { return (bool)GetValue(RefreshProperty); }
            set { SetValue(RefreshProperty, value); }
        }

        public void RefreshCode()
        {
            string chars = DisplayMode == "1" ? Digits : Digits + Letters;
            var code = new char[4];
            lock (random)
            {
                for (int i = 0; i < code.Length; i++) code[i] = chars[random.Next(chars.Length)];
            }
            IndentifyingCode = new string(code);
            Text = IndentifyingCode;
        }
    }
}
