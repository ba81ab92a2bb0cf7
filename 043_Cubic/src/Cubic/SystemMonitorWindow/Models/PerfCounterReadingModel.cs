using Mgmt.Models;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// A counter reading with its definition (null when the server has none for it).
    /// </summary>
    public class PerfCounterReadingModel
    {
        public CounterReading Reading { get; set; }
        public CounterDefinition Definition { get; set; }
    }
}
