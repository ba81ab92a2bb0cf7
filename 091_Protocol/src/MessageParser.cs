/*
 * Abstract parser that leaves business-message handling to derived classes.
 */
using System.Diagnostics.Contracts;

namespace Protocol
{
    public abstract partial class MessageParser : QUABETRO.MessageParserBase
    {
        /// <summary>
        /// No default body, so every concrete subclass must implement it.
        /// </summary>
        public abstract void OnMessage(IBusinessMessage message);
    }
}
