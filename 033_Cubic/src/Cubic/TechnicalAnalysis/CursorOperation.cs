/*
 * Two cursor operations a chart tool can perform: moving or selecting.
 */
namespace Cubic.TechnicalAnalysis
{
    public enum CursorOperation
    {
        Move,
        Select
    }
}
