namespace Cubic.AccountManage
{
    /// <summary>
    /// Plain data holder; SupportAttributeList is stored raw, so callers must split it on commas
    /// themselves.
    /// </summary>
    public class GlobalThirdSystemID 
    {
        /// <summary>
        /// 三方系统ID
        /// </summary>
        public string ThirdSystemID { get; set; }

        /// <summary>
        /// 三方系统名称
        /// </summary>
        public string ThirdSystemName { get; set; }

        /// <summary>
        ///是否支持该属性 以,区别 
        /// </summary>
        public string SupportAttributeList { get; set; }
        
    }
   
}
