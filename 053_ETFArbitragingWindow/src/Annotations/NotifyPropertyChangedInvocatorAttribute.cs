using System;

namespace ETFArbitragingWindow.Annotations
{
    /// <summary>
    /// 标记引发属性变更通知的方法（代码分析用的注解）
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
