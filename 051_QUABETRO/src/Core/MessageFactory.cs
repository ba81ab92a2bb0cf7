/*
 * Keeps one registered seed message per code, grouped by developer, and builds new messages from
 * those seeds. Registration happens as a side effect of reading assembly-level attributes.
 * Initialize, which runs once, reads them from every loaded assembly that is this one or
 * references it, and from every such assembly loaded later. All shared state, including the
 * lookups, is guarded by SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace QUABETRO
{
    /// <summary>
    /// Builds messages by developer and code from what the MessageManagers registered. The message
    /// assemblies register from the constructors of their assembly-level initialize attributes;
    /// Initialize reads those attributes of every assembly that uses this one, loaded now or later.
    /// </summary>
    [DebuggerNonUserCode]
    public static class MessageFactory
    {
        private static readonly object SyncRoot = new object();
        private static bool Initialized;
        private static readonly Dictionary<string, Dictionary<uint, IMessage>> Seeds = new Dictionary<string, Dictionary<uint, IMessage>>();

        public static void Initialize()
        {
            lock (SyncRoot)
            {
                if (Initialized)
                    return;
                Initialized = true;
                // The handler is attached before the scan so that no assembly loaded during the
                // scan is missed.
                AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => InitializeAssembly(e.LoadedAssembly);
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    InitializeAssembly(assembly);
            }
        }

        private static void InitializeAssembly(Assembly assembly)
        {
            var self = typeof(MessageFactory).Assembly;
            if (assembly == self || assembly.GetReferencedAssemblies().Any(x => x.Name == self.GetName().Name))
            {
                // Reading the attributes constructs them, which is how registration runs;
                // RegisterMessageManager re-enters this lock on the same thread without blocking.
                lock (SyncRoot)
                    assembly.GetCustomAttributes(false);
            }
        }

        public static void RegisterMessageManager(MessageManager messageManager)
        {
            lock (SyncRoot)
            {
                var snapshot = TagManager.DefaultSnapshot;
                // TagNames is indexed by tag number, with DictFields alongside it; null slots are
                // skipped.
                for (int i = 0; i < messageManager.TagNames.Length; i++)
                {
                    if (messageManager.TagNames[i] != null)
                        snapshot.Register((ushort)i, messageManager.TagNames[i], messageManager.DictFields[i]);
                }
                Dictionary<uint, IMessage> seeds;
                if (!Seeds.TryGetValue(TagManager.DefaultDeveloper, out seeds))
                    Seeds[TagManager.DefaultDeveloper] = seeds = new Dictionary<uint, IMessage>();
                // Seeds go only under the default developer, and a code registered again replaces
                // the earlier seed.
                foreach (var pair in messageManager.MessageTypes)
                    seeds[pair.Key] = (IMessage)Activator.CreateInstance(pair.Value, true);
            }
        }

        /// <summary>
        /// The registered instance of the message, or null when the code is not registered.
        /// </summary>
        public static IMessage GetMessageSeed(string developer, uint code)
        {
            // Ensures registration has run before the lookup.
            Initialize();
            lock (SyncRoot)
            {
                Dictionary<uint, IMessage> seeds;
                IMessage seed;
                // A null developer falls back to the default one.
                if (Seeds.TryGetValue(developer ?? TagManager.DefaultDeveloper, out seeds) && seeds.TryGetValue(code, out seed))
                    return seed;
                return null;
            }
        }

        public static IMessage CreatMessage(string developer, uint code)
        {
            var seed = GetMessageSeed(developer, code);
            // NewObject asks the seed for a separate instance of its type; null passes through
            // when the code is unknown.
            return seed == null ? null : (IMessage)((FieldBase)seed).NewObject();
        }

        public static IMessage CreatMessage(uint code)
        {
            return CreatMessage(TagManager.DefaultDeveloper, code);
        }
    }
}
