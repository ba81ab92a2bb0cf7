/*
 * Holds one remembered login account: the user name, the password, the last logon time, and three
 * flags for saving the account, saving the password and logging in automatically. It is plain
 * data.
 */
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.LoginProxy
{
    public class LoginUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public DateTime LastLogonTime { get; set; }
        public bool AutoSaveAccountFlag { get; set; }
        public bool AutoSavePasswordFlag { get; set; }
        public bool AutoLoginFlag { get; set; }
    }

}
