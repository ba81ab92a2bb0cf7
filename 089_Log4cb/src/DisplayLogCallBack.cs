namespace Log4cb
{
    /// <summary>
    /// 显示日志的回调方法委托
    /// </summary>
    /// <param name="occurTime">日志发生时间</param>
    /// <param name="moduleName">模块名称</param>
    /// <param name="info">日志详细信息</param>
    public delegate void DisplayLogCallBack(string occurTime, string moduleName, string info);
}
