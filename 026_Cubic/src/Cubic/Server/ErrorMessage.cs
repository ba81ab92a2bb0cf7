/*
 * Error code and text pair for responses; Clone makes a shallow copy that can be changed without
 * altering the source.
 */
namespace Cubic.Server
{
    public class ErrorMessage
    {
        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrCode { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMsg { get; set; }

        public ErrorMessage Clone()
        {
            return this.MemberwiseClone() as ErrorMessage;
        }
        
    }
}
