using System.Runtime.CompilerServices;

// The tests feed pushes and answers to the internal handlers.
[assembly: InternalsVisibleTo("Cubic.Tests")]
