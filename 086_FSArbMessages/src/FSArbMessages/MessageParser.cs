/*
 * Routes each incoming message to a typed handler by its message code, for the fourteen FSArb
 * codes. Crack picks a case from header.MsgCode, uses the supplied message object when it already
 * has the matching type, and otherwise decodes a new one from the buffer. It then calls the
 * matching virtual On… method. Codes not listed fall through to Protocol.MessageParser.Crack, so
 * the base protocol's messages are still handled. Every On… method here only forwards to
 * OnMessage, so a subclass overrides just the ones it needs. The class is abstract, so a subclass
 * must exist before it can be used.
 */
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// Adds the FSArb cases on top of Protocol.MessageParser. A subclass gets them by deriving from
    /// this class and overriding the typed handlers it needs.
    /// </summary>
    public abstract class MessageParser : Protocol.MessageParser
    {
        /// <summary>
        /// Returns true once a handler has been called, and false only when this layer had to
        /// decode the message and ReadFromBuffer reported 0 or less. For codes outside this module,
        /// the result is whatever the base parser returns. The index argument is passed to the
        /// decoder unchanged.
        /// </summary>
        public override bool Crack(Header header, byte[] buff, int index, IMessage msg)
        {
            // The case labels are the MSGCODE constants of the message classes. A new message type
            // needs its own case here and its own handler below, or its code falls to the base
            // parser.
            switch (header.MsgCode)
            {
                #region FSArbMessages
                #region 10020001 SETFSArbAccount请求
                // Worked case: header.MsgCode is 10020001 and msg is null. The cast gives null, so
                // a new SETFSArbAccountREQ reads from buff at index. If that read returns 0 or
                // less, Crack returns false and no handler runs. If it returns a positive count,
                // OnSETFSArbAccountREQ receives the message and Crack returns true.
                case SETFSArbAccountREQ.MSGCODE:
                    {
                        // A caller that already holds an object of this exact type gets it back
                        // unchanged, and buff is not read. A null msg, or a message of another
                        // type, gives null here and forces decoding.
                        SETFSArbAccountREQ message = msg as SETFSArbAccountREQ;
                        if (message == null)
                        {
                            message = new SETFSArbAccountREQ();
                            // The check is "<= 0", so a zero return counts as a failed decode, the
                            // same as a negative one.
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        // The handler runs only after a message is in hand, either the one
                        // supplied or one decoded successfully.
                        OnSETFSArbAccountREQ(message);
                    }
                    // True is returned after the handler finishes, whatever the handler did with
                    // the message.
                    return true;
                #endregion
                #region 10020002 SETFSArbAccount应答
                case SETFSArbAccountANS.MSGCODE:
                    {
                        SETFSArbAccountANS message = msg as SETFSArbAccountANS;
                        if (message == null)
                        {
                            message = new SETFSArbAccountANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnSETFSArbAccountANS(message);
                    }
                    return true;
                #endregion
                #region 10020003 QRYFSArbAccount请求
                case QRYFSArbAccountREQ.MSGCODE:
                    {
                        QRYFSArbAccountREQ message = msg as QRYFSArbAccountREQ;
                        if (message == null)
                        {
                            message = new QRYFSArbAccountREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnQRYFSArbAccountREQ(message);
                    }
                    return true;
                #endregion
                #region 10020004 QRYFSArbAccount应答
                case QRYFSArbAccountANS.MSGCODE:
                    {
                        QRYFSArbAccountANS message = msg as QRYFSArbAccountANS;
                        if (message == null)
                        {
                            message = new QRYFSArbAccountANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnQRYFSArbAccountANS(message);
                    }
                    return true;
                #endregion
                #region 10021001 FSArbTRDOrder下单请求
                // Same reuse-or-decode steps as the cases above. Any groups inside the order
                // request are filled by ReadFromBuffer, not by this switch.
                case FSArbTRDOrderREQ.MSGCODE:
                    {
                        FSArbTRDOrderREQ message = msg as FSArbTRDOrderREQ;
                        if (message == null)
                        {
                            message = new FSArbTRDOrderREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbTRDOrderREQ(message);
                    }
                    return true;
                #endregion
                #region 10021002 FSArbTRDTrade下单应答
                case FSArbTRDTradeOrderANS.MSGCODE:
                    {
                        FSArbTRDTradeOrderANS message = msg as FSArbTRDTradeOrderANS;
                        if (message == null)
                        {
                            message = new FSArbTRDTradeOrderANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbTRDTradeOrderANS(message);
                    }
                    return true;
                #endregion
                #region 10021003 FSArbTRDAdjustQty 调整数量请求
                case FSArbTRDAdjustQtyREQ.MSGCODE:
                    {
                        FSArbTRDAdjustQtyREQ message = msg as FSArbTRDAdjustQtyREQ;
                        if (message == null)
                        {
                            message = new FSArbTRDAdjustQtyREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbTRDAdjustQtyREQ(message);
                    }
                    return true;
                #endregion
                #region 10021004 FSArbTRDAdjustQty 调整数量应答
                case FSArbTRDAdjustQtyANS.MSGCODE:
                    {
                        FSArbTRDAdjustQtyANS message = msg as FSArbTRDAdjustQtyANS;
                        if (message == null)
                        {
                            message = new FSArbTRDAdjustQtyANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbTRDAdjustQtyANS(message);
                    }
                    return true;
                #endregion
                #region 10021005 FSArb 终止交提请求
                case FSArbStopREQ.MSGCODE:
                    {
                        FSArbStopREQ message = msg as FSArbStopREQ;
                        if (message == null)
                        {
                            message = new FSArbStopREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbStopREQ(message);
                    }
                    return true;
                #endregion
                #region 10021006 FSArb 终止交提应答
                case FSArbStopANS.MSGCODE:
                    {
                        FSArbStopANS message = msg as FSArbStopANS;
                        if (message == null)
                        {
                            message = new FSArbStopANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbStopANS(message);
                    }
                    return true;
                #endregion
                #region 10021007 FSArb 合并套利组合申请请求
                case FSArbMergeArbitrageREQ.MSGCODE:
                    {
                        FSArbMergeArbitrageREQ message = msg as FSArbMergeArbitrageREQ;
                        if (message == null)
                        {
                            message = new FSArbMergeArbitrageREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbMergeArbitrageREQ(message);
                    }
                    return true;
                #endregion
                #region 10021008 FSArb 合并套利组合申请应答
                case FSArbMergeArbitrageANS.MSGCODE:
                    {
                        FSArbMergeArbitrageANS message = msg as FSArbMergeArbitrageANS;
                        if (message == null)
                        {
                            message = new FSArbMergeArbitrageANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnFSArbMergeArbitrageANS(message);
                    }
                    return true;
                #endregion
                #region 10026001 FSArb 交提信息请求
                // The info request and its answer use a separate code block, 10026xxx, but are
                // dispatched exactly like the account and trade codes.
                case QRYFSArbInfoREQ.MSGCODE:
                    {
                        QRYFSArbInfoREQ message = msg as QRYFSArbInfoREQ;
                        if (message == null)
                        {
                            message = new QRYFSArbInfoREQ();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnQRYFSArbInfoREQ(message);
                    }
                    return true;
                #endregion
                #region 10026002 FSArb 交提信息应答
                case QRYFSArbInfoANS.MSGCODE:
                    {
                        QRYFSArbInfoANS message = msg as QRYFSArbInfoANS;
                        if (message == null)
                        {
                            message = new QRYFSArbInfoANS();
                            if (message.ReadFromBuffer(buff, index, false) <= 0)
                                return false;
                        }
                        OnQRYFSArbInfoANS(message);
                    }
                    return true;
                #endregion
                #endregion
                // Any code not matched above, including all base protocol codes, goes to the base
                // parser with the same arguments, so its result and side effects decide the return
                // value.
                default:
                    return base.Crack(header, buff, index, msg);
            }
        }


       #region FSArbMessages
        #region 10020001 SETFSArbAccount请求
        /// <summary>
        /// The default handler passes the typed message to the generic OnMessage. A subclass that
        /// overrides it without calling the base version stops that forwarding for this code only.
        /// </summary>
        public virtual void OnSETFSArbAccountREQ(SETFSArbAccountREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10020002 SETFSArbAccount应答
        public virtual void OnSETFSArbAccountANS(SETFSArbAccountANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10020003 QRYFSArbAccount请求
        public virtual void OnQRYFSArbAccountREQ(QRYFSArbAccountREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10020004 QRYFSArbAccount应答
        public virtual void OnQRYFSArbAccountANS(QRYFSArbAccountANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021001 FSArbTRDOrder下单请求
        public virtual void OnFSArbTRDOrderREQ(FSArbTRDOrderREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021002 FSArbTRDTrade下单应答
        public virtual void OnFSArbTRDTradeOrderANS(FSArbTRDTradeOrderANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021003 FSArbTRDAdjustQty 调整数量请求
        public virtual void OnFSArbTRDAdjustQtyREQ(FSArbTRDAdjustQtyREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021004 FSArbTRDAdjustQty 调整数量应答
        public virtual void OnFSArbTRDAdjustQtyANS(FSArbTRDAdjustQtyANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021005 FSArb 终止交提请求
        public virtual void OnFSArbStopREQ(FSArbStopREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021006 FSArb 终止交提应答
        public virtual void OnFSArbStopANS(FSArbStopANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021007 FSArb 合并套利组合申请请求
        public virtual void OnFSArbMergeArbitrageREQ(FSArbMergeArbitrageREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10021008 FSArb 合并套利组合申请应答
        public virtual void OnFSArbMergeArbitrageANS(FSArbMergeArbitrageANS message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10026001 FSArb 交提信息请求
        public virtual void OnQRYFSArbInfoREQ(QRYFSArbInfoREQ message)
        {
            OnMessage(message);
        }
        #endregion
        #region 10026002 FSArb 交提信息应答
        /// <summary>
        /// This is the last typed handler. Like the others, it only forwards to OnMessage unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void OnQRYFSArbInfoANS(QRYFSArbInfoANS message)
        {
            OnMessage(message);
        }
        #endregion
        #endregion
    }
}
