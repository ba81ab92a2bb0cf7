/*
 * A titled group of algorithms whose Algorithms list may be null, so callers check it before use.
 */
using System.Collections.Generic;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    public class AlgorithmGroup
    {
        public int ID { get; set; }
        public string GroupTitle { get; set; }
        public List<Algorithm> Algorithms { get; set; }
    }
}
