/*
 * Flags enum of server kinds for data-contract serialization, with Chinese display names on most
 * members. Each basic member is one bit, so kinds combine with bitwise OR and are tested with
 * masks.
 */
namespace Mgmt.Models
{
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    [Flags]
    public enum ServerType
    {
        [EnumMember]
        [Display(Name = "网关")]
        Gateway = 0x1,

        [EnumMember]
        [Display(Name = "行情服务器")]
        MDS = 0x2,

        [EnumMember]
        [Display(Name = "应用服务器")]
        AppServer = 0x4,

        [EnumMember]
        [Display(Name = "Oracle数据库")]
        Oracle = 0x8,

        [EnumMember]
        [Display(Name = "SqlServer数据库")]
        SqlServer = 0x10,

        /// <summary>
        /// Database is 0x18, the union of the Oracle and SqlServer bits.
        /// </summary>
        [EnumMember]
        [Display(Name = "数据库")]
        Database = Oracle | SqlServer,

        [EnumMember]
        ProphecyServer = 0x20,

        /// <summary>
        /// All is 0x1F, so the ProphecyServer bit (0x20) is not part of it.
        /// </summary>
        [EnumMember]
        All = Gateway | MDS | AppServer | Database
    }
}
