using System.Windows;

// TimeSlider and PriceLabel take their default styles from Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
