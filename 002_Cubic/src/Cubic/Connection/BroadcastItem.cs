/*
 * Carries one broadcast message as a symbol, a type string and the raw bytes, and checks the
 * symbol and bytes when it is built. The bytes are parsed into a Protocol.Package only when
 * Package is first read. A successful parse is cached, so later reads return the same object.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 广播内容
    /// </summary>
    public class BroadcastItem
    {
        /// <summary>
        /// This cache stays null until a parse produces a package with a header.
        /// </summary>
        private Protocol.Package package;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="symbol">商品</param>
        /// <param name="sType">类型</param>
        /// <param name="data">消息内容</param>
        internal BroadcastItem(string symbol, string sType, byte[] data)
        {
            // A null, empty or whitespace-only symbol is rejected. The type string is stored
            // without any check.
            if (string.IsNullOrWhiteSpace(symbol))
                throw new ArgumentException("收到的广播消息商品为空", "symbol");
            if (data == null)
                throw new ArgumentNullException("data");
            this.Symbol = symbol;
            this.SType = sType;
            this.Data = data;
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string SType { get; private set; }

        /// <summary>
        /// 商品
        /// </summary>
        public string Symbol { get; private set; }

        /// <summary>
        /// 解析后的消息包
        /// </summary>
        public Protocol.Package Package
        {
            get
            {
                if (package != null)
                    return package;
                // Data is set only by the constructor, which rejects null, so this check and the
                // length check mostly guard an empty byte array.
                if (Data == null)
                    return null;
                if (Data.GetLength(0) == 0)
                    return null;
                Protocol.Package parsed = new Protocol.Package(Data, 0);
                // A package with no header is not cached, so every later read parses the bytes
                // again.
                if (parsed.Header == null)
                    return null;
                package = parsed;
                return package;
            }
        }
    }
}
