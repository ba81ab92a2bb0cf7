using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.Windows;

namespace Cubic.Wizard
{
    /// <summary>
    /// 设计模式的ModelItemCollection,在非设计模式下，会报参数越界，而且变化入门调试窗体非常影响效率，故重载所有方法，简化所有会影响实例化对象的方法
    /// </summary>
    public class DesignModelPropertyCollection : ModelPropertyCollection
    {
        /// <summary>
        /// 属性列表
        /// </summary>
        public List<ModelProperty> Properties { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DesignModelPropertyCollection():base()
        {
            // The list starts empty; DesignModelItem either fills it or replaces it with the
            // proxy's full list.
            this.Properties = new List<ModelProperty>();
        }

        /// <summary>
        /// 获取枚举
        /// </summary>
        /// <returns>枚举</returns>
        public override IEnumerator<ModelProperty> GetEnumerator()
        {
            // Enumeration walks only this list, so the base collection's contents never reach
            // callers.
            return Properties.GetEnumerator();
        }
 
        /// <summary>
        /// 根据依赖值查找，设计模式下始终返回null
        /// </summary>
        /// <param name="value">依赖属性值</param>
        /// <param name="throwOnError">出错时是否抛出异常</param>
        /// <returns>设计模式下始终返回null</returns>
        protected override ModelProperty Find(DependencyProperty value, bool throwOnError)
        {
            // Lookups always miss, so anything that searches by dependency property or by name
            // gets null instead of a property.
            return null;
        }

        /// <summary>
        /// 根据名字查找，设计模式下始终返回null
        /// </summary>
        /// <param name="name">名字</param>
        /// <param name="throwOnError">出错时是否抛出异常</param>
        /// <returns>设计模式下始终返回null</returns>
        protected override ModelProperty Find(string name, bool throwOnError)
        {
            return null;
        }
    }
}
