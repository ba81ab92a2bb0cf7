using System.Runtime.CompilerServices;

// 098 StrategyTrade builds on this part's internal script types (IGenerator, IExpression, statements).
[assembly: InternalsVisibleTo("StrategyTrade")]
