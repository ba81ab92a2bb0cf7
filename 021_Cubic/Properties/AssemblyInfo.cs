using System.Runtime.CompilerServices;

// The tests reach the window's check and order building (internal).
[assembly: InternalsVisibleTo("Cubic.Tests")]
