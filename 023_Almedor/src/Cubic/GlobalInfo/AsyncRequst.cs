using Cubic.Connection;
using Protocol;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 请求的回调函数
    /// </summary>
    /// <param name="ans">请求的结果</param>
    public delegate void RequestCallback(IBusinessMessage ans);

    /// <summary>
    /// 请求的回调函数
    /// </summary>
    /// <param name="ans">请求的结果</param>
    public delegate void RequestCallback<T>(T ans) where T : class, IBusinessMessage;
}
