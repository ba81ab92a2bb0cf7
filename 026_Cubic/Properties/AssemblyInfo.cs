using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Cubic.Tests")]
