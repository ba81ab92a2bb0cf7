using System.Runtime.CompilerServices;

// The tests reach the window's queries and quantity check (internal).
[assembly: InternalsVisibleTo("Cubic.Tests")]
