/*
 * Decodes incoming Pairs messages by code and routes each one to a typed, overridable handler.
 * Crack switches on the header's message code. For a known code it reuses the supplied message
 * object when that object already has the right type; otherwise it builds a new one from the
 * buffer. It then calls the matching On method, whose default forwards the message to OnMessage.
 * Unknown codes go to the base Protocol parser. The class is abstract, so a subclass supplies the
 * concrete parser and overrides only the handlers it needs.
 */
using QUABETRO;
using Protocol;


namespace PairsMessages
{
    public abstract class MessageParser : Protocol.MessageParser
    {
        /// <summary>
        /// Returns true once a message has been dispatched to its handler. Returns false when
        /// ReadFromBuffer gives zero or a negative value. buff and index are used only when msg is
        /// not already of the case's type.
        /// </summary>
        public override bool Crack(Header header, byte[] buff, int index, IMessage msg)
        {
            // The case labels compile because each MSGCODE is a const UInt32. A code shared by two
            // types would be a duplicate label and fail to compile, which keeps routing
            // one-to-one.
            switch (header.MsgCode)
            {
                case PairsTradeOrderREQ.MSGCODE: 
                    {
                        // The as cast yields null both when msg is null and when it is a different
                        // message type, so a mismatched object leads to a fresh parse rather than
                        // an exception.
                        PairsTradeOrderREQ message = msg as PairsTradeOrderREQ;
                        if (null == message)
                        {
                            message = new PairsTradeOrderREQ();
                            // Example: msg is null and the code is 10031001. A new
                            // PairsTradeOrderREQ reads from buff starting at index, and a result
                            // of 0 or less returns false before OnPairsTradeOrderREQ is reached.
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        // A message passed in already typed is dispatched as it is, without
                        // reading the buffer.
                        OnPairsTradeOrderREQ(message);
                        return true;
                    }
                // The order answer uses the same reuse-or-parse pattern; every case below repeats
                // it, changing only the type and the handler.
                case PairsTradeOrderANS.MSGCODE: 
                    {
                        PairsTradeOrderANS message = msg as PairsTradeOrderANS;
                        if (null == message)
                        {
                            message = new PairsTradeOrderANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnPairsTradeOrderANS(message);
                        return true;
                    }
                // Trade info query requests and answers follow; each REQ and ANS has its own code
                // and its own handler.
                case QRYPairsTradeInfoREQ.MSGCODE: 
                    {
                        QRYPairsTradeInfoREQ message = msg as QRYPairsTradeInfoREQ;
                        if (null == message)
                        {
                            message = new QRYPairsTradeInfoREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsTradeInfoREQ(message);
                        return true;
                    }
                case QRYPairsTradeInfoANS.MSGCODE: 
                    {
                        QRYPairsTradeInfoANS message = msg as QRYPairsTradeInfoANS;
                        if (null == message)
                        {
                            message = new QRYPairsTradeInfoANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsTradeInfoANS(message);
                        return true;
                    }
                // Setting writes (QRYSetPairsSetting) and setting queries (QRYPairsSetting) are
                // separate message pairs with separate handlers.
                case QRYSetPairsSettingREQ.MSGCODE: 
                    {
                        QRYSetPairsSettingREQ message = msg as QRYSetPairsSettingREQ;
                        if (null == message)
                        {
                            message = new QRYSetPairsSettingREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYSetPairsSettingREQ(message);
                        return true;
                    }
                case QRYSetPairsSettingANS.MSGCODE: 
                    {
                        QRYSetPairsSettingANS message = msg as QRYSetPairsSettingANS;
                        if (null == message)
                        {
                            message = new QRYSetPairsSettingANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYSetPairsSettingANS(message);
                        return true;
                    }
                case QRYPairsSettingREQ.MSGCODE: 
                    {
                        QRYPairsSettingREQ message = msg as QRYPairsSettingREQ;
                        if (null == message)
                        {
                            message = new QRYPairsSettingREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsSettingREQ(message);
                        return true;
                    }
                case QRYPairsSettingANS.MSGCODE: 
                    {
                        QRYPairsSettingANS message = msg as QRYPairsSettingANS;
                        if (null == message)
                        {
                            message = new QRYPairsSettingANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsSettingANS(message);
                        return true;
                    }
                // The account-group set and query pairs are handled the same way.
                case QRYSetPairsAccountGroupREQ.MSGCODE: 
                    {
                        QRYSetPairsAccountGroupREQ message = msg as QRYSetPairsAccountGroupREQ;
                        if (null == message)
                        {
                            message = new QRYSetPairsAccountGroupREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYSetPairsAccountGroupREQ(message);
                        return true;
                    }
                case QRYSetPairsAccountGroupANS.MSGCODE: 
                    {
                        QRYSetPairsAccountGroupANS message = msg as QRYSetPairsAccountGroupANS;
                        if (null == message)
                        {
                            message = new QRYSetPairsAccountGroupANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYSetPairsAccountGroupANS(message);
                        return true;
                    }
                case QRYPairsAccountGroupREQ.MSGCODE: 
                    {
                        QRYPairsAccountGroupREQ message = msg as QRYPairsAccountGroupREQ;
                        if (null == message)
                        {
                            message = new QRYPairsAccountGroupREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsAccountGroupREQ(message);
                        return true;
                    }
                case QRYPairsAccountGroupANS.MSGCODE: 
                    {
                        QRYPairsAccountGroupANS message = msg as QRYPairsAccountGroupANS;
                        if (null == message)
                        {
                            message = new QRYPairsAccountGroupANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYPairsAccountGroupANS(message);
                        return true;
                    }
                // This is the last pair handled here; any other code falls to the default branch.
                case QRYHisPairsSpreadREQ.MSGCODE: 
                    {
                        QRYHisPairsSpreadREQ message = msg as QRYHisPairsSpreadREQ;
                        if (null == message)
                        {
                            message = new QRYHisPairsSpreadREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYHisPairsSpreadREQ(message);
                        return true;
                    }
                case QRYHisPairsSpreadANS.MSGCODE: 
                    {
                        QRYHisPairsSpreadANS message = msg as QRYHisPairsSpreadANS;
                        if (null == message)
                        {
                            message = new QRYHisPairsSpreadANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                            {
                                return false;
                            }
                        }
                        OnQRYHisPairsSpreadANS(message);
                        return true;
                    }
                default:
                    // Codes not listed are passed with the same arguments to
                    // Protocol.MessageParser, so base protocol messages are still decoded by the
                    // base class.
                    return base.Crack(header, buff, index, msg);
            }
        }
        #region 处理消息的方法
        /// <summary>
        /// Each handler is a virtual hook whose default forwards the typed message to the general
        /// OnMessage. An override that skips the base call stops that forwarding, but only for its
        /// own message type.
        /// </summary>
        public virtual void OnPairsTradeOrderREQ(PairsTradeOrderREQ message)
        {
            OnMessage(message);
        }
        /// <summary>
        /// Override this to act on order answers; call the base as well to keep OnMessage notified.
        /// </summary>
        public virtual void OnPairsTradeOrderANS(PairsTradeOrderANS message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsTradeInfoREQ(QRYPairsTradeInfoREQ message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsTradeInfoANS(QRYPairsTradeInfoANS message)
        {
            OnMessage(message);
        }
        /// <summary>
        /// Handlers for set requests and answers also default to OnMessage; overriding one leaves
        /// the matching query handler untouched.
        /// </summary>
        public virtual void OnQRYSetPairsSettingREQ(QRYSetPairsSettingREQ message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYSetPairsSettingANS(QRYSetPairsSettingANS message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsSettingREQ(QRYPairsSettingREQ message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsSettingANS(QRYPairsSettingANS message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYSetPairsAccountGroupREQ(QRYSetPairsAccountGroupREQ message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYSetPairsAccountGroupANS(QRYSetPairsAccountGroupANS message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsAccountGroupREQ(QRYPairsAccountGroupREQ message)
        {
            OnMessage(message);
        }
        public virtual void OnQRYPairsAccountGroupANS(QRYPairsAccountGroupANS message)
        {
            OnMessage(message);
        }
        /// <summary>
        /// An override here receives the message after Crack has either decoded it or taken it from
        /// the caller.
        /// </summary>
        public virtual void OnQRYHisPairsSpreadREQ(QRYHisPairsSpreadREQ message)
        {
            OnMessage(message);
        }
        /// <summary>
        /// Adding a message type means adding a const MSGCODE, a case in Crack and an On method
        /// like these.
        /// </summary>
        public virtual void OnQRYHisPairsSpreadANS(QRYHisPairsSpreadANS message)
        {
            OnMessage(message);
        }
        #endregion
    }
}
