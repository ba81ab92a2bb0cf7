/*
 * Shared entry point that sends business messages through the connection center to the Query
 * service and turns failures into RequestException. The two callback overloads start an
 * asynchronous request and hand the callback the reply, or null on failure. The two blocking
 * overloads wait for the reply and throw instead. ReqCenter is created once in the static
 * constructor, and the private constructor prevents other instances.
 */
using System;
using Protocol;
using Cubic.Connection;
namespace Cubic.GlobalInfo
{
    public class RequestCenter
    {
        public static RequestCenter ReqCenter { get; private set; }

        static RequestCenter()
        {
            ReqCenter = new RequestCenter();
        }

        /// <summary>
        /// Every overload sends to this one service, cast to NorraBex.Service for the connection
        /// center.
        /// </summary>
        private NorraBex.Service.ConstService ConnectionService = NorraBex.Service.ConstService.Query;

        private RequestCenter()
        {

        }

        #region 请求数据（异步）
        public void Request(IBusinessMessage msg, RequestCallback callback, Timeout timeout = GlobalDefine.TIMEOUT)
        {
            try
            {
                // With a null callback no action is passed, so nothing receives the reply.
                // Otherwise the callback gets null for a missing, unsuccessful or empty response.
                // Unlike the blocking overloads, a message the server marked as failed is still
                // handed over.
                ConnectionCenter.ConnCenter.RequestAsync((NorraBex.Service)ConnectionService, msg, callback == null ? null : new Action<ResponseItem>(x =>
                {
                    IBusinessMessage message = null;
                    if (x != null && x.IsSuccess && x.Package != null)
                    {
                        message = x.Package.Message;
                    }

                    if (callback != null)
                    {
                        callback(message);
                    }

                }), timeout);
            }
            catch (Exception ex)
            {
                // Errors thrown by the RequestAsync call itself land here and are wrapped with no
                // response, so ErrorCode reports -1.
                throw new RequestException(null, (NorraBex.Service)ConnectionService, ex);
            }
        }

        public void Request<T>(IBusinessMessage msg, RequestCallback<T> Callback, Timeout timeout = GlobalDefine.TIMEOUT)
            where T : class, IBusinessMessage
        {
            try
            {
                ConnectionCenter.ConnCenter.RequestAsync((NorraBex.Service)ConnectionService, msg, Callback == null ? null : new Action<ResponseItem>(x =>
                {
                    IBusinessMessage message = null;
                    if (x != null && x.IsSuccess && x.Package != null)
                    {
                        message = x.Package.Message;
                    }
                    if (Callback != null)
                    {
                        // An answer of another type reaches the callback as null through the as
                        // cast.
                        Callback(message as T);
                    }

                }), timeout);
            }
            catch (Exception ex)
            {
                throw new RequestException(null, (NorraBex.Service)ConnectionService, ex);
            }
        }

        #endregion

        public IBusinessMessage Request(IBusinessMessage msg, Timeout timeout = GlobalDefine.TIMEOUT)
        {
            ResponseItem resp = null;
            try
            {
                resp = ConnectionCenter.ConnCenter.Request((NorraBex.Service)ConnectionService, msg, timeout);
                // Any bad reply, including one that ResponseFailed flags, throws an empty-message
                // exception that the catch below turns into a RequestException carrying resp.
                if (resp == null || !resp.IsSuccess || resp.Package == null
                    || ConnectionHelper.ResponseFailed(resp.Package.Message))
                {
                    throw new Exception(string.Empty);
                }
            }
            catch (Exception ex)
            {
                // The empty-message exception is not kept as the inner exception, but any
                // exception with a message is. If the connection layer threw, resp is still null
                // and the code becomes -1.
                throw new RequestException(resp, (NorraBex.Service)ConnectionService, string.IsNullOrEmpty(ex.Message) ? null : ex);
            }
            return resp.Package.Message;
        }

        public T Request<T>(IBusinessMessage msg, Timeout timeout = GlobalDefine.TIMEOUT) where T : class, IBusinessMessage
        {
            ResponseItem resp = null;
            try
            {
                resp = ConnectionCenter.ConnCenter.Request((NorraBex.Service)ConnectionService, msg, timeout);
                if (resp == null || !resp.IsSuccess || resp.Package == null || resp.Package.Message == null
                    || ConnectionHelper.ResponseFailed(resp.Package.Message))
                {
                    throw new Exception(string.Empty);
                }
            }
            catch (Exception ex)
            {
                throw new RequestException(resp, (NorraBex.Service)ConnectionService, string.IsNullOrEmpty(ex.Message) ? null : ex);
            }
            // This overload also rejects a null message, but a message of another type still
            // returns null rather than throwing.
            return resp.Package.Message as T;
        }
    }
}
