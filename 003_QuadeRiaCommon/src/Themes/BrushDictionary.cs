using System.Collections.Generic;
using System.Windows.Media;

namespace QuadeRia.Common.Themes
{
    /// <summary>
    /// The brushes of a colour profile by name (Background, UpColor ...), as a theme gives them to
    /// a chart.
    /// </summary>
    public class BrushDictionary : Dictionary<string, Brush>
    {
    }
}
