using System.Runtime.CompilerServices;

// The tests reach the window's template storage (internal).
[assembly: InternalsVisibleTo("Cubic.Tests")]
