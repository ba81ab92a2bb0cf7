/*
 * Holds the namespace constant used by every DataContract attribute shown here.
 */
namespace Protocol
{
    public static class SerializeHelper
    {
        public const string ProtocolNamespace = "http://hts.vendor.example/Protocol";
    }
}
