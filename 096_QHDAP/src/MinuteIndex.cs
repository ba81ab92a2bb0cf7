using System;

namespace QHDAP
{
    /// <summary>
    /// 对应一只证券某日的所有分笔数据的索引
    /// </summary>
    internal sealed class MinuteIndex
    {
        /// <summary>
        /// Holds the location of one security's records for one day inside a data file; the records
        /// span DataIndex up to DataIndex + DataLength bytes.
        /// </summary>
        internal MinuteIndex() { }

        /// <summary>
        /// 分笔的日期
        /// </summary>
        internal DateTime Date { get; set; }

        /// <summary>
        /// 对应的日线的序列号
        /// </summary>
        internal int DateLineSequence { get; set; }

        /// <summary>
        /// 该证券本日数据的第一条分笔记录在分笔数据文件中的偏移量
        /// </summary>
        internal int DataIndex { get; set; }

        /// <summary>
        /// 该证券本日数据的字节长度
        /// </summary>
        internal int DataLength { get; set; }
    }
}
