/*
 * Carries a third-party system's identifier and display name as a pair of settable string
 * properties.
 */
using Cubic.AccountManage;
using Cubic.GlobalInfo;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AuthcodeManagement
{
    public class GlobalThirdSystemID
    {
        public string ThirdSystemID { get; set; }

        public string ThirdSystemName { get; set; }
    } 
}
