namespace Cubic.Wizard
{
    /// <summary>
    /// 触发器触发方向
    /// </summary>
    public enum TriggerOrientation
    {
        Outer,
        Inner
    }
}
