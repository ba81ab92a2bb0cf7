using System.Runtime.CompilerServices;

// The tests feed pushes and answers to the internal handlers.
[assembly: InternalsVisibleTo("Cubic.Tests")]
// 085 builds its fee caches from the fee answers into these classes (FutureTradingFee).
[assembly: InternalsVisibleTo("FSArbitragingWindow")]
