namespace Cubic.FuturePrerequisiteOrderWindow
{
    /// <summary>
    /// A comparison or logic operator: Code is the C# operator put into the trigger expression,
    /// Name the word shown and stored.
    /// </summary>
    public class ModeBase
    {
        public ModeBase(string code, string name)
        {
            Code = code;
            Name = name;
        }
        public string Code { get; private set; }
        public string Name { get; private set; }
    }

    // Each condition's Code is the SymbolBase member the trigger expression reads.
    public class CKnockPrice : ConditionBase { public CKnockPrice() : base("KnockPrice", "最新价") { } }
    public class CDiff : ConditionBase { public CDiff() : base("Diff", "涨跌") { } }
    public class CDiffRate : ConditionBase { public CDiffRate() : base("DiffRate", "涨跌幅") { } }
    public class CSellPrice : ConditionBase { public CSellPrice() : base("SellPrice1", "卖一价") { } }
    public class CBuyPrice : ConditionBase { public CBuyPrice() : base("BuyPrice1", "买一价") { } }
    public class CTotalKnockQty : ConditionBase { public CTotalKnockQty() : base("TotalKnockQty", "成交量") { } }
    public class CSpread : ConditionBase { public CSpread() : base("KnockPrice", "价差") { } }
    public class CTime : ConditionBase { public CTime() : base("Time", "时间") { } }
}
