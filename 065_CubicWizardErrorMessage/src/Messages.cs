namespace Cubic.Wizard.ErrorMessage
{
    /// <summary>
    /// 字典表：保存所有错误信息的对象
    /// </summary>
    public static class Messages
    {
        /// <summary>Parameter setting error.</summary>
        public static ErrorMessageInfo NoneSetting = new ErrorMessageInfo("NoneSetting", "PEM-0001", 1, "参数设置错误");
        /// <summary>Quotation cannot be retrieved.</summary>
        public static ErrorMessageInfo NoneQuotation = new ErrorMessageInfo("NoneQuotation", "QUO-0001", 0, "无法取到行情");
    }
}
