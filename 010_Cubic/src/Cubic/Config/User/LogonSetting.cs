/*
 * Config nodes for logon preferences: the accounts remembered by internal ID, plus flags for
 * saving passwords, first run, add-account reminders, the disclaimer and single mode. Of these
 * flags, only IsFirst is declared with a true default.
 */
using System.Collections.Generic;
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace Cubic.Config.User
{
    public class LogonSetting : ConfigNode
    {
        public List<LogonAccount> items { get; set; }
        
        [DefaultValue(false)]
        public bool IsSavePassword { get; set; }

        [DefaultValue(true)]
        public bool IsFirst { get; set; }

        [DefaultValue(false)]
        public bool IsNotRemindAddAccount { get; set; }

        [DefaultValue(false)]
        public bool IsNotShowDisclaimerAgain { get; set; }
    
        [DefaultValue(false)]
        public bool IsSingle { get; set; }
    }

    public class LogonAccount : ConfigNode
    {
        public long InternalAcctId { get; set; }
    }
}
