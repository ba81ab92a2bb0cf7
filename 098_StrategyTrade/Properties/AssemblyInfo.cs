using System.Runtime.CompilerServices;

// The tests open the strategy database without its password (SQLite on Linux has no encryption).
[assembly: InternalsVisibleTo("Cubic.Tests")]
