using System.Runtime.CompilerServices;

// The tests reach the history positions, summaries and symbol search (internal classes).
[assembly: InternalsVisibleTo("Cubic.Tests")]
