/*
 * Two enums: the outcome of an upgrade run and the kind of component an application is.
 */
namespace UpgradeUtilities
{
    /// <summary>
    /// 升级结果
    /// </summary>
    public enum UpgradeResult
    {
        NoUpgrade,
        Accomplished,
        Failed,
        Canceled
    }

    /// <summary>
    /// 应用类型：系统组件、基本组件、附加组件
    /// </summary>
    public enum AppType
    {
        Platform,
        Basic,
        Extension
    }
}
