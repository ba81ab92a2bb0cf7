/*
 * Shared declarations for the formula engine. They include a callback type for a cleared cache
 * line, enums for the kinds of symbols a formula can name, the script data types and the three
 * ex-dividend price adjustment modes. They also declare interfaces for reference-counted
 * disposable services such as quotation and market sources, and for lines carrying a stock id.
 */
using System;


namespace Formula
{
    public delegate void CacheClearedHander<T>(CacheLine<T> line);

    //公式中术语
    public enum FormulaSymbolType
    {
        /// <summary>
        /// Undef is 0, so an enum field left unset reads as Undef; each later member counts up by
        /// one from Parameter = 1.
        /// </summary>
        Undef = 0,
        Parameter = 1,//脚本参数
        Property,//对象属性
        SystemFunction,
        VariableLine,
        Line,
        Variable,
        Index,
        UserFunction,
        Object,//对象
        Method,//脚本方法
        AccessObject,//脚本对象类型
        MethodParemmter,//方法参数
        ExternalVariable//宿主设置的变量
    }
    public enum DataType
    {
        /// <summary>
        /// UnDef is the zero default; None is a separate value, and ScriptObjectReference rejects
        /// both for a property's type.
        /// </summary>
        UnDef = 0,
        None = 1,
        Numeric,//数字
        String,
        Boolean,
        Object,
    }
    /// <summary>
    /// 复权类型
    /// </summary>
    public enum ExdividendType
    {
        Dividend, //不复权
        Forward,   //前复权
        Backward    //后复权
    }
    public interface IDisposeObjectBase : IDisposable
    {
        void AddRef();
        void Release();
    }

    /// <summary>
    /// 行情服务接口
    /// </summary>
    public interface IQuotation : IDisposeObjectBase
    {
        ISymbol GetSymbol(string serverCode);
    }

    /// <summary>
    /// 市场接口
    /// </summary>
    public interface IMarket : IDisposeObjectBase
    {
        DateTime TradeDay { get; }
        MarketStatus Status { get; }
        DateTime Now { get; }
    }

    public interface IProxyLine
    {
        string StkId { get; set; }
    }
}
