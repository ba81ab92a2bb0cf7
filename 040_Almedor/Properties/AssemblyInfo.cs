using System.Runtime.CompilerServices;

// The tests reach the window's storage (DataManage, internal).
[assembly: InternalsVisibleTo("Cubic.Tests")]
