using System.Runtime.CompilerServices;

// The tests reach the strategy host adapters (internal classes).
[assembly: InternalsVisibleTo("Cubic.Tests")]
