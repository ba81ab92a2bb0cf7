using System.Windows;

// The default styles of GroupWindow, Container, SplitPanel, TabControl and ProgressBar are in
// Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
