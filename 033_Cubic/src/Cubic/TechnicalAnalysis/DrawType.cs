/*
 * Three kinds of drawn item: geometry, rectangle and text.
 */
namespace Cubic.TechnicalAnalysis
{
    public enum DrawType
    {
        Geometry,
        Rectangle,
        Text
    }

}
