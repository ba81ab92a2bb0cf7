/*
 * Hosts the order panel for one chosen strategy. Three two-way dependency properties bring in the
 * chosen package and strategy items from bindings. When the package changes, a handler rebuilds
 * ContentImage from the package's image resource key. On resource load the component copies a
 * theme dictionary into its own resources, and OrderCommand asks the current StrategyBase to place
 * an order, passing this component as the argument.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Cubic.TradeComponents;
using Cubic.Wizard;
using Cubic.CommonComponents;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;


namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class StrategyOrderComponent : WindowBase
    {
        /// <summary>
        /// Binds two-way by default and is journaled. Change handling goes through the base
        /// DefaultPropertyChangedCallback, as it does for the two properties below.
        /// </summary>
        public static readonly DependencyProperty SelectedBasicStrategyBaseProperty =
            DependencyProperty.Register("SelectedBasicStrategyBase", typeof (BasicStrategyBase),
                                        typeof (StrategyOrderComponent),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public BasicStrategyBase SelectedBasicStrategyBase
        {
            get { return (BasicStrategyBase) GetValue(SelectedBasicStrategyBaseProperty); }
            set { SetValue(SelectedBasicStrategyBaseProperty, value); }
        }

        public event PropertyChangedHandler SelectedBasicStrategyBaseChanged;

        public static readonly DependencyProperty StrategyBaseProperty =
            DependencyProperty.Register("StrategyBase", typeof (BasicStrategyBase),
                                        typeof (StrategyOrderComponent),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public BasicStrategyBase StrategyBase
        {
            get { return (BasicStrategyBase) GetValue(StrategyBaseProperty); }
            set { SetValue(StrategyBaseProperty, value); }
        }

        public event PropertyChangedHandler StrategyBaseChanged;

        public static readonly DependencyProperty StrategyPackageProperty =
            DependencyProperty.Register("StrategyPackage", typeof (StrategyPackage),
                                        typeof (StrategyOrderComponent),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public StrategyPackage StrategyPackage
        {
            get { return (StrategyPackage) GetValue(StrategyPackageProperty); }
            set { SetValue(StrategyPackageProperty, value); }
        }

        public event PropertyChangedHandler StrategyPackageChanged;

        /// <summary>
        /// Replaced by a fresh Image on every package change and never reused.
        /// </summary>
        private Image contentImage;

        public Image ContentImage
        {
            get { return contentImage; }
            private set
            {
                contentImage = value;
                OnPropertyChanged("ContentImage");
            }
        }

        public StrategyOrderComponent()
        {
            // The markup is loaded by relative URI during construction, so the XAML must exist at
            // that relative path.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategyComponents\\StrategyOrderComponent.xaml", UriKind.Relative));
            DisableControlBindingBeforeFirstActived = true; 
            // Package changes are the only ones this class handles; changes to the two strategy
            // properties trigger no work here.
            this.StrategyPackageChanged += new PropertyChangedHandler(StrategyOrderComponent_StrategyPackageChanged);
        }

        void StrategyOrderComponent_StrategyPackageChanged()
        {
            if (StrategyPackage == null)
            {
                // A null package clears the image, so no stale picture remains.
                this.ContentImage = null;
            }
            else
            {
                ContentImage = new Image();
                // SetResourceReference sets up a dynamic resource lookup keyed by the package's
                // ImageSourcePath, so the source follows later resource changes. An unknown key
                // leaves the image without a source.
                ContentImage.SetResourceReference(Image.SourceProperty, StrategyPackage.ImageSourcePath);
            }
        }

        protected override void OnResourceLoaded()
        {
            if (Resources != null)
            {
                // The lookup key joins the full type name of StockSimpleOrder and this window's
                // ResourceKey with an underscore.
                var key = typeof(StockSimpleOrder).FullName + "_" + ResourceKey;
                var theres = ThemeManager.FindResourceDictionaryByKey(key);
                if (theres != null)
                {
                    // Each entry goes into both Resources and DynamicResource.
                    // ResourceDictionary.Add throws on a key that is already present, so neither
                    // dictionary may already hold these keys.
                    foreach (var o in theres.Keys)
                    {
                        Resources.Add(o, theres[o]);
                        this.DynamicResource.Add(o, theres[o]);
                    }

                    // Merged dictionaries are added by reference to both collections, not copied.
                    foreach (ResourceDictionary o in theres.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(o);
                        this.DynamicResource.MergedDictionaries.Add(o);
                    }
                }
            }
        }

        public IControlCommand OrderCommand
        {
            get
            {
                // Each read of OrderCommand returns a new command. Running it does nothing while
                // StrategyBase is null; otherwise it calls Order with this component.
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (StrategyBase != null)
                    {
                        StrategyBase.Order(this);
                    }
                });
            }
        }
    }
}
