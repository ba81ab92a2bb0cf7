/*
 * Extension methods on ConnectionCenter that send a business message to a service and turn the
 * returned ResponseItem into either the reply message or a RequestException. The two async forms
 * wrap the caller's callback. The callback then receives the reply, or null plus an exception when
 * the reply is missing, unsuccessful, has no package, or carries an error code other than SUCCESS.
 * The two sync forms apply the same test, throw on failure and return the reply. ResponseFailed is
 * the shared error-code check used by all four.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using Protocol;
using NorraBex;

namespace Cubic.Connection
{
    /// <summary>
    /// 连接助手
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// As invoked by RequestAsync, err is set exactly when ans is null.
        /// </summary>
        public delegate void RequestCallback(IBusinessMessage ans, RequestException err = null);
        /// <summary>
        /// ans is the reply cast with as, so a reply of another type arrives as null while err is
        /// also null.
        /// </summary>
        public delegate void RequestCallback<T>(T ans, RequestException err = null) where T : class, IBusinessMessage;

        /// <summary>
        /// 发送请求（异步）
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="msg">请求信息</param>
        /// <param name="callback">请求回调函数</param>
        /// <param name="timeout">超时等待时间</param>
        [DebuggerStepThrough]
        public static void RequestAsync(this ConnectionCenter connection, NorraBex.Service service, IBusinessMessage msg, RequestCallback callback = null, Timeout timeout = Timeout.None)
        {
            try
            {
                // When callback is null, null is passed on and the reply is never inspected.
                connection.RequestAsync(service, msg, callback == null ? null : x =>
                    {
                        IBusinessMessage ans = null;
                        // A reply counts only if it succeeded, has a package and its message does
                        // not carry a non-success error code.
                        if (x != null && x.IsSuccess && x.Package != null && !ResponseFailed(x.Package.Message))
                            ans = x.Package.Message;
                        if (callback != null)
                            callback(ans, ans == null ? new RequestException(x, service) : null);
                    },
                    timeout);
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the send call are wrapped with a null response item and the
                // service.
                throw new RequestException(null, service, ex);
            }
        }

        /// <summary>
        /// 发送请求（异步）
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="msg">请求信息</param>
        /// <param name="callback">请求回调函数。如果请求失败则返回Null</param>
        /// <param name="timeout">超时等待时间</param>
        [DebuggerStepThrough]
        public static void RequestAsync<T>(this ConnectionCenter connection, NorraBex.Service service, IBusinessMessage msg, RequestCallback<T> callback = null, Timeout timeout = Timeout.None)
            where T : class, IBusinessMessage
        {
            try
            {
                connection.RequestAsync(service, msg, callback == null ? null : x =>
                {
                    IBusinessMessage ans = null;
                    if (x != null && x.IsSuccess && x.Package != null && !ResponseFailed(x.Package.Message))
                        ans = x.Package.Message;
                    if (callback != null)
                        callback(ans as T, ans == null ? new RequestException(x, service) : null);
                },
                    timeout);
            }
            catch (Exception ex)
            {
                throw new RequestException(null, service, ex);
            }
        }

        /// <summary>
        /// 发送请求（同步）
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="msg">请求信息</param>
        /// <param name="timeout">超时等待时间</param>
        /// <returns>接收返回信息</returns>
        [DebuggerStepThrough]
        public static IBusinessMessage Request(this ConnectionCenter connection, NorraBex.Service service, IBusinessMessage msg, Timeout timeout = Timeout.Short)
        {
            // ri is declared outside the try so the catch can attach whatever response arrived to
            // the exception.
            ResponseItem ri = null;
            try
            {
                ri = connection.Request(service, msg, timeout);
                // A failed check throws an exception with an empty message. The catch treats that
                // empty message as the signal to pass no inner exception.
                if (ri == null || !ri.IsSuccess || ri.Package == null || ResponseFailed(ri.Package.Message))
                    throw new Exception(string.Empty);
            }
            catch (Exception ex)
            {
                // For example, a reply whose ErrCode differs from SUCCESS arrives here with an
                // empty ex.Message, so RequestException gets ri and a null inner exception. An
                // exception with a non-empty message thrown by Request is kept as the inner
                // exception.
                throw new RequestException(ri, service, string.IsNullOrEmpty(ex.Message) ? null : ex);
            }
            // This is reached only when ri and its package are non-null, but the message itself
            // may still be null and is then returned as null.
            return ri.Package.Message;
        }

        /// <summary>
        /// 发送请求（同步）
        /// </summary>
        /// <param name="connection">连接信息</param>
        /// <param name="msg">发送请求信息</param>
        /// <param name="timeout">超时等待时间</param>
        /// <returns>接收返回信息</returns>
        [DebuggerStepThrough]
        public static T Request<T>(this ConnectionCenter connection, NorraBex.Service service, IBusinessMessage msg, Timeout timeout = Timeout.Short)
            where T : class, IBusinessMessage
        {
            ResponseItem ri = null;
            try
            {
                ri = connection.Request(service, msg, timeout);
                // Unlike the untyped form, a null message also counts as failure here.
                if (ri == null || !ri.IsSuccess || ri.Package == null || ri.Package.Message == null || ResponseFailed(ri.Package.Message))
                    throw new Exception(string.Empty);
            }
            catch (Exception ex)
            {
                throw new RequestException(ri, service, string.IsNullOrEmpty(ex.Message) ? null : ex);
            }
            // A message that is not a T yields null without an exception.
            return ri.Package.Message as T;
        }

        /// <summary>
        /// 应答是否返回错误
        /// </summary>
        public static bool ResponseFailed(this IBusinessMessage ans)
        {
            // A null message or a null ErrorMessage counts as not failed. Only a present error
            // code other than SUCCESS does.
            return ans != null 
                && ans.ErrorMessage != null 
                && ans.ErrorMessage.ErrCode != ErrorMessages.SUCCESS;
        }
    }
}
