/*
 * Config nodes for a list of hotkey bindings. Each entry ties a key string to a menu and an action
 * with arguments, and adds a description and flags for loading first and for not showing a window.
 */
using System.Collections.Generic;
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class Hotkeys : ConfigNode
    {
        public List<Hotkey> items { get; set; }
    }

    public class Hotkey : ConfigNode
    {
        public string Keys { get; set; }
    
        public string Menu { get; set; }

        public bool LoadFirst { get; set; }
    
        public string Action { get; set; }
    
        public string Arguments { get; set; }
      
        public string Description { get; set; }

        public bool NotShowWindow { get; set; }
    }
}
