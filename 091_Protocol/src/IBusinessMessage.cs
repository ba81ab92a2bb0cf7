/*
 * Declares what a business message exposes beyond the QUABETRO message and component contracts: an
 * error slot, identifier fields, a request number and a read-only business key.
 */
using System;

namespace Protocol
{
    public interface IBusinessMessage : QUABETRO.IMessage, QUABETRO.IComponent, IDisposable
    {
        ErrorMessage ErrorMessage { get; set; }
        QUABETRO.StringField MsgUID { get; set; }
        QUABETRO.StringField SourceID { get; set; }
        QUABETRO.Int64Field RequestID { get; set; }
        String UniqueBizID { get; }
    }
}
