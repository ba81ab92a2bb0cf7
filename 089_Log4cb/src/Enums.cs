namespace Log4cb
{
    /// <summary>
    /// 日志类别：连线、交易记入文件；FileOnly 只记入文件；ConsoleAndFile 同时输出到控制台
    /// </summary>
    public enum Log4cbType
    {
        CONN,
        Transcation,
        FileOnly,
        ConsoleAndFile
    }

    /// <summary>
    /// 内置模块
    /// </summary>
    public enum BuiltInModules
    {
        Communication,
        TradeStrategy
    }

    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Always
    }
}
