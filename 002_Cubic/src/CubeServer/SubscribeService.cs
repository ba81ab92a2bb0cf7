namespace CubeServer
{
    /// <summary>
    /// SysMessage is a topic name kept apart from the numeric codes in SubscribeType.
    /// </summary>
    public static class SubscribeService
    {
        /// <summary>
        ///  系統訊息.
        /// </summary>
        /// <remarks>訂閱:http push{noticeid主題、符合:域符合、成功回應:0.無資料/1.異常}.</remarks>
        public const string SysMessage = "SYSMESSAGE";
    }

    /// <summary>
    /// Both MARKET_BASICINFO and COMBOINDEX_MARKET_INFO hold the same string, so a topic match
    /// cannot tell them apart. They also cannot both be case labels in one switch. Codes are
    /// compared as plain strings, so "01" and "1" are different topics.
    /// </summary>
    public static class SubscribeType
    {
        /// <summary>
        /// 市場資訊
        /// </summary>
        public const string MARKET_INFO   = "01";
        /// <summary>
        /// 組合指數市場資訊(20131106)
        /// </summary>      
        public const string MARKET_BASICINFO = "02:??????????";
        /// <summary>
        /// 組合指數市場資訊(舊代碼，同時給新舊用戶使用)(20130930).
        /// </summary>
        public const string COMBOINDEX_MARKET_INFO = "02:??????????";

        #region 效能及業務狀態監控

        /// <summary>
        /// Server狀態_OS_CPU_RAM_CSQ_Disk
        /// </summary>
        public const string MONITOR_PERFORMANCE = "SERVERSTATUS9001";

        /// <summary>
        /// Server狀態_提供端連線狀態_業務狀態
        /// </summary>
        public const string MONITOR_BUSINESS = "SERVERSTATUS9002";

        #endregion

        #region 商品內容

        /// <summary>
        /// 價差資料
        /// </summary>
        public const string PRICEDIFF = "09";

        /// <summary>
        /// 匯率資料
        /// </summary>
        public const string EXCHRATE = "10";
        #endregion
    }
}
