/*
 * Provides the protocol's DataContract namespace under seven class and constant names, all holding
 * the same string. The namespace is part of each contract's serialized identity, so every copy
 * must change together or messages using one name stop matching the others.
 */
namespace Protocol
{
    // The DataContract namespace of the protocol messages, under each name the message files use.

    public static class CompInfo { public const string CUST_NAMESPACE = "http://hts.dorsanex.com/Protocol"; }

    public static class Component { public const string NAMESPACE = "http://hts.dorsanex.com/Protocol"; }

    public static class Const { public const string ProtocolNamespace = "http://hts.dorsanex.com/Protocol"; }

    public static class Constant { public const string NAMESPACE = "http://hts.dorsanex.com/Protocol"; }

    public static class MessageTypes { public const string PROTOCOL_NS = "http://hts.dorsanex.com/Protocol"; }

    public static class Namespace { public const string PROT_NAMESPACE = "http://hts.dorsanex.com/Protocol"; }

    public static class SchemaInfo { public const string NameSpaceUri = "http://hts.dorsanex.com/Protocol"; }
}
