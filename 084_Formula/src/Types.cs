using System;

namespace Formula
{
    //定义报价K棒类型
    public enum Period
    {
        //秒线
        Second,
        //5秒线
        Second5,
        //10秒线
        Second10,
        //15秒线
        Second15,
        //30秒线
        Second30,
        //以n秒为一个时间单位
        SecondN,
        //1分K线
        Minute,
        //5分K线
        Minute5,
        //15分K线
        Minute15,
        //30分K线
        Minute30,
        //60分K线
        Minute60,
        //以n分钟为一个时间单位
        MinuteN,
        //日K
        Day,
        //周K
        Week,
        //月K
        Month,
        //以n天为一个时间单位
        DayN,
        //季度
        Quarter,
        //年度
        Year,
        //10分K线
        Minute10,
        //3日K线
        Day3,
    }

  

    /// <summary>
    /// Quantity is the only member in mixed case; order sets the values from 0.
    /// </summary>
    public enum ScriptParameterType
    {
        NUMBER = 0,//数字
        PRICE,//价格
        BOOL,//布尔
        LIST,//列表
        TEXT,//文本
        TIMEHHMM,//时间(HH:mm)
        TIMEHHMMSS,//时间(HH:mm:ss)
        Quantity,//手数
    }

    /// <summary>
    /// Internal, so not visible outside this assembly.
    /// </summary>
    internal enum ScannerType
    {
        Index,
        Script,
    }
	
	/// <summary>
    /// 市场状态
    /// </summary>
    public enum MarketStatus : byte
    {
        Closed = 0,  //闭市
        Cleared = 1, //清盘(闭市清算)
        Open,        //开市
        NotOpen,     //未开市
    }

}
