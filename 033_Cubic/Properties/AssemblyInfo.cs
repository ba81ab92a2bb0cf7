using System.Runtime.CompilerServices;

// The tests reach OnlineDataSource (internal), the chart-to-formula adapter.
[assembly: InternalsVisibleTo("Cubic.Tests")]
