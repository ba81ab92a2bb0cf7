using System.Runtime.CompilerServices;
using System.Windows;

// The tests reach OnlineDataSource (internal), the chart-to-formula adapter.
[assembly: InternalsVisibleTo("Cubic.Tests")]
// TimeSlider and PriceLabel take their default styles from Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
