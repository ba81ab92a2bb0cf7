/*
 * Holds a request's outcome: either an error code and message, or raw reply bytes that are parsed
 * lazily into a Package. Both kinds carry the elapsed milliseconds.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 请求的应答：成功时带数据包（Package），失败时带错误码和错误信息
    /// </summary>
    public class ResponseItem
    {
        private Protocol.Package package;
        private readonly byte[] data;

        /// <summary>
        /// Error outcome: IsSuccess keeps its default of false and no data is held, so Package
        /// returns null.
        /// </summary>
        public ResponseItem(string errCode, string errMsg, int ms)
        {
            this.ErrorCode = errCode;
            this.ErrorMessage = errMsg;
            this.Milliseconds = ms;
        }

        /// <summary>
        /// This counts as a success even for null or empty data, in which case Package is null.
        /// </summary>
        public ResponseItem(byte[] data, int ms)
        {
            this.data = data;
            this.IsSuccess = true;
            this.Milliseconds = ms;
        }

        public bool IsSuccess { get; private set; }

        public string ErrorCode { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// 请求到应答的耗时（毫秒）
        /// </summary>
        public int Milliseconds { get; private set; }

        /// <summary>
        /// 为真时此应答不再重发请求
        /// </summary>
        public bool DisableRetry { get; set; }

        /// <summary>
        /// 应答数据包，首次读取时解析；没有数据或数据不是完整的包时为 null
        /// </summary>
        public Protocol.Package Package
        {
            get
            {
                if (package == null && data != null && data.Length > 0)
                {
                    Protocol.Package parsed = new Protocol.Package(data, 0);
                    // A parse without a Header is dropped and package stays null, so every later
                    // read parses the same bytes again.
                    if (parsed.Header != null)
                        package = parsed;
                }
                return package;
            }
        }
    }
}
