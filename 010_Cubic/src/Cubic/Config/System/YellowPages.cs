/*
 * Config nodes for a list of named server entries. Each entry has an IP, a DNS name, a port, and
 * an intranet flag declared with a default of false.
 */
using System.Collections.Generic;
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace Cubic.Config.System
{
    public class YellowPages : ConfigNode
    {
        public List<YellowPage> Items { get; set; }
    }

    public class YellowPage : ConfigNode
    {
        public string Name { get; set; }

        public string IP { get; set; }

        public string DNS { get; set; }

        public int Port { get; set; }

        [DefaultValue(false)]
        public bool IsIntranet { get; set; }
    }
}
