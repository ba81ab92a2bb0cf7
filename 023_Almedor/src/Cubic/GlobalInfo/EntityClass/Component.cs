using System.ComponentModel;
namespace Cubic.GlobalInfo.EntityClass
{
    /// <summary>
    /// 组件
    /// </summary>
    public class Component
    {
        /// <summary>
        /// 组件名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 组件执行文件
        /// </summary>
        public string Binary { get; set; }
        /// <summary>
        /// 组件类名
        /// </summary>
        public string Class { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        [DefaultValue('Q')]
        public char OperateType { get; set; }
        /// <summary>
        /// 标的类型
        /// </summary>
        [DefaultValue('S')]
        public char SymbolType { get; set; }
    }
}
