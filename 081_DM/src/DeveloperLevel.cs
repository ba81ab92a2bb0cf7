namespace DM
{
    /// <summary>
    /// 开发者级别枚举
    /// </summary>
    public enum DeveloperLevel
    {
        /// <summary>
        /// 一般用户
        /// </summary>
        PublicUser = 0,
        /// <summary>
        /// 普通合作研发
        /// </summary>
        GeneralPartner = 1,
        /// <summary>
        /// 高级合作研发
        /// </summary>
        SeniorPartner = 2,
        /// <summary>
        /// 内部研发
        /// </summary>
        InternalDev = 3
    }
}
