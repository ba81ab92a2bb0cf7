/*
 * Shared ErrorMessage instances: 0000 for success, 0001 to 0006 for request errors and 9998 or
 * 9999 for general failures. The fields are readonly, but the objects' properties can be set. A
 * caller that edits one, for instance to fill ProcessError's {0} placeholder, changes it for every
 * later user unless it calls Clone first.
 */
namespace Cubic.Server
{
    internal class ErrorMessages
    {
        #region 成功
        /// <summary>
        /// 成功
        /// </summary>
        public static readonly ErrorMessage Success = new ErrorMessage
        {
            ErrCode = "0000",
            ErrMsg = "成功"
        };
        #endregion

        #region 通用错误
        /// <summary>
        /// 请求超时
        /// </summary>
        public static readonly ErrorMessage Timeout = new ErrorMessage
        {
            ErrCode = "9999",
            ErrMsg = "请求超时"
        }; 
        /// <summary>
        /// 系统异常
        /// </summary>
        public static readonly ErrorMessage ProcessError = new ErrorMessage
        {
            ErrCode = "9998",
            ErrMsg = "系统处理异常：{0}"
        };
        /// <summary>
        /// 参数错误
        /// </summary>
        public static readonly ErrorMessage InvalidParameters = new ErrorMessage
        {
            ErrCode = "0001",
            ErrMsg = "参数错误"
        };
        /// <summary>
        /// 身份验证失败
        /// </summary>
        public static readonly ErrorMessage InvalidUser = new ErrorMessage
        {
            ErrCode = "0002",
            ErrMsg = "身份验证失败"
        };
        /// <summary>
        /// 商品不存在
        /// </summary>
        public static readonly ErrorMessage InvalidSymbol = new ErrorMessage
        {
            ErrCode = "0003",
            ErrMsg = "商品不存在"
        };
        /// <summary>
        /// 资金账号不存在
        /// </summary>
        public static readonly ErrorMessage InvalidAcctId = new ErrorMessage
        {
            ErrCode = "0004",
            ErrMsg = "资金账号不存在"
        };

        /// <summary>
        /// Code 0005: the funds account exists but is not logged in.
        /// </summary>
        public static readonly ErrorMessage InvalidAcctIdStatus = new ErrorMessage
        {
            ErrCode = "0005",
            ErrMsg = "资金账号未登录"
        };


        /// <summary>
        /// Code 0006: the call returned no data.
        /// </summary>
        public static readonly ErrorMessage ReturnNullValue = new ErrorMessage
        {
            ErrCode = "0006",
            ErrMsg = "返回数据为空"
        };
        #endregion
    }
}
