namespace Cubic.CommonDefinition
{
    /// <summary>
    /// Order side and weight strategy codes: the sides are the 'B'/'S' that the trade details test,
    /// the strategies the codes of WeightOrderGroup.StrategyDataSource.
    /// </summary>
    public static class Commands
    {
        public const char BasketOrderBuy = 'B';
        public const char BasketOrderSell = 'S';
        /// <summary>'0' 总资产: weights against total assets, buying and selling.</summary>
        public const char TargetWeightIn = '0';
        /// <summary>'1' 可用资金: weights against available funds, holdings not counted.</summary>
        public const char TargetWeightOut = '1';
        /// <summary>'2' 模板股卖出: template stocks sold by rate.</summary>
        public const char TargetWeightCustom = '2';
        /// <summary>'3' 持仓股卖出: holdings sold by rate.</summary>
        public const char TargetWeightTheme = '3';
        /// <summary>'4' 总资产(仅卖出): weights against total assets, sells only.</summary>
        public const char TargetWeightHold = '4';
    }
}
