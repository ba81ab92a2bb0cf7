/*
 * Internal contract exposing two settable char flags: ValueType and AddOrUpdate.
 */
namespace Cubic.AuthcodeManagement
{
    internal interface ITemplateFlag
    {
        char ValueType { get; set; }
        char AddOrUpdate { get; set; }
    }
}
