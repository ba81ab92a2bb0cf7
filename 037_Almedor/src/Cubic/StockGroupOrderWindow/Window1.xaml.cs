/*
 * Dialog that lets the user pick up to two shortcut keys from a fixed list and reports whether it
 * was confirmed. The constructor loads the XAML, builds the key list and then looks up ComboBox1.
 * The selected keys and indexes are dependency properties that bind two-way by default.
 * IsSureToUpdate starts false on first activation and is set by the Sure and Cancel commands just
 * before the window closes, so a caller should read it after closing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System.Windows;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// AddShortCut.xaml 的互动逻辑
    /// </summary>
    public class AddShortCut : WindowBase
    {
        #region Dependency Properties
        /// <summary>
        /// The registered default is null, so the constructor must assign a new collection before
        /// any Add call.
        /// </summary>
        public static readonly DependencyProperty ShortCutKeysProperty =
                    DependencyProperty.Register(
                        "ShortCutKeys",
                        typeof(ObservableCollection<String>),
                        typeof(AddShortCut),
                        new FrameworkPropertyMetadata(
                               default(ObservableCollection<String>),
                               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                               FrameworkPropertyMetadataOptions.Journal,
                                ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty ShortCutKey1Property =
                     DependencyProperty.Register(
                          "ShortCutKey1",
                         typeof(string),
                         typeof(AddShortCut), new FrameworkPropertyMetadata(
                                     default(string),
                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                     FrameworkPropertyMetadataOptions.Journal,
                                      ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ShortCutKey2Property =
                    DependencyProperty.Register(
                         "ShortCutKey2",
                        typeof(string),
                        typeof(AddShortCut), new FrameworkPropertyMetadata(
                                    default(string),
                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                    FrameworkPropertyMetadataOptions.Journal,
                                     ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Index 0 is the not-set entry at the head of ShortCutKeys.
        /// </summary>
        public static readonly DependencyProperty ShortCutKeyIndex1Property =
                       DependencyProperty.Register(
                       "ShortCutKeyIndex1",
                       typeof(int),
                       typeof(AddShortCut), new FrameworkPropertyMetadata(
                                   0,
                                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                   FrameworkPropertyMetadataOptions.Journal,
                                    ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Index 1 defaults to the entry "0", the first digit after the not-set placeholder.
        /// </summary>
        public static readonly DependencyProperty ShortCutKeyIndex2Property =
                    DependencyProperty.Register(
                    "ShortCutKeyIndex2",
                    typeof(int),
                    typeof(AddShortCut), new FrameworkPropertyMetadata(
                                1,
                                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                FrameworkPropertyMetadataOptions.Journal,
                                 ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds the combo box found by name after the XAML is loaded, and it is null if that
        /// element is missing.
        /// </summary>
        private ComboBox ComboBox1 { get; set; }

        #endregion

        #region Constructors
        public AddShortCut()
        {
            // LoadComponent must run first, because GetElementByName can only find ComboBox1 after
            // the XAML tree exists.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("AddShortCut.xaml", UriKind.Relative));
            ShortCutKeys = new ObservableCollection<String>();
            // The list gets 11 entries: the placeholder text at index 0, then "0" to "9" at
            // indexes 1 to 10.
            ShortCutKeys.Add("-未设置-");
            for (int i = 0; i <= 9; i++)
            {
                this.ShortCutKeys.Add(i.ToString());
            }
            this.ComboBox1 = this.GetElementByName<ComboBox>("ComboBox1");
        }
        #endregion


        protected override void OnFirstActived()
        {
            // The flag is reset when the window is first activated, so closing without either
            // command leaves it false.
            this.IsSureToUpdate = false;
            {
                // Window comes from WindowBase, and the tool window style is applied only on the
                // first activation.
                Window.WindowStyle = WindowStyle.ToolWindow;
            }
            base.OnFirstActived();
        }

        public bool IsSureToUpdate { get; set; }
        #region Properties

        /// <summary>
		///     Gets or sets ShortCutKeys property. This is a dependency property.
		/// </summary>
		public ObservableCollection<String> ShortCutKeys
        {
            get
            {
                return (ObservableCollection<String>)GetValue(ShortCutKeysProperty);
            }
            set
            {
                SetValue(ShortCutKeysProperty, value);
            }
        }
        /// <summary>
		///     ShortCutKeys property change event.
		/// </summary>
		public event PropertyChangedHandler ShortCutKeysChanged;

        /// <summary>
		///     Gets or sets ShortCutKey1 property. This is a dependency property.
		/// </summary>
		public String ShortCutKey1
        {
            get
            {
                return (String)GetValue(ShortCutKey1Property);
            }
            set
            {
                SetValue(ShortCutKey1Property, value);
            }
        }
        /// <summary>
		///     ShortCutKey1 property change event.
		/// </summary>
		public event PropertyChangedHandler ShortCutKey1Changed;

        /// <summary>
		///     Gets or sets ShortCutKey2 property. This is a dependency property.
		/// </summary>
		public String ShortCutKey2
        {
            get
            {
                return (String)GetValue(ShortCutKey2Property);
            }
            set
            {
                SetValue(ShortCutKey2Property, value);
                // Keeps ShortCutKeyIndex2 in step with the chosen key. A key missing from the list
                // gives -1. This runs only when the CLR setter is called, and a binding that
                // writes through SetValue skips it. ShortCutKey1 has no such step.
                this.ShortCutKeyIndex2 = this.ShortCutKeys.IndexOf(this.ShortCutKey2);
            }
        }
        /// <summary>
		///     ShortCutKey2 property change event.
		/// </summary>
		public event PropertyChangedHandler ShortCutKey2Changed;

        /// <summary>
        ///     Gets or sets ShortCutKeyIndex1 property. This is a dependency property.
        /// </summary>
        public int ShortCutKeyIndex1
        {
            get
            {
                return (int)GetValue(ShortCutKeyIndex1Property);
            }
            set
            {
                SetValue(ShortCutKeyIndex1Property, value);
            }
        }
        /// <summary>
        ///     ShortCutKeyIndex1 property change event.
        /// </summary>
        public event PropertyChangedHandler ShortCutKeyIndex1Changed;

        /// <summary>
        ///     Gets or sets ShortCutKeyIndex2 property. This is a dependency property.
        /// </summary>
        public int ShortCutKeyIndex2
        {
            get
            {
                return (int)GetValue(ShortCutKeyIndex2Property);
            }
            set
            {
                SetValue(ShortCutKeyIndex2Property, value);
            }
        }
        /// <summary>
        ///     ShortCutKeyIndex2 property change event.
        /// </summary>
        public event PropertyChangedHandler ShortCutKeyIndex2Changed;
        #endregion
        #region Commands

        /// <summary>
        /// Each read returns a new ControlCommand, and its parameter is ignored.
        /// </summary>
        public ICommand SureButtonCommand
        {
            get
            {
                return new ControlCommand((x) =>
                {
                    // The flag is set before Close, so code that runs on close already sees true.
                    this.IsSureToUpdate = true;
                    Window.Close();
                });
            }
        }

        public ICommand CancelButtonCommand
        {
            get
            {
                return new ControlCommand((x) =>
                {
                    // Cancel resets the flag to false, even if it had been set earlier.
                    this.IsSureToUpdate = false;
                    Window.Close();
                });
            }
        }
        #endregion
    }
    
}
