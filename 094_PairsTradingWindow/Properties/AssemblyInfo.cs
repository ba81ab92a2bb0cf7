using System.Runtime.CompilerServices;

// The tests reach the pair editor's internal basket methods.
[assembly: InternalsVisibleTo("Cubic.Tests")]
