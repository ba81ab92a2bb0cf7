using System;
using System.Threading;

namespace Protocol
{
    /// <summary>
    /// 请求ID生成器
    /// ID由自增自然数与生成时刻的 时分秒毫秒（9位）组成。
    /// 自增自然数达到上限后从头开始。
    /// </summary>
    internal static class RequestIDGenarator
    {
        /// <summary>
        /// 自增自然数的 旋转 最大上限值。达到她 则认为终值。
        /// </summary>
        const long MaxRequestIDSeqNo = 100000000;
        //自增自然数
        static long NextRequestID = 0;

        /// <summary>
        /// 创建默认的请求ID
        /// ID由自增自然数 * 1000000000 加上当前时刻的 时分秒毫秒 组成。
        /// 自增自然数达到上限后重置为 0。
        /// </summary>
        /// <returns></returns>
        internal static long CreateDefaultRequestID()
        {
            // Interlocked keeps each sequence number unique across threads. The first ID ever
            // issued uses sequence 1, not 0.
            var seqNo = Interlocked.Increment(ref NextRequestID);
            //自增数达到上限时重置
            if (seqNo == MaxRequestIDSeqNo)
                Interlocked.Exchange(ref NextRequestID, 0);
            var now = DateTime.Now;
            // Example: sequence 5 at 13:45:07.123 gives 5 * 1000000000 + 134507123 = 5134507123.
            // The time part is at most 235959999, so it always fits the lower nine digits.
            return seqNo * 1000000000L + ((now.Hour * 10000 + now.Minute * 100 + now.Second) * 1000 + now.Millisecond);
        }
    }
}
