/*
 * Data-contract enum telling whether a service process runs as a WinForms or console program, or
 * as a Windows service.
 */
namespace Mgmt.Models
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ServiceProcessType
    {
        [EnumMember]
        WinformOrConsole,
        [EnumMember]
        WindowsService
    }
}
