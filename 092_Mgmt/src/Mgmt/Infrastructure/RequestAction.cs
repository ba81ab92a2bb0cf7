/*
 * String constants naming request actions: listing, adding, modifying and removing server infos,
 * reading counter definitions, saving and loading server icon positions, searching servers and
 * fetching server system info. Each value is the identifier's own text, so renaming a constant
 * without its value leaves the string unchanged.
 */
namespace Mgmt.Infrastructure
{
    public static class RequestAction
    {
        public const string GetAllServerInfos = "GetAllServerInfos";
        public const string AddServerInfo = "AddServerInfo";
        public const string ModifyServerInfo = "ModifyServerInfo";
        public const string RemoveServerInfo = "RemoveServerInfo";
        public const string GetCounterDefinitions = "GetCounterDefinitions";
        public const string SaveServerIconPositon = "SaveServerIconPositon";
        public const string LoadServerIconPositon = "LoadServerIconPositon";
        public const string SearchServers = "SearchServers";
        public const string GetServerSysInfo = "GetServerSysInfo";
    }
}
