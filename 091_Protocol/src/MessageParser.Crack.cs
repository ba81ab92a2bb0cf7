/*
 * Crack decodes one incoming message according to the code in its header and passes it to the
 * handler for that message type. The switch compares header.MsgCode with the MSGCODE constant of
 * each message type. In the matching case, msg is reused if it already has that type; otherwise a
 * new instance is built and filled from buff starting at index. A positive result from
 * ReadFromBuffer lets the case call its On handler and return true, while zero or a negative
 * result returns false before any handler runs. Codes that no case lists go unchanged to
 * MessageParserBase.Crack, which then decides the result.
 */
using QUABETRO;

namespace Protocol
{
    public abstract partial class MessageParser : MessageParserBase
    {
        /// <summary>
        /// Returns true once the matching handler has returned, false when decoding fails, and
        /// otherwise whatever the base parser returns. header is read only for its MsgCode. buff
        /// and index are never read here; they are only passed on to ReadFromBuffer or to the base.
        /// msg may carry an already decoded message. If msg is non-null but of a different type
        /// than the code names, the as cast gives null, so the message is decoded from buff anyway
        /// and msg is ignored for that code.
        /// </summary>
        public override bool Crack(Header header, byte[] buff, int index, IMessage msg)
        {
            // Case labels must be compile-time constants, and C# rejects two equal labels at
            // compile time, so each code reaches exactly one case. Because the cases are constant
            // matches, their order in the switch has no effect on which one is chosen.
            switch(header.MsgCode)
            {
                // SETLoginRegisterREQ.MSGCODE: this first case shows the pattern that every case
                // below repeats with its own type and handler.
                case SETLoginRegisterREQ.MSGCODE:
                {
                    // The as cast yields null instead of throwing when msg is null or has another
                    // type. That null is the signal to decode from the buffer.
                    SETLoginRegisterREQ _SETLoginRegisterREQ = msg as SETLoginRegisterREQ;

                    // Only a missing or mistyped msg reaches this branch. A correctly typed msg
                    // skips decoding entirely and is handed to the handler as it is.
                    if(_SETLoginRegisterREQ == null)
                    {
                        // A new instance is created for each call, so decoded data is never shared
                        // between two calls to Crack.
                        _SETLoginRegisterREQ = new SETLoginRegisterREQ();

                        // The result is treated as a count, and only a value above zero counts as
                        // success. For example, a return of 0 or -1 leads to false, while a return
                        // of 40 lets the handler run. The same offset and the same false third
                        // argument are passed for every message type in this switch.
                        if(_SETLoginRegisterREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            // Returning here means the handler is never called, and the partly
                            // filled instance is dropped.
                            return false;
                        }
                    }

                    // The handler receives either the caller's own instance or the freshly decoded
                    // one. It runs before Crack returns, so any exception it throws passes
                    // straight out of Crack.
                    OnSETLoginRegisterREQ(_SETLoginRegisterREQ);
                }
                // This return sits after the block, outside its braces, and ends the case. C#
                // forbids falling through into the next case, so every section needs an exit like
                // this one.
                return true;

                // Matches QRYLoginClientInfoREQ.MSGCODE and calls OnQRYLoginClientInfoREQ with msg
                // when msg is a QRYLoginClientInfoREQ, or with a fresh one read from buff at
                // index. Returns false if that read gives zero or less.
                case QRYLoginClientInfoREQ.MSGCODE:
                {
                    QRYLoginClientInfoREQ _QRYLoginClientInfoREQ = msg as QRYLoginClientInfoREQ;

                    if(_QRYLoginClientInfoREQ == null)
                    {
                        _QRYLoginClientInfoREQ = new QRYLoginClientInfoREQ();

                        if(_QRYLoginClientInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginClientInfoREQ(_QRYLoginClientInfoREQ);
                }
                return true;

                // QRYLoginClientInfoANS.MSGCODE: reuses msg if it is a QRYLoginClientInfoANS, else
                // decodes a new one from buff at index. OnQRYLoginClientInfoANS runs only when
                // that read returns more than zero.
                case QRYLoginClientInfoANS.MSGCODE:
                {
                    QRYLoginClientInfoANS _QRYLoginClientInfoANS = msg as QRYLoginClientInfoANS;

                    if(_QRYLoginClientInfoANS == null)
                    {
                        _QRYLoginClientInfoANS = new QRYLoginClientInfoANS();

                        if(_QRYLoginClientInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginClientInfoANS(_QRYLoginClientInfoANS);
                }
                return true;

                // Matches SetLoginClientInfoREQ.MSGCODE and calls OnSetLoginClientInfoREQ with msg
                // when msg is a SetLoginClientInfoREQ, or with a fresh one read from buff at
                // index. Returns false if the read gives zero or less.
                case SetLoginClientInfoREQ.MSGCODE:
                {
                    SetLoginClientInfoREQ _SetLoginClientInfoREQ = msg as SetLoginClientInfoREQ;

                    if(_SetLoginClientInfoREQ == null)
                    {
                        _SetLoginClientInfoREQ = new SetLoginClientInfoREQ();

                        if(_SetLoginClientInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetLoginClientInfoREQ(_SetLoginClientInfoREQ);
                }
                return true;

                // SetLoginClientInfoANS.MSGCODE: reuses msg if it is a SetLoginClientInfoANS, else
                // decodes a new one from buff at index. OnSetLoginClientInfoANS runs only when
                // that read returns more than zero.
                case SetLoginClientInfoANS.MSGCODE:
                {
                    SetLoginClientInfoANS _SetLoginClientInfoANS = msg as SetLoginClientInfoANS;

                    if(_SetLoginClientInfoANS == null)
                    {
                        _SetLoginClientInfoANS = new SetLoginClientInfoANS();

                        if(_SetLoginClientInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetLoginClientInfoANS(_SetLoginClientInfoANS);
                }
                return true;

                // Matches QRYLoginClientAccountREQ.MSGCODE and calls OnQRYLoginClientAccountREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYLoginClientAccountREQ.MSGCODE:
                {
                    QRYLoginClientAccountREQ _QRYLoginClientAccountREQ = msg as QRYLoginClientAccountREQ;

                    if(_QRYLoginClientAccountREQ == null)
                    {
                        _QRYLoginClientAccountREQ = new QRYLoginClientAccountREQ();

                        if(_QRYLoginClientAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginClientAccountREQ(_QRYLoginClientAccountREQ);
                }
                return true;

                // QRYLoginClientAccountANS.MSGCODE: reuses msg if it is a
                // QRYLoginClientAccountANS, else decodes a new one from buff at index.
                // OnQRYLoginClientAccountANS runs only when that read returns more than zero.
                case QRYLoginClientAccountANS.MSGCODE:
                {
                    QRYLoginClientAccountANS _QRYLoginClientAccountANS = msg as QRYLoginClientAccountANS;

                    if(_QRYLoginClientAccountANS == null)
                    {
                        _QRYLoginClientAccountANS = new QRYLoginClientAccountANS();

                        if(_QRYLoginClientAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginClientAccountANS(_QRYLoginClientAccountANS);
                }
                return true;

                // Matches SETLoginClientAccountREQ.MSGCODE and calls OnSETLoginClientAccountREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case SETLoginClientAccountREQ.MSGCODE:
                {
                    SETLoginClientAccountREQ _SETLoginClientAccountREQ = msg as SETLoginClientAccountREQ;

                    if(_SETLoginClientAccountREQ == null)
                    {
                        _SETLoginClientAccountREQ = new SETLoginClientAccountREQ();

                        if(_SETLoginClientAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETLoginClientAccountREQ(_SETLoginClientAccountREQ);
                }
                return true;

                // SETLoginClientAccountANS.MSGCODE: reuses msg if it is a
                // SETLoginClientAccountANS, else decodes a new one from buff at index.
                // OnSETLoginClientAccountANS runs only when that read returns more than zero.
                case SETLoginClientAccountANS.MSGCODE:
                {
                    SETLoginClientAccountANS _SETLoginClientAccountANS = msg as SETLoginClientAccountANS;

                    if(_SETLoginClientAccountANS == null)
                    {
                        _SETLoginClientAccountANS = new SETLoginClientAccountANS();

                        if(_SETLoginClientAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETLoginClientAccountANS(_SETLoginClientAccountANS);
                }
                return true;

                // Matches QRYOptIdAccountsREQ.MSGCODE and calls OnQRYOptIdAccountsREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYOptIdAccountsREQ.MSGCODE:
                {
                    QRYOptIdAccountsREQ _QRYOptIdAccountsREQ = msg as QRYOptIdAccountsREQ;

                    if(_QRYOptIdAccountsREQ == null)
                    {
                        _QRYOptIdAccountsREQ = new QRYOptIdAccountsREQ();

                        if(_QRYOptIdAccountsREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptIdAccountsREQ(_QRYOptIdAccountsREQ);
                }
                return true;

                // QRYOptIdAccountsANS.MSGCODE: reuses msg if it is a QRYOptIdAccountsANS, else
                // decodes a new one from buff at index. OnQRYOptIdAccountsANS runs only when that
                // read returns more than zero.
                case QRYOptIdAccountsANS.MSGCODE:
                {
                    QRYOptIdAccountsANS _QRYOptIdAccountsANS = msg as QRYOptIdAccountsANS;

                    if(_QRYOptIdAccountsANS == null)
                    {
                        _QRYOptIdAccountsANS = new QRYOptIdAccountsANS();

                        if(_QRYOptIdAccountsANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptIdAccountsANS(_QRYOptIdAccountsANS);
                }
                return true;

                // Matches QRYFutureStdMarginREQ.MSGCODE and calls OnQRYFutureStdMarginREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYFutureStdMarginREQ.MSGCODE:
                {
                    QRYFutureStdMarginREQ _QRYFutureStdMarginREQ = msg as QRYFutureStdMarginREQ;

                    if(_QRYFutureStdMarginREQ == null)
                    {
                        _QRYFutureStdMarginREQ = new QRYFutureStdMarginREQ();

                        if(_QRYFutureStdMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureStdMarginREQ(_QRYFutureStdMarginREQ);
                }
                return true;

                // QRYFutureStdMarginANS.MSGCODE: reuses msg if it is a QRYFutureStdMarginANS, else
                // decodes a new one from buff at index. OnQRYFutureStdMarginANS runs only when
                // that read returns more than zero.
                case QRYFutureStdMarginANS.MSGCODE:
                {
                    QRYFutureStdMarginANS _QRYFutureStdMarginANS = msg as QRYFutureStdMarginANS;

                    if(_QRYFutureStdMarginANS == null)
                    {
                        _QRYFutureStdMarginANS = new QRYFutureStdMarginANS();

                        if(_QRYFutureStdMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureStdMarginANS(_QRYFutureStdMarginANS);
                }
                return true;

                // Matches SETFutureStdMarginREQ.MSGCODE and calls OnSETFutureStdMarginREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case SETFutureStdMarginREQ.MSGCODE:
                {
                    SETFutureStdMarginREQ _SETFutureStdMarginREQ = msg as SETFutureStdMarginREQ;

                    if(_SETFutureStdMarginREQ == null)
                    {
                        _SETFutureStdMarginREQ = new SETFutureStdMarginREQ();

                        if(_SETFutureStdMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureStdMarginREQ(_SETFutureStdMarginREQ);
                }
                return true;

                // SETFutureStdMarginANS.MSGCODE: reuses msg if it is a SETFutureStdMarginANS, else
                // decodes a new one from buff at index. OnSETFutureStdMarginANS runs only when
                // that read returns more than zero.
                case SETFutureStdMarginANS.MSGCODE:
                {
                    SETFutureStdMarginANS _SETFutureStdMarginANS = msg as SETFutureStdMarginANS;

                    if(_SETFutureStdMarginANS == null)
                    {
                        _SETFutureStdMarginANS = new SETFutureStdMarginANS();

                        if(_SETFutureStdMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureStdMarginANS(_SETFutureStdMarginANS);
                }
                return true;

                // Matches QRYFutureStdCommisionREQ.MSGCODE and calls OnQRYFutureStdCommisionREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYFutureStdCommisionREQ.MSGCODE:
                {
                    QRYFutureStdCommisionREQ _QRYFutureStdCommisionREQ = msg as QRYFutureStdCommisionREQ;

                    if(_QRYFutureStdCommisionREQ == null)
                    {
                        _QRYFutureStdCommisionREQ = new QRYFutureStdCommisionREQ();

                        if(_QRYFutureStdCommisionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureStdCommisionREQ(_QRYFutureStdCommisionREQ);
                }
                return true;

                // QRYFutureStdCommisionANS.MSGCODE: reuses msg if it is a
                // QRYFutureStdCommisionANS, else decodes a new one from buff at index.
                // OnQRYFutureStdCommisionANS runs only when that read returns more than zero.
                case QRYFutureStdCommisionANS.MSGCODE:
                {
                    QRYFutureStdCommisionANS _QRYFutureStdCommisionANS = msg as QRYFutureStdCommisionANS;

                    if(_QRYFutureStdCommisionANS == null)
                    {
                        _QRYFutureStdCommisionANS = new QRYFutureStdCommisionANS();

                        if(_QRYFutureStdCommisionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureStdCommisionANS(_QRYFutureStdCommisionANS);
                }
                return true;

                // Matches SETFutureStdCommisionREQ.MSGCODE and calls OnSETFutureStdCommisionREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case SETFutureStdCommisionREQ.MSGCODE:
                {
                    SETFutureStdCommisionREQ _SETFutureStdCommisionREQ = msg as SETFutureStdCommisionREQ;

                    if(_SETFutureStdCommisionREQ == null)
                    {
                        _SETFutureStdCommisionREQ = new SETFutureStdCommisionREQ();

                        if(_SETFutureStdCommisionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureStdCommisionREQ(_SETFutureStdCommisionREQ);
                }
                return true;

                // SETFutureStdCommisionANS.MSGCODE: reuses msg if it is a
                // SETFutureStdCommisionANS, else decodes a new one from buff at index.
                // OnSETFutureStdCommisionANS runs only when that read returns more than zero.
                case SETFutureStdCommisionANS.MSGCODE:
                {
                    SETFutureStdCommisionANS _SETFutureStdCommisionANS = msg as SETFutureStdCommisionANS;

                    if(_SETFutureStdCommisionANS == null)
                    {
                        _SETFutureStdCommisionANS = new SETFutureStdCommisionANS();

                        if(_SETFutureStdCommisionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureStdCommisionANS(_SETFutureStdCommisionANS);
                }
                return true;

                // Matches QRYStockStdTradingFeeREQ.MSGCODE and calls OnQRYStockStdTradingFeeREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYStockStdTradingFeeREQ.MSGCODE:
                {
                    QRYStockStdTradingFeeREQ _QRYStockStdTradingFeeREQ = msg as QRYStockStdTradingFeeREQ;

                    if(_QRYStockStdTradingFeeREQ == null)
                    {
                        _QRYStockStdTradingFeeREQ = new QRYStockStdTradingFeeREQ();

                        if(_QRYStockStdTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockStdTradingFeeREQ(_QRYStockStdTradingFeeREQ);
                }
                return true;

                // QRYStockStdTradingFeeANS.MSGCODE: reuses msg if it is a
                // QRYStockStdTradingFeeANS, else decodes a new one from buff at index.
                // OnQRYStockStdTradingFeeANS runs only when that read returns more than zero.
                case QRYStockStdTradingFeeANS.MSGCODE:
                {
                    QRYStockStdTradingFeeANS _QRYStockStdTradingFeeANS = msg as QRYStockStdTradingFeeANS;

                    if(_QRYStockStdTradingFeeANS == null)
                    {
                        _QRYStockStdTradingFeeANS = new QRYStockStdTradingFeeANS();

                        if(_QRYStockStdTradingFeeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockStdTradingFeeANS(_QRYStockStdTradingFeeANS);
                }
                return true;

                // Matches SETStockStdTradingFeeREQ.MSGCODE and calls OnSETStockStdTradingFeeREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case SETStockStdTradingFeeREQ.MSGCODE:
                {
                    SETStockStdTradingFeeREQ _SETStockStdTradingFeeREQ = msg as SETStockStdTradingFeeREQ;

                    if(_SETStockStdTradingFeeREQ == null)
                    {
                        _SETStockStdTradingFeeREQ = new SETStockStdTradingFeeREQ();

                        if(_SETStockStdTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETStockStdTradingFeeREQ(_SETStockStdTradingFeeREQ);
                }
                return true;

                // SETStockStdTradingFeeANS.MSGCODE: reuses msg if it is a
                // SETStockStdTradingFeeANS, else decodes a new one from buff at index.
                // OnSETStockStdTradingFeeANS runs only when that read returns more than zero.
                case SETStockStdTradingFeeANS.MSGCODE:
                {
                    SETStockStdTradingFeeANS _SETStockStdTradingFeeANS = msg as SETStockStdTradingFeeANS;

                    if(_SETStockStdTradingFeeANS == null)
                    {
                        _SETStockStdTradingFeeANS = new SETStockStdTradingFeeANS();

                        if(_SETStockStdTradingFeeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETStockStdTradingFeeANS(_SETStockStdTradingFeeANS);
                }
                return true;

                // Matches SETSystemManagementNotifyREQ.MSGCODE and calls
                // OnSETSystemManagementNotifyREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case SETSystemManagementNotifyREQ.MSGCODE:
                {
                    SETSystemManagementNotifyREQ _SETSystemManagementNotifyREQ = msg as SETSystemManagementNotifyREQ;

                    if(_SETSystemManagementNotifyREQ == null)
                    {
                        _SETSystemManagementNotifyREQ = new SETSystemManagementNotifyREQ();

                        if(_SETSystemManagementNotifyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETSystemManagementNotifyREQ(_SETSystemManagementNotifyREQ);
                }
                return true;

                // SETSystemManagementNotifyANS.MSGCODE: reuses msg if it is a
                // SETSystemManagementNotifyANS, else decodes a new one from buff at index.
                // OnSETSystemManagementNotifyANS runs only when that read returns more than zero.
                case SETSystemManagementNotifyANS.MSGCODE:
                {
                    SETSystemManagementNotifyANS _SETSystemManagementNotifyANS = msg as SETSystemManagementNotifyANS;

                    if(_SETSystemManagementNotifyANS == null)
                    {
                        _SETSystemManagementNotifyANS = new SETSystemManagementNotifyANS();

                        if(_SETSystemManagementNotifyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETSystemManagementNotifyANS(_SETSystemManagementNotifyANS);
                }
                return true;

                // QRYIntSelectStockALGOANS.MSGCODE: handled like every other case, even though the
                // matching REQ case sits far below. Constant case labels make their position
                // irrelevant, so either case can be moved safely.
                case QRYIntSelectStockALGOANS.MSGCODE:
                {
                    QRYIntSelectStockALGOANS _QRYIntSelectStockALGOANS = msg as QRYIntSelectStockALGOANS;

                    if(_QRYIntSelectStockALGOANS == null)
                    {
                        _QRYIntSelectStockALGOANS = new QRYIntSelectStockALGOANS();

                        if(_QRYIntSelectStockALGOANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYIntSelectStockALGOANS(_QRYIntSelectStockALGOANS);
                }
                return true;

                // Matches CubicLoginREQ.MSGCODE and calls OnCubicLoginREQ with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case CubicLoginREQ.MSGCODE:
                {
                    CubicLoginREQ _CubicLoginREQ = msg as CubicLoginREQ;

                    if(_CubicLoginREQ == null)
                    {
                        _CubicLoginREQ = new CubicLoginREQ();

                        if(_CubicLoginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicLoginREQ(_CubicLoginREQ);
                }
                return true;

                // CubicLoginANS.MSGCODE: reuses msg if it is a CubicLoginANS, else decodes a new
                // one from buff at index. OnCubicLoginANS runs only when that read returns more
                // than zero.
                case CubicLoginANS.MSGCODE:
                {
                    CubicLoginANS _CubicLoginANS = msg as CubicLoginANS;

                    if(_CubicLoginANS == null)
                    {
                        _CubicLoginANS = new CubicLoginANS();

                        if(_CubicLoginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicLoginANS(_CubicLoginANS);
                }
                return true;

                // Matches QRYGLBREQ.MSGCODE and calls OnQRYGLBREQ with msg when msg has that type,
                // or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case QRYGLBREQ.MSGCODE:
                {
                    QRYGLBREQ _QRYGLBREQ = msg as QRYGLBREQ;

                    if(_QRYGLBREQ == null)
                    {
                        _QRYGLBREQ = new QRYGLBREQ();

                        if(_QRYGLBREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGLBREQ(_QRYGLBREQ);
                }
                return true;

                // QRYGLBANS.MSGCODE: reuses msg if it is a QRYGLBANS, else decodes a new one from
                // buff at index. OnQRYGLBANS runs only when that read returns more than zero.
                case QRYGLBANS.MSGCODE:
                {
                    QRYGLBANS _QRYGLBANS = msg as QRYGLBANS;

                    if(_QRYGLBANS == null)
                    {
                        _QRYGLBANS = new QRYGLBANS();

                        if(_QRYGLBANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGLBANS(_QRYGLBANS);
                }
                return true;

                // Matches CubicLogoutREQ.MSGCODE and calls OnCubicLogoutREQ with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case CubicLogoutREQ.MSGCODE:
                {
                    CubicLogoutREQ _CubicLogoutREQ = msg as CubicLogoutREQ;

                    if(_CubicLogoutREQ == null)
                    {
                        _CubicLogoutREQ = new CubicLogoutREQ();

                        if(_CubicLogoutREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicLogoutREQ(_CubicLogoutREQ);
                }
                return true;

                // CubicKickOutNotify.MSGCODE: reuses msg if it is a CubicKickOutNotify, else
                // decodes a new one from buff at index. OnCubicKickOutNotify runs only when that
                // read returns more than zero.
                case CubicKickOutNotify.MSGCODE:
                {
                    CubicKickOutNotify _CubicKickOutNotify = msg as CubicKickOutNotify;

                    if(_CubicKickOutNotify == null)
                    {
                        _CubicKickOutNotify = new CubicKickOutNotify();

                        if(_CubicKickOutNotify.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicKickOutNotify(_CubicKickOutNotify);
                }
                return true;

                // Matches TradeKickOutNotify.MSGCODE and calls OnTradeKickOutNotify with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case TradeKickOutNotify.MSGCODE:
                {
                    TradeKickOutNotify _TradeKickOutNotify = msg as TradeKickOutNotify;

                    if(_TradeKickOutNotify == null)
                    {
                        _TradeKickOutNotify = new TradeKickOutNotify();

                        if(_TradeKickOutNotify.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTradeKickOutNotify(_TradeKickOutNotify);
                }
                return true;

                // CubicLockStatusChangeREQ.MSGCODE: reuses msg if it is a
                // CubicLockStatusChangeREQ, else decodes a new one from buff at index.
                // OnCubicLockStatusChangeREQ runs only when that read returns more than zero.
                case CubicLockStatusChangeREQ.MSGCODE:
                {
                    CubicLockStatusChangeREQ _CubicLockStatusChangeREQ = msg as CubicLockStatusChangeREQ;

                    if(_CubicLockStatusChangeREQ == null)
                    {
                        _CubicLockStatusChangeREQ = new CubicLockStatusChangeREQ();

                        if(_CubicLockStatusChangeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicLockStatusChangeREQ(_CubicLockStatusChangeREQ);
                }
                return true;

                // Matches CubicLockStatusChangeANS.MSGCODE and calls OnCubicLockStatusChangeANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case CubicLockStatusChangeANS.MSGCODE:
                {
                    CubicLockStatusChangeANS _CubicLockStatusChangeANS = msg as CubicLockStatusChangeANS;

                    if(_CubicLockStatusChangeANS == null)
                    {
                        _CubicLockStatusChangeANS = new CubicLockStatusChangeANS();

                        if(_CubicLockStatusChangeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicLockStatusChangeANS(_CubicLockStatusChangeANS);
                }
                return true;

                // AuthCodeActiveREQ.MSGCODE: reuses msg if it is an AuthCodeActiveREQ, else
                // decodes a new one from buff at index. OnAuthCodeActiveREQ runs only when that
                // read returns more than zero.
                case AuthCodeActiveREQ.MSGCODE:
                {
                    AuthCodeActiveREQ _AuthCodeActiveREQ = msg as AuthCodeActiveREQ;

                    if(_AuthCodeActiveREQ == null)
                    {
                        _AuthCodeActiveREQ = new AuthCodeActiveREQ();

                        if(_AuthCodeActiveREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnAuthCodeActiveREQ(_AuthCodeActiveREQ);
                }
                return true;

                // Matches AuthCodeActiveANS.MSGCODE and calls OnAuthCodeActiveANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case AuthCodeActiveANS.MSGCODE:
                {
                    AuthCodeActiveANS _AuthCodeActiveANS = msg as AuthCodeActiveANS;

                    if(_AuthCodeActiveANS == null)
                    {
                        _AuthCodeActiveANS = new AuthCodeActiveANS();

                        if(_AuthCodeActiveANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnAuthCodeActiveANS(_AuthCodeActiveANS);
                }
                return true;

                // CertificateAuthenticationREQ.MSGCODE: reuses msg if it is a
                // CertificateAuthenticationREQ, else decodes a new one from buff at index.
                // OnCertificateAuthenticationREQ runs only when that read returns more than zero.
                case CertificateAuthenticationREQ.MSGCODE:
                {
                    CertificateAuthenticationREQ _CertificateAuthenticationREQ = msg as CertificateAuthenticationREQ;

                    if(_CertificateAuthenticationREQ == null)
                    {
                        _CertificateAuthenticationREQ = new CertificateAuthenticationREQ();

                        if(_CertificateAuthenticationREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCertificateAuthenticationREQ(_CertificateAuthenticationREQ);
                }
                return true;

                // Matches CertificateAuthenticationANS.MSGCODE and calls
                // OnCertificateAuthenticationANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case CertificateAuthenticationANS.MSGCODE:
                {
                    CertificateAuthenticationANS _CertificateAuthenticationANS = msg as CertificateAuthenticationANS;

                    if(_CertificateAuthenticationANS == null)
                    {
                        _CertificateAuthenticationANS = new CertificateAuthenticationANS();

                        if(_CertificateAuthenticationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCertificateAuthenticationANS(_CertificateAuthenticationANS);
                }
                return true;

                // QRYLoginInfoREQ.MSGCODE: reuses msg if it is a QRYLoginInfoREQ, else decodes a
                // new one from buff at index. OnQRYLoginInfoREQ runs only when that read returns
                // more than zero.
                case QRYLoginInfoREQ.MSGCODE:
                {
                    QRYLoginInfoREQ _QRYLoginInfoREQ = msg as QRYLoginInfoREQ;

                    if(_QRYLoginInfoREQ == null)
                    {
                        _QRYLoginInfoREQ = new QRYLoginInfoREQ();

                        if(_QRYLoginInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginInfoREQ(_QRYLoginInfoREQ);
                }
                return true;

                // Matches QRYLoginInfoANS.MSGCODE and calls OnQRYLoginInfoANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYLoginInfoANS.MSGCODE:
                {
                    QRYLoginInfoANS _QRYLoginInfoANS = msg as QRYLoginInfoANS;

                    if(_QRYLoginInfoANS == null)
                    {
                        _QRYLoginInfoANS = new QRYLoginInfoANS();

                        if(_QRYLoginInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginInfoANS(_QRYLoginInfoANS);
                }
                return true;

                // QRYLoginRegisterREQ.MSGCODE: reuses msg if it is a QRYLoginRegisterREQ, else
                // decodes a new one from buff at index. OnQRYLoginRegisterREQ runs only when that
                // read returns more than zero.
                case QRYLoginRegisterREQ.MSGCODE:
                {
                    QRYLoginRegisterREQ _QRYLoginRegisterREQ = msg as QRYLoginRegisterREQ;

                    if(_QRYLoginRegisterREQ == null)
                    {
                        _QRYLoginRegisterREQ = new QRYLoginRegisterREQ();

                        if(_QRYLoginRegisterREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginRegisterREQ(_QRYLoginRegisterREQ);
                }
                return true;

                // Matches QRYLoginRegisterANS.MSGCODE and calls OnQRYLoginRegisterANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYLoginRegisterANS.MSGCODE:
                {
                    QRYLoginRegisterANS _QRYLoginRegisterANS = msg as QRYLoginRegisterANS;

                    if(_QRYLoginRegisterANS == null)
                    {
                        _QRYLoginRegisterANS = new QRYLoginRegisterANS();

                        if(_QRYLoginRegisterANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLoginRegisterANS(_QRYLoginRegisterANS);
                }
                return true;

                // OpenLoginClientREQ.MSGCODE: reuses msg if it is an OpenLoginClientREQ, else
                // decodes a new one from buff at index. OnOpenLoginClientREQ runs only when that
                // read returns more than zero.
                case OpenLoginClientREQ.MSGCODE:
                {
                    OpenLoginClientREQ _OpenLoginClientREQ = msg as OpenLoginClientREQ;

                    if(_OpenLoginClientREQ == null)
                    {
                        _OpenLoginClientREQ = new OpenLoginClientREQ();

                        if(_OpenLoginClientREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnOpenLoginClientREQ(_OpenLoginClientREQ);
                }
                return true;

                // Matches OpenLoginClientANS.MSGCODE and calls OnOpenLoginClientANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case OpenLoginClientANS.MSGCODE:
                {
                    OpenLoginClientANS _OpenLoginClientANS = msg as OpenLoginClientANS;

                    if(_OpenLoginClientANS == null)
                    {
                        _OpenLoginClientANS = new OpenLoginClientANS();

                        if(_OpenLoginClientANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnOpenLoginClientANS(_OpenLoginClientANS);
                }
                return true;

                // SetLoginClientREQ.MSGCODE: reuses msg if it is a SetLoginClientREQ, else decodes
                // a new one from buff at index. OnSetLoginClientREQ runs only when that read
                // returns more than zero.
                case SetLoginClientREQ.MSGCODE:
                {
                    SetLoginClientREQ _SetLoginClientREQ = msg as SetLoginClientREQ;

                    if(_SetLoginClientREQ == null)
                    {
                        _SetLoginClientREQ = new SetLoginClientREQ();

                        if(_SetLoginClientREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetLoginClientREQ(_SetLoginClientREQ);
                }
                return true;

                // Matches SetLoginClientANS.MSGCODE and calls OnSetLoginClientANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case SetLoginClientANS.MSGCODE:
                {
                    SetLoginClientANS _SetLoginClientANS = msg as SetLoginClientANS;

                    if(_SetLoginClientANS == null)
                    {
                        _SetLoginClientANS = new SetLoginClientANS();

                        if(_SetLoginClientANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetLoginClientANS(_SetLoginClientANS);
                }
                return true;

                // CubicVerifyCodeREQ.MSGCODE: reuses msg if it is a CubicVerifyCodeREQ, else
                // decodes a new one from buff at index. OnCubicVerifyCodeREQ runs only when that
                // read returns more than zero.
                case CubicVerifyCodeREQ.MSGCODE:
                {
                    CubicVerifyCodeREQ _CubicVerifyCodeREQ = msg as CubicVerifyCodeREQ;

                    if(_CubicVerifyCodeREQ == null)
                    {
                        _CubicVerifyCodeREQ = new CubicVerifyCodeREQ();

                        if(_CubicVerifyCodeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicVerifyCodeREQ(_CubicVerifyCodeREQ);
                }
                return true;

                // Matches CubicVerifyCodeANS.MSGCODE and calls OnCubicVerifyCodeANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case CubicVerifyCodeANS.MSGCODE:
                {
                    CubicVerifyCodeANS _CubicVerifyCodeANS = msg as CubicVerifyCodeANS;

                    if(_CubicVerifyCodeANS == null)
                    {
                        _CubicVerifyCodeANS = new CubicVerifyCodeANS();

                        if(_CubicVerifyCodeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicVerifyCodeANS(_CubicVerifyCodeANS);
                }
                return true;

                // CubicVerifyCapitalPwdREQ.MSGCODE: reuses msg if it is a
                // CubicVerifyCapitalPwdREQ, else decodes a new one from buff at index.
                // OnCubicVerifyCapitalPwdREQ runs only when that read returns more than zero.
                case CubicVerifyCapitalPwdREQ.MSGCODE:
                {
                    CubicVerifyCapitalPwdREQ _CubicVerifyCapitalPwdREQ = msg as CubicVerifyCapitalPwdREQ;

                    if(_CubicVerifyCapitalPwdREQ == null)
                    {
                        _CubicVerifyCapitalPwdREQ = new CubicVerifyCapitalPwdREQ();

                        if(_CubicVerifyCapitalPwdREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicVerifyCapitalPwdREQ(_CubicVerifyCapitalPwdREQ);
                }
                return true;

                // Matches CubicVerifyCapitalPwdANS.MSGCODE and calls OnCubicVerifyCapitalPwdANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case CubicVerifyCapitalPwdANS.MSGCODE:
                {
                    CubicVerifyCapitalPwdANS _CubicVerifyCapitalPwdANS = msg as CubicVerifyCapitalPwdANS;

                    if(_CubicVerifyCapitalPwdANS == null)
                    {
                        _CubicVerifyCapitalPwdANS = new CubicVerifyCapitalPwdANS();

                        if(_CubicVerifyCapitalPwdANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicVerifyCapitalPwdANS(_CubicVerifyCapitalPwdANS);
                }
                return true;

                // SetBranchInfoREQ.MSGCODE: reuses msg if it is a SetBranchInfoREQ, else decodes a
                // new one from buff at index. OnSetBranchInfoREQ runs only when that read returns
                // more than zero.
                case SetBranchInfoREQ.MSGCODE:
                {
                    SetBranchInfoREQ _SetBranchInfoREQ = msg as SetBranchInfoREQ;

                    if(_SetBranchInfoREQ == null)
                    {
                        _SetBranchInfoREQ = new SetBranchInfoREQ();

                        if(_SetBranchInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetBranchInfoREQ(_SetBranchInfoREQ);
                }
                return true;

                // Matches SetBranchInfoANS.MSGCODE and calls OnSetBranchInfoANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case SetBranchInfoANS.MSGCODE:
                {
                    SetBranchInfoANS _SetBranchInfoANS = msg as SetBranchInfoANS;

                    if(_SetBranchInfoANS == null)
                    {
                        _SetBranchInfoANS = new SetBranchInfoANS();

                        if(_SetBranchInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetBranchInfoANS(_SetBranchInfoANS);
                }
                return true;

                // SysNextDaySignalANS.MSGCODE: reuses msg if it is a SysNextDaySignalANS, else
                // decodes a new one from buff at index. OnSysNextDaySignalANS runs only when that
                // read returns more than zero.
                case SysNextDaySignalANS.MSGCODE:
                {
                    SysNextDaySignalANS _SysNextDaySignalANS = msg as SysNextDaySignalANS;

                    if(_SysNextDaySignalANS == null)
                    {
                        _SysNextDaySignalANS = new SysNextDaySignalANS();

                        if(_SysNextDaySignalANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSysNextDaySignalANS(_SysNextDaySignalANS);
                }
                return true;

                // Matches QRYSysMenuREQ.MSGCODE and calls OnQRYSysMenuREQ with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case QRYSysMenuREQ.MSGCODE:
                {
                    QRYSysMenuREQ _QRYSysMenuREQ = msg as QRYSysMenuREQ;

                    if(_QRYSysMenuREQ == null)
                    {
                        _QRYSysMenuREQ = new QRYSysMenuREQ();

                        if(_QRYSysMenuREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSysMenuREQ(_QRYSysMenuREQ);
                }
                return true;

                // QRYSysMenuANS.MSGCODE: reuses msg if it is a QRYSysMenuANS, else decodes a new
                // one from buff at index. OnQRYSysMenuANS runs only when that read returns more
                // than zero.
                case QRYSysMenuANS.MSGCODE:
                {
                    QRYSysMenuANS _QRYSysMenuANS = msg as QRYSysMenuANS;

                    if(_QRYSysMenuANS == null)
                    {
                        _QRYSysMenuANS = new QRYSysMenuANS();

                        if(_QRYSysMenuANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSysMenuANS(_QRYSysMenuANS);
                }
                return true;

                // Matches QRYVersionControlREQ.MSGCODE and calls OnQRYVersionControlREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYVersionControlREQ.MSGCODE:
                {
                    QRYVersionControlREQ _QRYVersionControlREQ = msg as QRYVersionControlREQ;

                    if(_QRYVersionControlREQ == null)
                    {
                        _QRYVersionControlREQ = new QRYVersionControlREQ();

                        if(_QRYVersionControlREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYVersionControlREQ(_QRYVersionControlREQ);
                }
                return true;

                // QRYVersionControlANS.MSGCODE: reuses msg if it is a QRYVersionControlANS, else
                // decodes a new one from buff at index. OnQRYVersionControlANS runs only when that
                // read returns more than zero.
                case QRYVersionControlANS.MSGCODE:
                {
                    QRYVersionControlANS _QRYVersionControlANS = msg as QRYVersionControlANS;

                    if(_QRYVersionControlANS == null)
                    {
                        _QRYVersionControlANS = new QRYVersionControlANS();

                        if(_QRYVersionControlANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYVersionControlANS(_QRYVersionControlANS);
                }
                return true;

                // Matches QRYGlobalConstREQ.MSGCODE and calls OnQRYGlobalConstREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYGlobalConstREQ.MSGCODE:
                {
                    QRYGlobalConstREQ _QRYGlobalConstREQ = msg as QRYGlobalConstREQ;

                    if(_QRYGlobalConstREQ == null)
                    {
                        _QRYGlobalConstREQ = new QRYGlobalConstREQ();

                        if(_QRYGlobalConstREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGlobalConstREQ(_QRYGlobalConstREQ);
                }
                return true;

                // QRYGlobalConstANS.MSGCODE: reuses msg if it is a QRYGlobalConstANS, else decodes
                // a new one from buff at index. OnQRYGlobalConstANS runs only when that read
                // returns more than zero.
                case QRYGlobalConstANS.MSGCODE:
                {
                    QRYGlobalConstANS _QRYGlobalConstANS = msg as QRYGlobalConstANS;

                    if(_QRYGlobalConstANS == null)
                    {
                        _QRYGlobalConstANS = new QRYGlobalConstANS();

                        if(_QRYGlobalConstANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGlobalConstANS(_QRYGlobalConstANS);
                }
                return true;

                // Matches QRYCubicProductInfoREQ.MSGCODE and calls OnQRYCubicProductInfoREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYCubicProductInfoREQ.MSGCODE:
                {
                    QRYCubicProductInfoREQ _QRYCubicProductInfoREQ = msg as QRYCubicProductInfoREQ;

                    if(_QRYCubicProductInfoREQ == null)
                    {
                        _QRYCubicProductInfoREQ = new QRYCubicProductInfoREQ();

                        if(_QRYCubicProductInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCubicProductInfoREQ(_QRYCubicProductInfoREQ);
                }
                return true;

                // QRYCubicProductInfoANS.MSGCODE: reuses msg if it is a QRYCubicProductInfoANS,
                // else decodes a new one from buff at index. OnQRYCubicProductInfoANS runs only
                // when that read returns more than zero.
                case QRYCubicProductInfoANS.MSGCODE:
                {
                    QRYCubicProductInfoANS _QRYCubicProductInfoANS = msg as QRYCubicProductInfoANS;

                    if(_QRYCubicProductInfoANS == null)
                    {
                        _QRYCubicProductInfoANS = new QRYCubicProductInfoANS();

                        if(_QRYCubicProductInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCubicProductInfoANS(_QRYCubicProductInfoANS);
                }
                return true;

                // Matches QRYProductAuthCodeREQ.MSGCODE and calls OnQRYProductAuthCodeREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYProductAuthCodeREQ.MSGCODE:
                {
                    QRYProductAuthCodeREQ _QRYProductAuthCodeREQ = msg as QRYProductAuthCodeREQ;

                    if(_QRYProductAuthCodeREQ == null)
                    {
                        _QRYProductAuthCodeREQ = new QRYProductAuthCodeREQ();

                        if(_QRYProductAuthCodeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYProductAuthCodeREQ(_QRYProductAuthCodeREQ);
                }
                return true;

                // QRYProductAuthCodeANS.MSGCODE: reuses msg if it is a QRYProductAuthCodeANS, else
                // decodes a new one from buff at index. OnQRYProductAuthCodeANS runs only when
                // that read returns more than zero.
                case QRYProductAuthCodeANS.MSGCODE:
                {
                    QRYProductAuthCodeANS _QRYProductAuthCodeANS = msg as QRYProductAuthCodeANS;

                    if(_QRYProductAuthCodeANS == null)
                    {
                        _QRYProductAuthCodeANS = new QRYProductAuthCodeANS();

                        if(_QRYProductAuthCodeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYProductAuthCodeANS(_QRYProductAuthCodeANS);
                }
                return true;

                // QRYTechIndicatorFormulaANS.MSGCODE: the REQ counterpart is matched much further
                // down. Switch order does not affect matching, so the two cases are independent of
                // each other.
                case QRYTechIndicatorFormulaANS.MSGCODE:
                {
                    QRYTechIndicatorFormulaANS _QRYTechIndicatorFormulaANS = msg as QRYTechIndicatorFormulaANS;

                    if(_QRYTechIndicatorFormulaANS == null)
                    {
                        _QRYTechIndicatorFormulaANS = new QRYTechIndicatorFormulaANS();

                        if(_QRYTechIndicatorFormulaANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTechIndicatorFormulaANS(_QRYTechIndicatorFormulaANS);
                }
                return true;

                // SetTechIndicatorFormulaREQ.MSGCODE: reuses msg if it is a
                // SetTechIndicatorFormulaREQ, else decodes a new one from buff at index.
                // OnSetTechIndicatorFormulaREQ runs only when that read returns more than zero.
                case SetTechIndicatorFormulaREQ.MSGCODE:
                {
                    SetTechIndicatorFormulaREQ _SetTechIndicatorFormulaREQ = msg as SetTechIndicatorFormulaREQ;

                    if(_SetTechIndicatorFormulaREQ == null)
                    {
                        _SetTechIndicatorFormulaREQ = new SetTechIndicatorFormulaREQ();

                        if(_SetTechIndicatorFormulaREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetTechIndicatorFormulaREQ(_SetTechIndicatorFormulaREQ);
                }
                return true;

                // Matches SetTechIndicatorFormulaANS.MSGCODE and calls
                // OnSetTechIndicatorFormulaANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case SetTechIndicatorFormulaANS.MSGCODE:
                {
                    SetTechIndicatorFormulaANS _SetTechIndicatorFormulaANS = msg as SetTechIndicatorFormulaANS;

                    if(_SetTechIndicatorFormulaANS == null)
                    {
                        _SetTechIndicatorFormulaANS = new SetTechIndicatorFormulaANS();

                        if(_SetTechIndicatorFormulaANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetTechIndicatorFormulaANS(_SetTechIndicatorFormulaANS);
                }
                return true;

                // QRYThirdSystemInfoREQ.MSGCODE: reuses msg if it is a QRYThirdSystemInfoREQ, else
                // decodes a new one from buff at index. OnQRYThirdSystemInfoREQ runs only when
                // that read returns more than zero.
                case QRYThirdSystemInfoREQ.MSGCODE:
                {
                    QRYThirdSystemInfoREQ _QRYThirdSystemInfoREQ = msg as QRYThirdSystemInfoREQ;

                    if(_QRYThirdSystemInfoREQ == null)
                    {
                        _QRYThirdSystemInfoREQ = new QRYThirdSystemInfoREQ();

                        if(_QRYThirdSystemInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYThirdSystemInfoREQ(_QRYThirdSystemInfoREQ);
                }
                return true;

                // Matches QRYThirdSystemInfoANS.MSGCODE and calls OnQRYThirdSystemInfoANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYThirdSystemInfoANS.MSGCODE:
                {
                    QRYThirdSystemInfoANS _QRYThirdSystemInfoANS = msg as QRYThirdSystemInfoANS;

                    if(_QRYThirdSystemInfoANS == null)
                    {
                        _QRYThirdSystemInfoANS = new QRYThirdSystemInfoANS();

                        if(_QRYThirdSystemInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYThirdSystemInfoANS(_QRYThirdSystemInfoANS);
                }
                return true;

                // QRYBankTransferParaREQ.MSGCODE: reuses msg if it is a QRYBankTransferParaREQ,
                // else decodes a new one from buff at index. OnQRYBankTransferParaREQ runs only
                // when that read returns more than zero.
                case QRYBankTransferParaREQ.MSGCODE:
                {
                    QRYBankTransferParaREQ _QRYBankTransferParaREQ = msg as QRYBankTransferParaREQ;

                    if(_QRYBankTransferParaREQ == null)
                    {
                        _QRYBankTransferParaREQ = new QRYBankTransferParaREQ();

                        if(_QRYBankTransferParaREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankTransferParaREQ(_QRYBankTransferParaREQ);
                }
                return true;

                // Matches QRYBankTransferParaANS.MSGCODE and calls OnQRYBankTransferParaANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYBankTransferParaANS.MSGCODE:
                {
                    QRYBankTransferParaANS _QRYBankTransferParaANS = msg as QRYBankTransferParaANS;

                    if(_QRYBankTransferParaANS == null)
                    {
                        _QRYBankTransferParaANS = new QRYBankTransferParaANS();

                        if(_QRYBankTransferParaANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankTransferParaANS(_QRYBankTransferParaANS);
                }
                return true;

                // SETMultiAccountREQ.MSGCODE: reuses msg if it is a SETMultiAccountREQ, else
                // decodes a new one from buff at index. OnSETMultiAccountREQ runs only when that
                // read returns more than zero.
                case SETMultiAccountREQ.MSGCODE:
                {
                    SETMultiAccountREQ _SETMultiAccountREQ = msg as SETMultiAccountREQ;

                    if(_SETMultiAccountREQ == null)
                    {
                        _SETMultiAccountREQ = new SETMultiAccountREQ();

                        if(_SETMultiAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETMultiAccountREQ(_SETMultiAccountREQ);
                }
                return true;

                // Matches SETAccountPwdREQ.MSGCODE and calls OnSETAccountPwdREQ with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case SETAccountPwdREQ.MSGCODE:
                {
                    SETAccountPwdREQ _SETAccountPwdREQ = msg as SETAccountPwdREQ;

                    if(_SETAccountPwdREQ == null)
                    {
                        _SETAccountPwdREQ = new SETAccountPwdREQ();

                        if(_SETAccountPwdREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETAccountPwdREQ(_SETAccountPwdREQ);
                }
                return true;

                // SETAccountPwdANS.MSGCODE: reuses msg if it is a SETAccountPwdANS, else decodes a
                // new one from buff at index. OnSETAccountPwdANS runs only when that read returns
                // more than zero.
                case SETAccountPwdANS.MSGCODE:
                {
                    SETAccountPwdANS _SETAccountPwdANS = msg as SETAccountPwdANS;

                    if(_SETAccountPwdANS == null)
                    {
                        _SETAccountPwdANS = new SETAccountPwdANS();

                        if(_SETAccountPwdANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETAccountPwdANS(_SETAccountPwdANS);
                }
                return true;

                // Matches SETAccountGroupREQ.MSGCODE and calls OnSETAccountGroupREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case SETAccountGroupREQ.MSGCODE:
                {
                    SETAccountGroupREQ _SETAccountGroupREQ = msg as SETAccountGroupREQ;

                    if(_SETAccountGroupREQ == null)
                    {
                        _SETAccountGroupREQ = new SETAccountGroupREQ();

                        if(_SETAccountGroupREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETAccountGroupREQ(_SETAccountGroupREQ);
                }
                return true;

                // SETAccountGroupANS.MSGCODE: reuses msg if it is a SETAccountGroupANS, else
                // decodes a new one from buff at index. OnSETAccountGroupANS runs only when that
                // read returns more than zero.
                case SETAccountGroupANS.MSGCODE:
                {
                    SETAccountGroupANS _SETAccountGroupANS = msg as SETAccountGroupANS;

                    if(_SETAccountGroupANS == null)
                    {
                        _SETAccountGroupANS = new SETAccountGroupANS();

                        if(_SETAccountGroupANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETAccountGroupANS(_SETAccountGroupANS);
                }
                return true;

                // Matches QRYBankAccountREQ.MSGCODE and calls OnQRYBankAccountREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYBankAccountREQ.MSGCODE:
                {
                    QRYBankAccountREQ _QRYBankAccountREQ = msg as QRYBankAccountREQ;

                    if(_QRYBankAccountREQ == null)
                    {
                        _QRYBankAccountREQ = new QRYBankAccountREQ();

                        if(_QRYBankAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankAccountREQ(_QRYBankAccountREQ);
                }
                return true;

                // QRYBankAccountANS.MSGCODE: reuses msg if it is a QRYBankAccountANS, else decodes
                // a new one from buff at index. OnQRYBankAccountANS runs only when that read
                // returns more than zero.
                case QRYBankAccountANS.MSGCODE:
                {
                    QRYBankAccountANS _QRYBankAccountANS = msg as QRYBankAccountANS;

                    if(_QRYBankAccountANS == null)
                    {
                        _QRYBankAccountANS = new QRYBankAccountANS();

                        if(_QRYBankAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankAccountANS(_QRYBankAccountANS);
                }
                return true;

                // Matches QRYMultiAccountREQ.MSGCODE and calls OnQRYMultiAccountREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYMultiAccountREQ.MSGCODE:
                {
                    QRYMultiAccountREQ _QRYMultiAccountREQ = msg as QRYMultiAccountREQ;

                    if(_QRYMultiAccountREQ == null)
                    {
                        _QRYMultiAccountREQ = new QRYMultiAccountREQ();

                        if(_QRYMultiAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYMultiAccountREQ(_QRYMultiAccountREQ);
                }
                return true;

                // QRYMultiAccountANS.MSGCODE: reuses msg if it is a QRYMultiAccountANS, else
                // decodes a new one from buff at index. OnQRYMultiAccountANS runs only when that
                // read returns more than zero.
                case QRYMultiAccountANS.MSGCODE:
                {
                    QRYMultiAccountANS _QRYMultiAccountANS = msg as QRYMultiAccountANS;

                    if(_QRYMultiAccountANS == null)
                    {
                        _QRYMultiAccountANS = new QRYMultiAccountANS();

                        if(_QRYMultiAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYMultiAccountANS(_QRYMultiAccountANS);
                }
                return true;

                // Matches QRYAccountREQ.MSGCODE and calls OnQRYAccountREQ with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case QRYAccountREQ.MSGCODE:
                {
                    QRYAccountREQ _QRYAccountREQ = msg as QRYAccountREQ;

                    if(_QRYAccountREQ == null)
                    {
                        _QRYAccountREQ = new QRYAccountREQ();

                        if(_QRYAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountREQ(_QRYAccountREQ);
                }
                return true;

                // QRYAccountANS.MSGCODE: reuses msg if it is a QRYAccountANS, else decodes a new
                // one from buff at index. OnQRYAccountANS runs only when that read returns more
                // than zero.
                case QRYAccountANS.MSGCODE:
                {
                    QRYAccountANS _QRYAccountANS = msg as QRYAccountANS;

                    if(_QRYAccountANS == null)
                    {
                        _QRYAccountANS = new QRYAccountANS();

                        if(_QRYAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountANS(_QRYAccountANS);
                }
                return true;

                // Matches QRYAccountGroupREQ.MSGCODE and calls OnQRYAccountGroupREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYAccountGroupREQ.MSGCODE:
                {
                    QRYAccountGroupREQ _QRYAccountGroupREQ = msg as QRYAccountGroupREQ;

                    if(_QRYAccountGroupREQ == null)
                    {
                        _QRYAccountGroupREQ = new QRYAccountGroupREQ();

                        if(_QRYAccountGroupREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountGroupREQ(_QRYAccountGroupREQ);
                }
                return true;

                // QRYAccountGroupANS.MSGCODE: reuses msg if it is a QRYAccountGroupANS, else
                // decodes a new one from buff at index. OnQRYAccountGroupANS runs only when that
                // read returns more than zero.
                case QRYAccountGroupANS.MSGCODE:
                {
                    QRYAccountGroupANS _QRYAccountGroupANS = msg as QRYAccountGroupANS;

                    if(_QRYAccountGroupANS == null)
                    {
                        _QRYAccountGroupANS = new QRYAccountGroupANS();

                        if(_QRYAccountGroupANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountGroupANS(_QRYAccountGroupANS);
                }
                return true;

                // Matches CHECKCustIdentifyingREQ.MSGCODE and calls OnCHECKCustIdentifyingREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case CHECKCustIdentifyingREQ.MSGCODE:
                {
                    CHECKCustIdentifyingREQ _CHECKCustIdentifyingREQ = msg as CHECKCustIdentifyingREQ;

                    if(_CHECKCustIdentifyingREQ == null)
                    {
                        _CHECKCustIdentifyingREQ = new CHECKCustIdentifyingREQ();

                        if(_CHECKCustIdentifyingREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCHECKCustIdentifyingREQ(_CHECKCustIdentifyingREQ);
                }
                return true;

                // CHECKCustIdentifyingANS.MSGCODE: reuses msg if it is a CHECKCustIdentifyingANS,
                // else decodes a new one from buff at index. OnCHECKCustIdentifyingANS runs only
                // when that read returns more than zero.
                case CHECKCustIdentifyingANS.MSGCODE:
                {
                    CHECKCustIdentifyingANS _CHECKCustIdentifyingANS = msg as CHECKCustIdentifyingANS;

                    if(_CHECKCustIdentifyingANS == null)
                    {
                        _CHECKCustIdentifyingANS = new CHECKCustIdentifyingANS();

                        if(_CHECKCustIdentifyingANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCHECKCustIdentifyingANS(_CHECKCustIdentifyingANS);
                }
                return true;

                // Matches QRYFutureCustMarginREQ.MSGCODE and calls OnQRYFutureCustMarginREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYFutureCustMarginREQ.MSGCODE:
                {
                    QRYFutureCustMarginREQ _QRYFutureCustMarginREQ = msg as QRYFutureCustMarginREQ;

                    if(_QRYFutureCustMarginREQ == null)
                    {
                        _QRYFutureCustMarginREQ = new QRYFutureCustMarginREQ();

                        if(_QRYFutureCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureCustMarginREQ(_QRYFutureCustMarginREQ);
                }
                return true;

                // QRYFutureCustMarginANS.MSGCODE: reuses msg if it is a QRYFutureCustMarginANS,
                // else decodes a new one from buff at index. OnQRYFutureCustMarginANS runs only
                // when that read returns more than zero.
                case QRYFutureCustMarginANS.MSGCODE:
                {
                    QRYFutureCustMarginANS _QRYFutureCustMarginANS = msg as QRYFutureCustMarginANS;

                    if(_QRYFutureCustMarginANS == null)
                    {
                        _QRYFutureCustMarginANS = new QRYFutureCustMarginANS();

                        if(_QRYFutureCustMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureCustMarginANS(_QRYFutureCustMarginANS);
                }
                return true;

                // Matches SETFutureCustMarginREQ.MSGCODE and calls OnSETFutureCustMarginREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case SETFutureCustMarginREQ.MSGCODE:
                {
                    SETFutureCustMarginREQ _SETFutureCustMarginREQ = msg as SETFutureCustMarginREQ;

                    if(_SETFutureCustMarginREQ == null)
                    {
                        _SETFutureCustMarginREQ = new SETFutureCustMarginREQ();

                        if(_SETFutureCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureCustMarginREQ(_SETFutureCustMarginREQ);
                }
                return true;

                // QRYFutureCustCommisionREQ.MSGCODE: reuses msg if it is a
                // QRYFutureCustCommisionREQ, else decodes a new one from buff at index.
                // OnQRYFutureCustCommisionREQ runs only when that read returns more than zero.
                case QRYFutureCustCommisionREQ.MSGCODE:
                {
                    QRYFutureCustCommisionREQ _QRYFutureCustCommisionREQ = msg as QRYFutureCustCommisionREQ;

                    if(_QRYFutureCustCommisionREQ == null)
                    {
                        _QRYFutureCustCommisionREQ = new QRYFutureCustCommisionREQ();

                        if(_QRYFutureCustCommisionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureCustCommisionREQ(_QRYFutureCustCommisionREQ);
                }
                return true;

                // Matches QRYFutureCustCommisionANS.MSGCODE and calls OnQRYFutureCustCommisionANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYFutureCustCommisionANS.MSGCODE:
                {
                    QRYFutureCustCommisionANS _QRYFutureCustCommisionANS = msg as QRYFutureCustCommisionANS;

                    if(_QRYFutureCustCommisionANS == null)
                    {
                        _QRYFutureCustCommisionANS = new QRYFutureCustCommisionANS();

                        if(_QRYFutureCustCommisionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFutureCustCommisionANS(_QRYFutureCustCommisionANS);
                }
                return true;

                // SETFutureCustCommisionREQ.MSGCODE: reuses msg if it is a
                // SETFutureCustCommisionREQ, else decodes a new one from buff at index.
                // OnSETFutureCustCommisionREQ runs only when that read returns more than zero.
                case SETFutureCustCommisionREQ.MSGCODE:
                {
                    SETFutureCustCommisionREQ _SETFutureCustCommisionREQ = msg as SETFutureCustCommisionREQ;

                    if(_SETFutureCustCommisionREQ == null)
                    {
                        _SETFutureCustCommisionREQ = new SETFutureCustCommisionREQ();

                        if(_SETFutureCustCommisionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETFutureCustCommisionREQ(_SETFutureCustCommisionREQ);
                }
                return true;

                // Matches QRYStockCustTradingFeeREQ.MSGCODE and calls OnQRYStockCustTradingFeeREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYStockCustTradingFeeREQ.MSGCODE:
                {
                    QRYStockCustTradingFeeREQ _QRYStockCustTradingFeeREQ = msg as QRYStockCustTradingFeeREQ;

                    if(_QRYStockCustTradingFeeREQ == null)
                    {
                        _QRYStockCustTradingFeeREQ = new QRYStockCustTradingFeeREQ();

                        if(_QRYStockCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockCustTradingFeeREQ(_QRYStockCustTradingFeeREQ);
                }
                return true;

                // QRYStockCustTradingFeeANS.MSGCODE: reuses msg if it is a
                // QRYStockCustTradingFeeANS, else decodes a new one from buff at index.
                // OnQRYStockCustTradingFeeANS runs only when that read returns more than zero.
                case QRYStockCustTradingFeeANS.MSGCODE:
                {
                    QRYStockCustTradingFeeANS _QRYStockCustTradingFeeANS = msg as QRYStockCustTradingFeeANS;

                    if(_QRYStockCustTradingFeeANS == null)
                    {
                        _QRYStockCustTradingFeeANS = new QRYStockCustTradingFeeANS();

                        if(_QRYStockCustTradingFeeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockCustTradingFeeANS(_QRYStockCustTradingFeeANS);
                }
                return true;

                // Matches SETStockCustTradingFeeREQ.MSGCODE and calls OnSETStockCustTradingFeeREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case SETStockCustTradingFeeREQ.MSGCODE:
                {
                    SETStockCustTradingFeeREQ _SETStockCustTradingFeeREQ = msg as SETStockCustTradingFeeREQ;

                    if(_SETStockCustTradingFeeREQ == null)
                    {
                        _SETStockCustTradingFeeREQ = new SETStockCustTradingFeeREQ();

                        if(_SETStockCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETStockCustTradingFeeREQ(_SETStockCustTradingFeeREQ);
                }
                return true;

                // QRYOptionFutCustMarginREQ.MSGCODE: reuses msg if it is a
                // QRYOptionFutCustMarginREQ, else decodes a new one from buff at index.
                // OnQRYOptionFutCustMarginREQ runs only when that read returns more than zero.
                case QRYOptionFutCustMarginREQ.MSGCODE:
                {
                    QRYOptionFutCustMarginREQ _QRYOptionFutCustMarginREQ = msg as QRYOptionFutCustMarginREQ;

                    if(_QRYOptionFutCustMarginREQ == null)
                    {
                        _QRYOptionFutCustMarginREQ = new QRYOptionFutCustMarginREQ();

                        if(_QRYOptionFutCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionFutCustMarginREQ(_QRYOptionFutCustMarginREQ);
                }
                return true;

                // Matches QRYOptionFutCustMarginANS.MSGCODE and calls OnQRYOptionFutCustMarginANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYOptionFutCustMarginANS.MSGCODE:
                {
                    QRYOptionFutCustMarginANS _QRYOptionFutCustMarginANS = msg as QRYOptionFutCustMarginANS;

                    if(_QRYOptionFutCustMarginANS == null)
                    {
                        _QRYOptionFutCustMarginANS = new QRYOptionFutCustMarginANS();

                        if(_QRYOptionFutCustMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionFutCustMarginANS(_QRYOptionFutCustMarginANS);
                }
                return true;

                // SETOptionFutCustMarginREQ.MSGCODE: reuses msg if it is a
                // SETOptionFutCustMarginREQ, else decodes a new one from buff at index.
                // OnSETOptionFutCustMarginREQ runs only when that read returns more than zero.
                case SETOptionFutCustMarginREQ.MSGCODE:
                {
                    SETOptionFutCustMarginREQ _SETOptionFutCustMarginREQ = msg as SETOptionFutCustMarginREQ;

                    if(_SETOptionFutCustMarginREQ == null)
                    {
                        _SETOptionFutCustMarginREQ = new SETOptionFutCustMarginREQ();

                        if(_SETOptionFutCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETOptionFutCustMarginREQ(_SETOptionFutCustMarginREQ);
                }
                return true;

                // Matches QRYOptionStockCustMarginREQ.MSGCODE and calls
                // OnQRYOptionStockCustMarginREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYOptionStockCustMarginREQ.MSGCODE:
                {
                    QRYOptionStockCustMarginREQ _QRYOptionStockCustMarginREQ = msg as QRYOptionStockCustMarginREQ;

                    if(_QRYOptionStockCustMarginREQ == null)
                    {
                        _QRYOptionStockCustMarginREQ = new QRYOptionStockCustMarginREQ();

                        if(_QRYOptionStockCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockCustMarginREQ(_QRYOptionStockCustMarginREQ);
                }
                return true;

                // QRYOptionStockCustMarginANS.MSGCODE: reuses msg if it is a
                // QRYOptionStockCustMarginANS, else decodes a new one from buff at index.
                // OnQRYOptionStockCustMarginANS runs only when that read returns more than zero.
                case QRYOptionStockCustMarginANS.MSGCODE:
                {
                    QRYOptionStockCustMarginANS _QRYOptionStockCustMarginANS = msg as QRYOptionStockCustMarginANS;

                    if(_QRYOptionStockCustMarginANS == null)
                    {
                        _QRYOptionStockCustMarginANS = new QRYOptionStockCustMarginANS();

                        if(_QRYOptionStockCustMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockCustMarginANS(_QRYOptionStockCustMarginANS);
                }
                return true;

                // Matches SETOptionStockCustMarginREQ.MSGCODE and calls
                // OnSETOptionStockCustMarginREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case SETOptionStockCustMarginREQ.MSGCODE:
                {
                    SETOptionStockCustMarginREQ _SETOptionStockCustMarginREQ = msg as SETOptionStockCustMarginREQ;

                    if(_SETOptionStockCustMarginREQ == null)
                    {
                        _SETOptionStockCustMarginREQ = new SETOptionStockCustMarginREQ();

                        if(_SETOptionStockCustMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETOptionStockCustMarginREQ(_SETOptionStockCustMarginREQ);
                }
                return true;

                // QRYOptionFutCustTradingFeeREQ.MSGCODE: reuses msg if it is a
                // QRYOptionFutCustTradingFeeREQ, else decodes a new one from buff at index.
                // OnQRYOptionFutCustTradingFeeREQ runs only when that read returns more than zero.
                case QRYOptionFutCustTradingFeeREQ.MSGCODE:
                {
                    QRYOptionFutCustTradingFeeREQ _QRYOptionFutCustTradingFeeREQ = msg as QRYOptionFutCustTradingFeeREQ;

                    if(_QRYOptionFutCustTradingFeeREQ == null)
                    {
                        _QRYOptionFutCustTradingFeeREQ = new QRYOptionFutCustTradingFeeREQ();

                        if(_QRYOptionFutCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionFutCustTradingFeeREQ(_QRYOptionFutCustTradingFeeREQ);
                }
                return true;

                // Matches QRYOptionFutCustTradingFeeANS.MSGCODE and calls
                // OnQRYOptionFutCustTradingFeeANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYOptionFutCustTradingFeeANS.MSGCODE:
                {
                    QRYOptionFutCustTradingFeeANS _QRYOptionFutCustTradingFeeANS = msg as QRYOptionFutCustTradingFeeANS;

                    if(_QRYOptionFutCustTradingFeeANS == null)
                    {
                        _QRYOptionFutCustTradingFeeANS = new QRYOptionFutCustTradingFeeANS();

                        if(_QRYOptionFutCustTradingFeeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionFutCustTradingFeeANS(_QRYOptionFutCustTradingFeeANS);
                }
                return true;

                // SETOptionFutCustTradingFeeREQ.MSGCODE: reuses msg if it is a
                // SETOptionFutCustTradingFeeREQ, else decodes a new one from buff at index.
                // OnSETOptionFutCustTradingFeeREQ runs only when that read returns more than zero.
                case SETOptionFutCustTradingFeeREQ.MSGCODE:
                {
                    SETOptionFutCustTradingFeeREQ _SETOptionFutCustTradingFeeREQ = msg as SETOptionFutCustTradingFeeREQ;

                    if(_SETOptionFutCustTradingFeeREQ == null)
                    {
                        _SETOptionFutCustTradingFeeREQ = new SETOptionFutCustTradingFeeREQ();

                        if(_SETOptionFutCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETOptionFutCustTradingFeeREQ(_SETOptionFutCustTradingFeeREQ);
                }
                return true;

                // Matches QRYOptionStockCustTradingFeeREQ.MSGCODE and calls
                // OnQRYOptionStockCustTradingFeeREQ with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case QRYOptionStockCustTradingFeeREQ.MSGCODE:
                {
                    QRYOptionStockCustTradingFeeREQ _QRYOptionStockCustTradingFeeREQ = msg as QRYOptionStockCustTradingFeeREQ;

                    if(_QRYOptionStockCustTradingFeeREQ == null)
                    {
                        _QRYOptionStockCustTradingFeeREQ = new QRYOptionStockCustTradingFeeREQ();

                        if(_QRYOptionStockCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockCustTradingFeeREQ(_QRYOptionStockCustTradingFeeREQ);
                }
                return true;

                // QRYOptionStockCustTradingFeeANS.MSGCODE: reuses msg if it is a
                // QRYOptionStockCustTradingFeeANS, else decodes a new one from buff at index.
                // OnQRYOptionStockCustTradingFeeANS runs only when that read returns more than
                // zero.
                case QRYOptionStockCustTradingFeeANS.MSGCODE:
                {
                    QRYOptionStockCustTradingFeeANS _QRYOptionStockCustTradingFeeANS = msg as QRYOptionStockCustTradingFeeANS;

                    if(_QRYOptionStockCustTradingFeeANS == null)
                    {
                        _QRYOptionStockCustTradingFeeANS = new QRYOptionStockCustTradingFeeANS();

                        if(_QRYOptionStockCustTradingFeeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockCustTradingFeeANS(_QRYOptionStockCustTradingFeeANS);
                }
                return true;

                // Matches SETOptionStockCustTradingFeeREQ.MSGCODE and calls
                // OnSETOptionStockCustTradingFeeREQ with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case SETOptionStockCustTradingFeeREQ.MSGCODE:
                {
                    SETOptionStockCustTradingFeeREQ _SETOptionStockCustTradingFeeREQ = msg as SETOptionStockCustTradingFeeREQ;

                    if(_SETOptionStockCustTradingFeeREQ == null)
                    {
                        _SETOptionStockCustTradingFeeREQ = new SETOptionStockCustTradingFeeREQ();

                        if(_SETOptionStockCustTradingFeeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETOptionStockCustTradingFeeREQ(_SETOptionStockCustTradingFeeREQ);
                }
                return true;

                // CubicAccountLoginREQ.MSGCODE: reuses msg if it is a CubicAccountLoginREQ, else
                // decodes a new one from buff at index. OnCubicAccountLoginREQ runs only when that
                // read returns more than zero.
                case CubicAccountLoginREQ.MSGCODE:
                {
                    CubicAccountLoginREQ _CubicAccountLoginREQ = msg as CubicAccountLoginREQ;

                    if(_CubicAccountLoginREQ == null)
                    {
                        _CubicAccountLoginREQ = new CubicAccountLoginREQ();

                        if(_CubicAccountLoginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicAccountLoginREQ(_CubicAccountLoginREQ);
                }
                return true;

                // Matches CubicAccountLoginANS.MSGCODE and calls OnCubicAccountLoginANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case CubicAccountLoginANS.MSGCODE:
                {
                    CubicAccountLoginANS _CubicAccountLoginANS = msg as CubicAccountLoginANS;

                    if(_CubicAccountLoginANS == null)
                    {
                        _CubicAccountLoginANS = new CubicAccountLoginANS();

                        if(_CubicAccountLoginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCubicAccountLoginANS(_CubicAccountLoginANS);
                }
                return true;

                // SetOptionExeAgreementREQ.MSGCODE: reuses msg if it is a
                // SetOptionExeAgreementREQ, else decodes a new one from buff at index.
                // OnSetOptionExeAgreementREQ runs only when that read returns more than zero.
                case SetOptionExeAgreementREQ.MSGCODE:
                {
                    SetOptionExeAgreementREQ _SetOptionExeAgreementREQ = msg as SetOptionExeAgreementREQ;

                    if(_SetOptionExeAgreementREQ == null)
                    {
                        _SetOptionExeAgreementREQ = new SetOptionExeAgreementREQ();

                        if(_SetOptionExeAgreementREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetOptionExeAgreementREQ(_SetOptionExeAgreementREQ);
                }
                return true;

                // Matches SetOptionExeAgreementANS.MSGCODE and calls OnSetOptionExeAgreementANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case SetOptionExeAgreementANS.MSGCODE:
                {
                    SetOptionExeAgreementANS _SetOptionExeAgreementANS = msg as SetOptionExeAgreementANS;

                    if(_SetOptionExeAgreementANS == null)
                    {
                        _SetOptionExeAgreementANS = new SetOptionExeAgreementANS();

                        if(_SetOptionExeAgreementANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSetOptionExeAgreementANS(_SetOptionExeAgreementANS);
                }
                return true;

                // QryCreditStksREQ.MSGCODE: reuses msg if it is a QryCreditStksREQ, else decodes a
                // new one from buff at index. OnQryCreditStksREQ runs only when that read returns
                // more than zero.
                case QryCreditStksREQ.MSGCODE:
                {
                    QryCreditStksREQ _QryCreditStksREQ = msg as QryCreditStksREQ;

                    if(_QryCreditStksREQ == null)
                    {
                        _QryCreditStksREQ = new QryCreditStksREQ();

                        if(_QryCreditStksREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryCreditStksREQ(_QryCreditStksREQ);
                }
                return true;

                // Matches QryCreditStksANS.MSGCODE and calls OnQryCreditStksANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QryCreditStksANS.MSGCODE:
                {
                    QryCreditStksANS _QryCreditStksANS = msg as QryCreditStksANS;

                    if(_QryCreditStksANS == null)
                    {
                        _QryCreditStksANS = new QryCreditStksANS();

                        if(_QryCreditStksANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryCreditStksANS(_QryCreditStksANS);
                }
                return true;

                // QryCreditStksDiffREQ.MSGCODE: reuses msg if it is a QryCreditStksDiffREQ, else
                // decodes a new one from buff at index. OnQryCreditStksDiffREQ runs only when that
                // read returns more than zero.
                case QryCreditStksDiffREQ.MSGCODE:
                {
                    QryCreditStksDiffREQ _QryCreditStksDiffREQ = msg as QryCreditStksDiffREQ;

                    if(_QryCreditStksDiffREQ == null)
                    {
                        _QryCreditStksDiffREQ = new QryCreditStksDiffREQ();

                        if(_QryCreditStksDiffREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryCreditStksDiffREQ(_QryCreditStksDiffREQ);
                }
                return true;

                // Matches QryCreditStksDiffANS.MSGCODE and calls OnQryCreditStksDiffANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QryCreditStksDiffANS.MSGCODE:
                {
                    QryCreditStksDiffANS _QryCreditStksDiffANS = msg as QryCreditStksDiffANS;

                    if(_QryCreditStksDiffANS == null)
                    {
                        _QryCreditStksDiffANS = new QryCreditStksDiffANS();

                        if(_QryCreditStksDiffANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryCreditStksDiffANS(_QryCreditStksDiffANS);
                }
                return true;

                // FutureSyncMarginDiffANS.MSGCODE: reuses msg if it is a FutureSyncMarginDiffANS,
                // else decodes a new one from buff at index. OnFutureSyncMarginDiffANS runs only
                // when that read returns more than zero.
                case FutureSyncMarginDiffANS.MSGCODE:
                {
                    FutureSyncMarginDiffANS _FutureSyncMarginDiffANS = msg as FutureSyncMarginDiffANS;

                    if(_FutureSyncMarginDiffANS == null)
                    {
                        _FutureSyncMarginDiffANS = new FutureSyncMarginDiffANS();

                        if(_FutureSyncMarginDiffANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnFutureSyncMarginDiffANS(_FutureSyncMarginDiffANS);
                }
                return true;

                // Matches FutureSyncCommisionDiffANS.MSGCODE and calls
                // OnFutureSyncCommisionDiffANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case FutureSyncCommisionDiffANS.MSGCODE:
                {
                    FutureSyncCommisionDiffANS _FutureSyncCommisionDiffANS = msg as FutureSyncCommisionDiffANS;

                    if(_FutureSyncCommisionDiffANS == null)
                    {
                        _FutureSyncCommisionDiffANS = new FutureSyncCommisionDiffANS();

                        if(_FutureSyncCommisionDiffANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnFutureSyncCommisionDiffANS(_FutureSyncCommisionDiffANS);
                }
                return true;

                // SyncAccountInfoREQ.MSGCODE: reuses msg if it is a SyncAccountInfoREQ, else
                // decodes a new one from buff at index. OnSyncAccountInfoREQ runs only when that
                // read returns more than zero.
                case SyncAccountInfoREQ.MSGCODE:
                {
                    SyncAccountInfoREQ _SyncAccountInfoREQ = msg as SyncAccountInfoREQ;

                    if(_SyncAccountInfoREQ == null)
                    {
                        _SyncAccountInfoREQ = new SyncAccountInfoREQ();

                        if(_SyncAccountInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSyncAccountInfoREQ(_SyncAccountInfoREQ);
                }
                return true;

                // Matches SyncAccountInfoANS.MSGCODE and calls OnSyncAccountInfoANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case SyncAccountInfoANS.MSGCODE:
                {
                    SyncAccountInfoANS _SyncAccountInfoANS = msg as SyncAccountInfoANS;

                    if(_SyncAccountInfoANS == null)
                    {
                        _SyncAccountInfoANS = new SyncAccountInfoANS();

                        if(_SyncAccountInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSyncAccountInfoANS(_SyncAccountInfoANS);
                }
                return true;

                // QRYSelfStockItemsREQ.MSGCODE: reuses msg if it is a QRYSelfStockItemsREQ, else
                // decodes a new one from buff at index. OnQRYSelfStockItemsREQ runs only when that
                // read returns more than zero.
                case QRYSelfStockItemsREQ.MSGCODE:
                {
                    QRYSelfStockItemsREQ _QRYSelfStockItemsREQ = msg as QRYSelfStockItemsREQ;

                    if(_QRYSelfStockItemsREQ == null)
                    {
                        _QRYSelfStockItemsREQ = new QRYSelfStockItemsREQ();

                        if(_QRYSelfStockItemsREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSelfStockItemsREQ(_QRYSelfStockItemsREQ);
                }
                return true;

                // Matches QRYSelfStockItemsANS.MSGCODE and calls OnQRYSelfStockItemsANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYSelfStockItemsANS.MSGCODE:
                {
                    QRYSelfStockItemsANS _QRYSelfStockItemsANS = msg as QRYSelfStockItemsANS;

                    if(_QRYSelfStockItemsANS == null)
                    {
                        _QRYSelfStockItemsANS = new QRYSelfStockItemsANS();

                        if(_QRYSelfStockItemsANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSelfStockItemsANS(_QRYSelfStockItemsANS);
                }
                return true;

                // SETSelfStockItemsREQ.MSGCODE: reuses msg if it is a SETSelfStockItemsREQ, else
                // decodes a new one from buff at index. OnSETSelfStockItemsREQ runs only when that
                // read returns more than zero.
                case SETSelfStockItemsREQ.MSGCODE:
                {
                    SETSelfStockItemsREQ _SETSelfStockItemsREQ = msg as SETSelfStockItemsREQ;

                    if(_SETSelfStockItemsREQ == null)
                    {
                        _SETSelfStockItemsREQ = new SETSelfStockItemsREQ();

                        if(_SETSelfStockItemsREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETSelfStockItemsREQ(_SETSelfStockItemsREQ);
                }
                return true;

                // Matches QRYPreTradeOrderREQ.MSGCODE and calls OnQRYPreTradeOrderREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYPreTradeOrderREQ.MSGCODE:
                {
                    QRYPreTradeOrderREQ _QRYPreTradeOrderREQ = msg as QRYPreTradeOrderREQ;

                    if(_QRYPreTradeOrderREQ == null)
                    {
                        _QRYPreTradeOrderREQ = new QRYPreTradeOrderREQ();

                        if(_QRYPreTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPreTradeOrderREQ(_QRYPreTradeOrderREQ);
                }
                return true;

                // QRYPreTradeOrderANS.MSGCODE: reuses msg if it is a QRYPreTradeOrderANS, else
                // decodes a new one from buff at index. OnQRYPreTradeOrderANS runs only when that
                // read returns more than zero.
                case QRYPreTradeOrderANS.MSGCODE:
                {
                    QRYPreTradeOrderANS _QRYPreTradeOrderANS = msg as QRYPreTradeOrderANS;

                    if(_QRYPreTradeOrderANS == null)
                    {
                        _QRYPreTradeOrderANS = new QRYPreTradeOrderANS();

                        if(_QRYPreTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPreTradeOrderANS(_QRYPreTradeOrderANS);
                }
                return true;

                // Matches TRDTradeOrderREQ.MSGCODE and calls OnTRDTradeOrderREQ with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case TRDTradeOrderREQ.MSGCODE:
                {
                    TRDTradeOrderREQ _TRDTradeOrderREQ = msg as TRDTradeOrderREQ;

                    if(_TRDTradeOrderREQ == null)
                    {
                        _TRDTradeOrderREQ = new TRDTradeOrderREQ();

                        if(_TRDTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDTradeOrderREQ(_TRDTradeOrderREQ);
                }
                return true;

                // TRDTradeOrderANS.MSGCODE: reuses msg if it is a TRDTradeOrderANS, else decodes a
                // new one from buff at index. OnTRDTradeOrderANS runs only when that read returns
                // more than zero.
                case TRDTradeOrderANS.MSGCODE:
                {
                    TRDTradeOrderANS _TRDTradeOrderANS = msg as TRDTradeOrderANS;

                    if(_TRDTradeOrderANS == null)
                    {
                        _TRDTradeOrderANS = new TRDTradeOrderANS();

                        if(_TRDTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDTradeOrderANS(_TRDTradeOrderANS);
                }
                return true;

                // Matches TRDCancelOrderREQ.MSGCODE and calls OnTRDCancelOrderREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case TRDCancelOrderREQ.MSGCODE:
                {
                    TRDCancelOrderREQ _TRDCancelOrderREQ = msg as TRDCancelOrderREQ;

                    if(_TRDCancelOrderREQ == null)
                    {
                        _TRDCancelOrderREQ = new TRDCancelOrderREQ();

                        if(_TRDCancelOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDCancelOrderREQ(_TRDCancelOrderREQ);
                }
                return true;

                // TRDOrderConfirmANS.MSGCODE: reuses msg if it is a TRDOrderConfirmANS, else
                // decodes a new one from buff at index. OnTRDOrderConfirmANS runs only when that
                // read returns more than zero.
                case TRDOrderConfirmANS.MSGCODE:
                {
                    TRDOrderConfirmANS _TRDOrderConfirmANS = msg as TRDOrderConfirmANS;

                    if(_TRDOrderConfirmANS == null)
                    {
                        _TRDOrderConfirmANS = new TRDOrderConfirmANS();

                        if(_TRDOrderConfirmANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDOrderConfirmANS(_TRDOrderConfirmANS);
                }
                return true;

                // Matches TRDKnockExecutionANS.MSGCODE and calls OnTRDKnockExecutionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case TRDKnockExecutionANS.MSGCODE:
                {
                    TRDKnockExecutionANS _TRDKnockExecutionANS = msg as TRDKnockExecutionANS;

                    if(_TRDKnockExecutionANS == null)
                    {
                        _TRDKnockExecutionANS = new TRDKnockExecutionANS();

                        if(_TRDKnockExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDKnockExecutionANS(_TRDKnockExecutionANS);
                }
                return true;

                // RTSAccountExceptionInfoANS.MSGCODE: reuses msg if it is an
                // RTSAccountExceptionInfoANS, else decodes a new one from buff at index.
                // OnRTSAccountExceptionInfoANS runs only when that read returns more than zero.
                case RTSAccountExceptionInfoANS.MSGCODE:
                {
                    RTSAccountExceptionInfoANS _RTSAccountExceptionInfoANS = msg as RTSAccountExceptionInfoANS;

                    if(_RTSAccountExceptionInfoANS == null)
                    {
                        _RTSAccountExceptionInfoANS = new RTSAccountExceptionInfoANS();

                        if(_RTSAccountExceptionInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnRTSAccountExceptionInfoANS(_RTSAccountExceptionInfoANS);
                }
                return true;

                // Matches BasketTRDTradeOrderREQ.MSGCODE and calls OnBasketTRDTradeOrderREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case BasketTRDTradeOrderREQ.MSGCODE:
                {
                    BasketTRDTradeOrderREQ _BasketTRDTradeOrderREQ = msg as BasketTRDTradeOrderREQ;

                    if(_BasketTRDTradeOrderREQ == null)
                    {
                        _BasketTRDTradeOrderREQ = new BasketTRDTradeOrderREQ();

                        if(_BasketTRDTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnBasketTRDTradeOrderREQ(_BasketTRDTradeOrderREQ);
                }
                return true;

                // BasketTRDTradeOrderANS.MSGCODE: reuses msg if it is a BasketTRDTradeOrderANS,
                // else decodes a new one from buff at index. OnBasketTRDTradeOrderANS runs only
                // when that read returns more than zero.
                case BasketTRDTradeOrderANS.MSGCODE:
                {
                    BasketTRDTradeOrderANS _BasketTRDTradeOrderANS = msg as BasketTRDTradeOrderANS;

                    if(_BasketTRDTradeOrderANS == null)
                    {
                        _BasketTRDTradeOrderANS = new BasketTRDTradeOrderANS();

                        if(_BasketTRDTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnBasketTRDTradeOrderANS(_BasketTRDTradeOrderANS);
                }
                return true;

                // Matches GroupTRDTradeOrderREQ.MSGCODE and calls OnGroupTRDTradeOrderREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GroupTRDTradeOrderREQ.MSGCODE:
                {
                    GroupTRDTradeOrderREQ _GroupTRDTradeOrderREQ = msg as GroupTRDTradeOrderREQ;

                    if(_GroupTRDTradeOrderREQ == null)
                    {
                        _GroupTRDTradeOrderREQ = new GroupTRDTradeOrderREQ();

                        if(_GroupTRDTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGroupTRDTradeOrderREQ(_GroupTRDTradeOrderREQ);
                }
                return true;

                // GroupTRDTradeOrderANS.MSGCODE: reuses msg if it is a GroupTRDTradeOrderANS, else
                // decodes a new one from buff at index. OnGroupTRDTradeOrderANS runs only when
                // that read returns more than zero.
                case GroupTRDTradeOrderANS.MSGCODE:
                {
                    GroupTRDTradeOrderANS _GroupTRDTradeOrderANS = msg as GroupTRDTradeOrderANS;

                    if(_GroupTRDTradeOrderANS == null)
                    {
                        _GroupTRDTradeOrderANS = new GroupTRDTradeOrderANS();

                        if(_GroupTRDTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGroupTRDTradeOrderANS(_GroupTRDTradeOrderANS);
                }
                return true;

                // Matches TRDOptionArbitrageOrderREQ.MSGCODE and calls
                // OnTRDOptionArbitrageOrderREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case TRDOptionArbitrageOrderREQ.MSGCODE:
                {
                    TRDOptionArbitrageOrderREQ _TRDOptionArbitrageOrderREQ = msg as TRDOptionArbitrageOrderREQ;

                    if(_TRDOptionArbitrageOrderREQ == null)
                    {
                        _TRDOptionArbitrageOrderREQ = new TRDOptionArbitrageOrderREQ();

                        if(_TRDOptionArbitrageOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDOptionArbitrageOrderREQ(_TRDOptionArbitrageOrderREQ);
                }
                return true;

                // TRDOptionArbitrageOrderANS.MSGCODE: reuses msg if it is a
                // TRDOptionArbitrageOrderANS, else decodes a new one from buff at index.
                // OnTRDOptionArbitrageOrderANS runs only when that read returns more than zero.
                case TRDOptionArbitrageOrderANS.MSGCODE:
                {
                    TRDOptionArbitrageOrderANS _TRDOptionArbitrageOrderANS = msg as TRDOptionArbitrageOrderANS;

                    if(_TRDOptionArbitrageOrderANS == null)
                    {
                        _TRDOptionArbitrageOrderANS = new TRDOptionArbitrageOrderANS();

                        if(_TRDOptionArbitrageOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDOptionArbitrageOrderANS(_TRDOptionArbitrageOrderANS);
                }
                return true;

                // Matches PeriodTRDTradeOrderREQ.MSGCODE and calls OnPeriodTRDTradeOrderREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case PeriodTRDTradeOrderREQ.MSGCODE:
                {
                    PeriodTRDTradeOrderREQ _PeriodTRDTradeOrderREQ = msg as PeriodTRDTradeOrderREQ;

                    if(_PeriodTRDTradeOrderREQ == null)
                    {
                        _PeriodTRDTradeOrderREQ = new PeriodTRDTradeOrderREQ();

                        if(_PeriodTRDTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPeriodTRDTradeOrderREQ(_PeriodTRDTradeOrderREQ);
                }
                return true;

                // PeriodTRDTradeOrderANS.MSGCODE: reuses msg if it is a PeriodTRDTradeOrderANS,
                // else decodes a new one from buff at index. OnPeriodTRDTradeOrderANS runs only
                // when that read returns more than zero.
                case PeriodTRDTradeOrderANS.MSGCODE:
                {
                    PeriodTRDTradeOrderANS _PeriodTRDTradeOrderANS = msg as PeriodTRDTradeOrderANS;

                    if(_PeriodTRDTradeOrderANS == null)
                    {
                        _PeriodTRDTradeOrderANS = new PeriodTRDTradeOrderANS();

                        if(_PeriodTRDTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPeriodTRDTradeOrderANS(_PeriodTRDTradeOrderANS);
                }
                return true;

                // Matches ChangePeriodOrderStatusREQ.MSGCODE and calls
                // OnChangePeriodOrderStatusREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case ChangePeriodOrderStatusREQ.MSGCODE:
                {
                    ChangePeriodOrderStatusREQ _ChangePeriodOrderStatusREQ = msg as ChangePeriodOrderStatusREQ;

                    if(_ChangePeriodOrderStatusREQ == null)
                    {
                        _ChangePeriodOrderStatusREQ = new ChangePeriodOrderStatusREQ();

                        if(_ChangePeriodOrderStatusREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnChangePeriodOrderStatusREQ(_ChangePeriodOrderStatusREQ);
                }
                return true;

                // ChangePeriodOrderStatusANS.MSGCODE: reuses msg if it is a
                // ChangePeriodOrderStatusANS, else decodes a new one from buff at index.
                // OnChangePeriodOrderStatusANS runs only when that read returns more than zero.
                case ChangePeriodOrderStatusANS.MSGCODE:
                {
                    ChangePeriodOrderStatusANS _ChangePeriodOrderStatusANS = msg as ChangePeriodOrderStatusANS;

                    if(_ChangePeriodOrderStatusANS == null)
                    {
                        _ChangePeriodOrderStatusANS = new ChangePeriodOrderStatusANS();

                        if(_ChangePeriodOrderStatusANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnChangePeriodOrderStatusANS(_ChangePeriodOrderStatusANS);
                }
                return true;

                // Matches TRDTransJSCashREQ.MSGCODE and calls OnTRDTransJSCashREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case TRDTransJSCashREQ.MSGCODE:
                {
                    TRDTransJSCashREQ _TRDTransJSCashREQ = msg as TRDTransJSCashREQ;

                    if(_TRDTransJSCashREQ == null)
                    {
                        _TRDTransJSCashREQ = new TRDTransJSCashREQ();

                        if(_TRDTransJSCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDTransJSCashREQ(_TRDTransJSCashREQ);
                }
                return true;

                // TRDTransJSCashANS.MSGCODE: reuses msg if it is a TRDTransJSCashANS, else decodes
                // a new one from buff at index. OnTRDTransJSCashANS runs only when that read
                // returns more than zero.
                case TRDTransJSCashANS.MSGCODE:
                {
                    TRDTransJSCashANS _TRDTransJSCashANS = msg as TRDTransJSCashANS;

                    if(_TRDTransJSCashANS == null)
                    {
                        _TRDTransJSCashANS = new TRDTransJSCashANS();

                        if(_TRDTransJSCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDTransJSCashANS(_TRDTransJSCashANS);
                }
                return true;

                // Matches STRDManageStrategyREQ.MSGCODE and calls OnSTRDManageStrategyREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case STRDManageStrategyREQ.MSGCODE:
                {
                    STRDManageStrategyREQ _STRDManageStrategyREQ = msg as STRDManageStrategyREQ;

                    if(_STRDManageStrategyREQ == null)
                    {
                        _STRDManageStrategyREQ = new STRDManageStrategyREQ();

                        if(_STRDManageStrategyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDManageStrategyREQ(_STRDManageStrategyREQ);
                }
                return true;

                // STRDManageStrategyANS.MSGCODE: reuses msg if it is an STRDManageStrategyANS,
                // else decodes a new one from buff at index. OnSTRDManageStrategyANS runs only
                // when that read returns more than zero.
                case STRDManageStrategyANS.MSGCODE:
                {
                    STRDManageStrategyANS _STRDManageStrategyANS = msg as STRDManageStrategyANS;

                    if(_STRDManageStrategyANS == null)
                    {
                        _STRDManageStrategyANS = new STRDManageStrategyANS();

                        if(_STRDManageStrategyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDManageStrategyANS(_STRDManageStrategyANS);
                }
                return true;

                // Matches STRDQueryTradeStrategyREQ.MSGCODE and calls OnSTRDQueryTradeStrategyREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case STRDQueryTradeStrategyREQ.MSGCODE:
                {
                    STRDQueryTradeStrategyREQ _STRDQueryTradeStrategyREQ = msg as STRDQueryTradeStrategyREQ;

                    if(_STRDQueryTradeStrategyREQ == null)
                    {
                        _STRDQueryTradeStrategyREQ = new STRDQueryTradeStrategyREQ();

                        if(_STRDQueryTradeStrategyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDQueryTradeStrategyREQ(_STRDQueryTradeStrategyREQ);
                }
                return true;

                // STRDQueryTradeStrategyANS.MSGCODE: reuses msg if it is an
                // STRDQueryTradeStrategyANS, else decodes a new one from buff at index.
                // OnSTRDQueryTradeStrategyANS runs only when that read returns more than zero.
                case STRDQueryTradeStrategyANS.MSGCODE:
                {
                    STRDQueryTradeStrategyANS _STRDQueryTradeStrategyANS = msg as STRDQueryTradeStrategyANS;

                    if(_STRDQueryTradeStrategyANS == null)
                    {
                        _STRDQueryTradeStrategyANS = new STRDQueryTradeStrategyANS();

                        if(_STRDQueryTradeStrategyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDQueryTradeStrategyANS(_STRDQueryTradeStrategyANS);
                }
                return true;

                // Matches STRDQueryStrategyTradeOrdersREQ.MSGCODE and calls
                // OnSTRDQueryStrategyTradeOrdersREQ with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case STRDQueryStrategyTradeOrdersREQ.MSGCODE:
                {
                    STRDQueryStrategyTradeOrdersREQ _STRDQueryStrategyTradeOrdersREQ = msg as STRDQueryStrategyTradeOrdersREQ;

                    if(_STRDQueryStrategyTradeOrdersREQ == null)
                    {
                        _STRDQueryStrategyTradeOrdersREQ = new STRDQueryStrategyTradeOrdersREQ();

                        if(_STRDQueryStrategyTradeOrdersREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDQueryStrategyTradeOrdersREQ(_STRDQueryStrategyTradeOrdersREQ);
                }
                return true;

                // STRDQueryStrategyTradeOrdersANS.MSGCODE: reuses msg if it is an
                // STRDQueryStrategyTradeOrdersANS, else decodes a new one from buff at index.
                // OnSTRDQueryStrategyTradeOrdersANS runs only when that read returns more than
                // zero.
                case STRDQueryStrategyTradeOrdersANS.MSGCODE:
                {
                    STRDQueryStrategyTradeOrdersANS _STRDQueryStrategyTradeOrdersANS = msg as STRDQueryStrategyTradeOrdersANS;

                    if(_STRDQueryStrategyTradeOrdersANS == null)
                    {
                        _STRDQueryStrategyTradeOrdersANS = new STRDQueryStrategyTradeOrdersANS();

                        if(_STRDQueryStrategyTradeOrdersANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSTRDQueryStrategyTradeOrdersANS(_STRDQueryStrategyTradeOrdersANS);
                }
                return true;

                // Matches SQRYSelectStockREQ.MSGCODE and calls OnSQRYSelectStockREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case SQRYSelectStockREQ.MSGCODE:
                {
                    SQRYSelectStockREQ _SQRYSelectStockREQ = msg as SQRYSelectStockREQ;

                    if(_SQRYSelectStockREQ == null)
                    {
                        _SQRYSelectStockREQ = new SQRYSelectStockREQ();

                        if(_SQRYSelectStockREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSQRYSelectStockREQ(_SQRYSelectStockREQ);
                }
                return true;

                // SQRYSelectStockANS.MSGCODE: reuses msg if it is an SQRYSelectStockANS, else
                // decodes a new one from buff at index. OnSQRYSelectStockANS runs only when that
                // read returns more than zero.
                case SQRYSelectStockANS.MSGCODE:
                {
                    SQRYSelectStockANS _SQRYSelectStockANS = msg as SQRYSelectStockANS;

                    if(_SQRYSelectStockANS == null)
                    {
                        _SQRYSelectStockANS = new SQRYSelectStockANS();

                        if(_SQRYSelectStockANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSQRYSelectStockANS(_SQRYSelectStockANS);
                }
                return true;

                // Matches CreditReturnCashREQ.MSGCODE and calls OnCreditReturnCashREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case CreditReturnCashREQ.MSGCODE:
                {
                    CreditReturnCashREQ _CreditReturnCashREQ = msg as CreditReturnCashREQ;

                    if(_CreditReturnCashREQ == null)
                    {
                        _CreditReturnCashREQ = new CreditReturnCashREQ();

                        if(_CreditReturnCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCreditReturnCashREQ(_CreditReturnCashREQ);
                }
                return true;

                // CreditReturnCashANS.MSGCODE: reuses msg if it is a CreditReturnCashANS, else
                // decodes a new one from buff at index. OnCreditReturnCashANS runs only when that
                // read returns more than zero.
                case CreditReturnCashANS.MSGCODE:
                {
                    CreditReturnCashANS _CreditReturnCashANS = msg as CreditReturnCashANS;

                    if(_CreditReturnCashANS == null)
                    {
                        _CreditReturnCashANS = new CreditReturnCashANS();

                        if(_CreditReturnCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnCreditReturnCashANS(_CreditReturnCashANS);
                }
                return true;

                // Matches GWTRDTransJSCashREQ.MSGCODE and calls OnGWTRDTransJSCashREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index. Its
                // code must differ from TRDTransJSCashREQ's for both cases to compile.
                case GWTRDTransJSCashREQ.MSGCODE:
                {
                    GWTRDTransJSCashREQ _GWTRDTransJSCashREQ = msg as GWTRDTransJSCashREQ;

                    if(_GWTRDTransJSCashREQ == null)
                    {
                        _GWTRDTransJSCashREQ = new GWTRDTransJSCashREQ();

                        if(_GWTRDTransJSCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWTRDTransJSCashREQ(_GWTRDTransJSCashREQ);
                }
                return true;

                // GWTRDTransJSCashANS.MSGCODE: reuses msg if it is a GWTRDTransJSCashANS, else
                // decodes a new one from buff at index. OnGWTRDTransJSCashANS runs only when that
                // read returns more than zero.
                case GWTRDTransJSCashANS.MSGCODE:
                {
                    GWTRDTransJSCashANS _GWTRDTransJSCashANS = msg as GWTRDTransJSCashANS;

                    if(_GWTRDTransJSCashANS == null)
                    {
                        _GWTRDTransJSCashANS = new GWTRDTransJSCashANS();

                        if(_GWTRDTransJSCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWTRDTransJSCashANS(_GWTRDTransJSCashANS);
                }
                return true;

                // Matches GWSetOptionExeAgreementREQ.MSGCODE and calls
                // OnGWSetOptionExeAgreementREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWSetOptionExeAgreementREQ.MSGCODE:
                {
                    GWSetOptionExeAgreementREQ _GWSetOptionExeAgreementREQ = msg as GWSetOptionExeAgreementREQ;

                    if(_GWSetOptionExeAgreementREQ == null)
                    {
                        _GWSetOptionExeAgreementREQ = new GWSetOptionExeAgreementREQ();

                        if(_GWSetOptionExeAgreementREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWSetOptionExeAgreementREQ(_GWSetOptionExeAgreementREQ);
                }
                return true;

                // GWSetOptionExeAgreementANS.MSGCODE: reuses msg if it is a
                // GWSetOptionExeAgreementANS, else decodes a new one from buff at index.
                // OnGWSetOptionExeAgreementANS runs only when that read returns more than zero.
                case GWSetOptionExeAgreementANS.MSGCODE:
                {
                    GWSetOptionExeAgreementANS _GWSetOptionExeAgreementANS = msg as GWSetOptionExeAgreementANS;

                    if(_GWSetOptionExeAgreementANS == null)
                    {
                        _GWSetOptionExeAgreementANS = new GWSetOptionExeAgreementANS();

                        if(_GWSetOptionExeAgreementANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWSetOptionExeAgreementANS(_GWSetOptionExeAgreementANS);
                }
                return true;

                // Matches TRDPreTradeOrderREQ.MSGCODE and calls OnTRDPreTradeOrderREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case TRDPreTradeOrderREQ.MSGCODE:
                {
                    TRDPreTradeOrderREQ _TRDPreTradeOrderREQ = msg as TRDPreTradeOrderREQ;

                    if(_TRDPreTradeOrderREQ == null)
                    {
                        _TRDPreTradeOrderREQ = new TRDPreTradeOrderREQ();

                        if(_TRDPreTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDPreTradeOrderREQ(_TRDPreTradeOrderREQ);
                }
                return true;

                // TRDPreTradeOrderANS.MSGCODE: reuses msg if it is a TRDPreTradeOrderANS, else
                // decodes a new one from buff at index. OnTRDPreTradeOrderANS runs only when that
                // read returns more than zero.
                case TRDPreTradeOrderANS.MSGCODE:
                {
                    TRDPreTradeOrderANS _TRDPreTradeOrderANS = msg as TRDPreTradeOrderANS;

                    if(_TRDPreTradeOrderANS == null)
                    {
                        _TRDPreTradeOrderANS = new TRDPreTradeOrderANS();

                        if(_TRDPreTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDPreTradeOrderANS(_TRDPreTradeOrderANS);
                }
                return true;

                // Matches TRDCancelPreTradeOrderREQ.MSGCODE and calls OnTRDCancelPreTradeOrderREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case TRDCancelPreTradeOrderREQ.MSGCODE:
                {
                    TRDCancelPreTradeOrderREQ _TRDCancelPreTradeOrderREQ = msg as TRDCancelPreTradeOrderREQ;

                    if(_TRDCancelPreTradeOrderREQ == null)
                    {
                        _TRDCancelPreTradeOrderREQ = new TRDCancelPreTradeOrderREQ();

                        if(_TRDCancelPreTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDCancelPreTradeOrderREQ(_TRDCancelPreTradeOrderREQ);
                }
                return true;

                // TRDCancelPreTradeOrderANS.MSGCODE: reuses msg if it is a
                // TRDCancelPreTradeOrderANS, else decodes a new one from buff at index.
                // OnTRDCancelPreTradeOrderANS runs only when that read returns more than zero.
                case TRDCancelPreTradeOrderANS.MSGCODE:
                {
                    TRDCancelPreTradeOrderANS _TRDCancelPreTradeOrderANS = msg as TRDCancelPreTradeOrderANS;

                    if(_TRDCancelPreTradeOrderANS == null)
                    {
                        _TRDCancelPreTradeOrderANS = new TRDCancelPreTradeOrderANS();

                        if(_TRDCancelPreTradeOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDCancelPreTradeOrderANS(_TRDCancelPreTradeOrderANS);
                }
                return true;

                // Matches TRDBankTransOrderREQ.MSGCODE and calls OnTRDBankTransOrderREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case TRDBankTransOrderREQ.MSGCODE:
                {
                    TRDBankTransOrderREQ _TRDBankTransOrderREQ = msg as TRDBankTransOrderREQ;

                    if(_TRDBankTransOrderREQ == null)
                    {
                        _TRDBankTransOrderREQ = new TRDBankTransOrderREQ();

                        if(_TRDBankTransOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDBankTransOrderREQ(_TRDBankTransOrderREQ);
                }
                return true;

                // TRDBankTransOrderANS.MSGCODE: reuses msg if it is a TRDBankTransOrderANS, else
                // decodes a new one from buff at index. OnTRDBankTransOrderANS runs only when that
                // read returns more than zero.
                case TRDBankTransOrderANS.MSGCODE:
                {
                    TRDBankTransOrderANS _TRDBankTransOrderANS = msg as TRDBankTransOrderANS;

                    if(_TRDBankTransOrderANS == null)
                    {
                        _TRDBankTransOrderANS = new TRDBankTransOrderANS();

                        if(_TRDBankTransOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDBankTransOrderANS(_TRDBankTransOrderANS);
                }
                return true;

                // Matches TRDBankTransExecutionANS.MSGCODE and calls OnTRDBankTransExecutionANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case TRDBankTransExecutionANS.MSGCODE:
                {
                    TRDBankTransExecutionANS _TRDBankTransExecutionANS = msg as TRDBankTransExecutionANS;

                    if(_TRDBankTransExecutionANS == null)
                    {
                        _TRDBankTransExecutionANS = new TRDBankTransExecutionANS();

                        if(_TRDBankTransExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnTRDBankTransExecutionANS(_TRDBankTransExecutionANS);
                }
                return true;

                // QRYStockPositionREQ.MSGCODE: reuses msg if it is a QRYStockPositionREQ, else
                // decodes a new one from buff at index. OnQRYStockPositionREQ runs only when that
                // read returns more than zero.
                case QRYStockPositionREQ.MSGCODE:
                {
                    QRYStockPositionREQ _QRYStockPositionREQ = msg as QRYStockPositionREQ;

                    if(_QRYStockPositionREQ == null)
                    {
                        _QRYStockPositionREQ = new QRYStockPositionREQ();

                        if(_QRYStockPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockPositionREQ(_QRYStockPositionREQ);
                }
                return true;

                // Matches QRYStockPositionANS.MSGCODE and calls OnQRYStockPositionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYStockPositionANS.MSGCODE:
                {
                    QRYStockPositionANS _QRYStockPositionANS = msg as QRYStockPositionANS;

                    if(_QRYStockPositionANS == null)
                    {
                        _QRYStockPositionANS = new QRYStockPositionANS();

                        if(_QRYStockPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStockPositionANS(_QRYStockPositionANS);
                }
                return true;

                // QRYCreditPositionREQ.MSGCODE: reuses msg if it is a QRYCreditPositionREQ, else
                // decodes a new one from buff at index. OnQRYCreditPositionREQ runs only when that
                // read returns more than zero.
                case QRYCreditPositionREQ.MSGCODE:
                {
                    QRYCreditPositionREQ _QRYCreditPositionREQ = msg as QRYCreditPositionREQ;

                    if(_QRYCreditPositionREQ == null)
                    {
                        _QRYCreditPositionREQ = new QRYCreditPositionREQ();

                        if(_QRYCreditPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditPositionREQ(_QRYCreditPositionREQ);
                }
                return true;

                // Matches QRYCreditPositionANS.MSGCODE and calls OnQRYCreditPositionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYCreditPositionANS.MSGCODE:
                {
                    QRYCreditPositionANS _QRYCreditPositionANS = msg as QRYCreditPositionANS;

                    if(_QRYCreditPositionANS == null)
                    {
                        _QRYCreditPositionANS = new QRYCreditPositionANS();

                        if(_QRYCreditPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditPositionANS(_QRYCreditPositionANS);
                }
                return true;

                // QRYFuturePositionREQ.MSGCODE: reuses msg if it is a QRYFuturePositionREQ, else
                // decodes a new one from buff at index. OnQRYFuturePositionREQ runs only when that
                // read returns more than zero.
                case QRYFuturePositionREQ.MSGCODE:
                {
                    QRYFuturePositionREQ _QRYFuturePositionREQ = msg as QRYFuturePositionREQ;

                    if(_QRYFuturePositionREQ == null)
                    {
                        _QRYFuturePositionREQ = new QRYFuturePositionREQ();

                        if(_QRYFuturePositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFuturePositionREQ(_QRYFuturePositionREQ);
                }
                return true;

                // Matches QRYFuturePositionANS.MSGCODE and calls OnQRYFuturePositionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYFuturePositionANS.MSGCODE:
                {
                    QRYFuturePositionANS _QRYFuturePositionANS = msg as QRYFuturePositionANS;

                    if(_QRYFuturePositionANS == null)
                    {
                        _QRYFuturePositionANS = new QRYFuturePositionANS();

                        if(_QRYFuturePositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYFuturePositionANS(_QRYFuturePositionANS);
                }
                return true;

                // QRYOptionStockPositionREQ.MSGCODE: reuses msg if it is a
                // QRYOptionStockPositionREQ, else decodes a new one from buff at index.
                // OnQRYOptionStockPositionREQ runs only when that read returns more than zero.
                case QRYOptionStockPositionREQ.MSGCODE:
                {
                    QRYOptionStockPositionREQ _QRYOptionStockPositionREQ = msg as QRYOptionStockPositionREQ;

                    if(_QRYOptionStockPositionREQ == null)
                    {
                        _QRYOptionStockPositionREQ = new QRYOptionStockPositionREQ();

                        if(_QRYOptionStockPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockPositionREQ(_QRYOptionStockPositionREQ);
                }
                return true;

                // Matches QRYOptionStockPositionANS.MSGCODE and calls OnQRYOptionStockPositionANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYOptionStockPositionANS.MSGCODE:
                {
                    QRYOptionStockPositionANS _QRYOptionStockPositionANS = msg as QRYOptionStockPositionANS;

                    if(_QRYOptionStockPositionANS == null)
                    {
                        _QRYOptionStockPositionANS = new QRYOptionStockPositionANS();

                        if(_QRYOptionStockPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYOptionStockPositionANS(_QRYOptionStockPositionANS);
                }
                return true;

                // QRYAcctOrderREQ.MSGCODE: reuses msg if it is a QRYAcctOrderREQ, else decodes a
                // new one from buff at index. OnQRYAcctOrderREQ runs only when that read returns
                // more than zero.
                case QRYAcctOrderREQ.MSGCODE:
                {
                    QRYAcctOrderREQ _QRYAcctOrderREQ = msg as QRYAcctOrderREQ;

                    if(_QRYAcctOrderREQ == null)
                    {
                        _QRYAcctOrderREQ = new QRYAcctOrderREQ();

                        if(_QRYAcctOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAcctOrderREQ(_QRYAcctOrderREQ);
                }
                return true;

                // Matches QRYAcctOrderANS.MSGCODE and calls OnQRYAcctOrderANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYAcctOrderANS.MSGCODE:
                {
                    QRYAcctOrderANS _QRYAcctOrderANS = msg as QRYAcctOrderANS;

                    if(_QRYAcctOrderANS == null)
                    {
                        _QRYAcctOrderANS = new QRYAcctOrderANS();

                        if(_QRYAcctOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAcctOrderANS(_QRYAcctOrderANS);
                }
                return true;

                // QRYNoOrderKnockExecutionREQ.MSGCODE: reuses msg if it is a
                // QRYNoOrderKnockExecutionREQ, else decodes a new one from buff at index.
                // OnQRYNoOrderKnockExecutionREQ runs only when that read returns more than zero.
                case QRYNoOrderKnockExecutionREQ.MSGCODE:
                {
                    QRYNoOrderKnockExecutionREQ _QRYNoOrderKnockExecutionREQ = msg as QRYNoOrderKnockExecutionREQ;

                    if(_QRYNoOrderKnockExecutionREQ == null)
                    {
                        _QRYNoOrderKnockExecutionREQ = new QRYNoOrderKnockExecutionREQ();

                        if(_QRYNoOrderKnockExecutionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYNoOrderKnockExecutionREQ(_QRYNoOrderKnockExecutionREQ);
                }
                return true;

                // Matches QRYNoOrderKnockExecutionANS.MSGCODE and calls
                // OnQRYNoOrderKnockExecutionANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYNoOrderKnockExecutionANS.MSGCODE:
                {
                    QRYNoOrderKnockExecutionANS _QRYNoOrderKnockExecutionANS = msg as QRYNoOrderKnockExecutionANS;

                    if(_QRYNoOrderKnockExecutionANS == null)
                    {
                        _QRYNoOrderKnockExecutionANS = new QRYNoOrderKnockExecutionANS();

                        if(_QRYNoOrderKnockExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYNoOrderKnockExecutionANS(_QRYNoOrderKnockExecutionANS);
                }
                return true;

                // QRYBatchOrderREQ.MSGCODE: reuses msg if it is a QRYBatchOrderREQ, else decodes a
                // new one from buff at index. OnQRYBatchOrderREQ runs only when that read returns
                // more than zero.
                case QRYBatchOrderREQ.MSGCODE:
                {
                    QRYBatchOrderREQ _QRYBatchOrderREQ = msg as QRYBatchOrderREQ;

                    if(_QRYBatchOrderREQ == null)
                    {
                        _QRYBatchOrderREQ = new QRYBatchOrderREQ();

                        if(_QRYBatchOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBatchOrderREQ(_QRYBatchOrderREQ);
                }
                return true;

                // Matches QRYBatchOrderANS.MSGCODE and calls OnQRYBatchOrderANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYBatchOrderANS.MSGCODE:
                {
                    QRYBatchOrderANS _QRYBatchOrderANS = msg as QRYBatchOrderANS;

                    if(_QRYBatchOrderANS == null)
                    {
                        _QRYBatchOrderANS = new QRYBatchOrderANS();

                        if(_QRYBatchOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBatchOrderANS(_QRYBatchOrderANS);
                }
                return true;

                // QRYGroupOrderREQ.MSGCODE: reuses msg if it is a QRYGroupOrderREQ, else decodes a
                // new one from buff at index. OnQRYGroupOrderREQ runs only when that read returns
                // more than zero.
                case QRYGroupOrderREQ.MSGCODE:
                {
                    QRYGroupOrderREQ _QRYGroupOrderREQ = msg as QRYGroupOrderREQ;

                    if(_QRYGroupOrderREQ == null)
                    {
                        _QRYGroupOrderREQ = new QRYGroupOrderREQ();

                        if(_QRYGroupOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGroupOrderREQ(_QRYGroupOrderREQ);
                }
                return true;

                // Matches QRYGroupOrderANS.MSGCODE and calls OnQRYGroupOrderANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYGroupOrderANS.MSGCODE:
                {
                    QRYGroupOrderANS _QRYGroupOrderANS = msg as QRYGroupOrderANS;

                    if(_QRYGroupOrderANS == null)
                    {
                        _QRYGroupOrderANS = new QRYGroupOrderANS();

                        if(_QRYGroupOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYGroupOrderANS(_QRYGroupOrderANS);
                }
                return true;

                // QryOptionArbitrageInfoREQ.MSGCODE: reuses msg if it is a
                // QryOptionArbitrageInfoREQ, else decodes a new one from buff at index.
                // OnQryOptionArbitrageInfoREQ runs only when that read returns more than zero.
                case QryOptionArbitrageInfoREQ.MSGCODE:
                {
                    QryOptionArbitrageInfoREQ _QryOptionArbitrageInfoREQ = msg as QryOptionArbitrageInfoREQ;

                    if(_QryOptionArbitrageInfoREQ == null)
                    {
                        _QryOptionArbitrageInfoREQ = new QryOptionArbitrageInfoREQ();

                        if(_QryOptionArbitrageInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryOptionArbitrageInfoREQ(_QryOptionArbitrageInfoREQ);
                }
                return true;

                // Matches QryOptionArbitrageInfoANS.MSGCODE and calls OnQryOptionArbitrageInfoANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QryOptionArbitrageInfoANS.MSGCODE:
                {
                    QryOptionArbitrageInfoANS _QryOptionArbitrageInfoANS = msg as QryOptionArbitrageInfoANS;

                    if(_QryOptionArbitrageInfoANS == null)
                    {
                        _QryOptionArbitrageInfoANS = new QryOptionArbitrageInfoANS();

                        if(_QryOptionArbitrageInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryOptionArbitrageInfoANS(_QryOptionArbitrageInfoANS);
                }
                return true;

                // QRYCreditReturnCashREQ.MSGCODE: reuses msg if it is a QRYCreditReturnCashREQ,
                // else decodes a new one from buff at index. OnQRYCreditReturnCashREQ runs only
                // when that read returns more than zero.
                case QRYCreditReturnCashREQ.MSGCODE:
                {
                    QRYCreditReturnCashREQ _QRYCreditReturnCashREQ = msg as QRYCreditReturnCashREQ;

                    if(_QRYCreditReturnCashREQ == null)
                    {
                        _QRYCreditReturnCashREQ = new QRYCreditReturnCashREQ();

                        if(_QRYCreditReturnCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditReturnCashREQ(_QRYCreditReturnCashREQ);
                }
                return true;

                // Matches QRYCreditReturnCashANS.MSGCODE and calls OnQRYCreditReturnCashANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYCreditReturnCashANS.MSGCODE:
                {
                    QRYCreditReturnCashANS _QRYCreditReturnCashANS = msg as QRYCreditReturnCashANS;

                    if(_QRYCreditReturnCashANS == null)
                    {
                        _QRYCreditReturnCashANS = new QRYCreditReturnCashANS();

                        if(_QRYCreditReturnCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditReturnCashANS(_QRYCreditReturnCashANS);
                }
                return true;

                // QrySyncAccountAssetREQ.MSGCODE: reuses msg if it is a QrySyncAccountAssetREQ,
                // else decodes a new one from buff at index. OnQrySyncAccountAssetREQ runs only
                // when that read returns more than zero.
                case QrySyncAccountAssetREQ.MSGCODE:
                {
                    QrySyncAccountAssetREQ _QrySyncAccountAssetREQ = msg as QrySyncAccountAssetREQ;

                    if(_QrySyncAccountAssetREQ == null)
                    {
                        _QrySyncAccountAssetREQ = new QrySyncAccountAssetREQ();

                        if(_QrySyncAccountAssetREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQrySyncAccountAssetREQ(_QrySyncAccountAssetREQ);
                }
                return true;

                // Matches QrySyncAccountAssetANS.MSGCODE and calls OnQrySyncAccountAssetANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QrySyncAccountAssetANS.MSGCODE:
                {
                    QrySyncAccountAssetANS _QrySyncAccountAssetANS = msg as QrySyncAccountAssetANS;

                    if(_QrySyncAccountAssetANS == null)
                    {
                        _QrySyncAccountAssetANS = new QrySyncAccountAssetANS();

                        if(_QrySyncAccountAssetANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQrySyncAccountAssetANS(_QrySyncAccountAssetANS);
                }
                return true;

                // QRYBankTransOrderREQ.MSGCODE: reuses msg if it is a QRYBankTransOrderREQ, else
                // decodes a new one from buff at index. OnQRYBankTransOrderREQ runs only when that
                // read returns more than zero.
                case QRYBankTransOrderREQ.MSGCODE:
                {
                    QRYBankTransOrderREQ _QRYBankTransOrderREQ = msg as QRYBankTransOrderREQ;

                    if(_QRYBankTransOrderREQ == null)
                    {
                        _QRYBankTransOrderREQ = new QRYBankTransOrderREQ();

                        if(_QRYBankTransOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankTransOrderREQ(_QRYBankTransOrderREQ);
                }
                return true;

                // Matches QRYBankTransOrderANS.MSGCODE and calls OnQRYBankTransOrderANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYBankTransOrderANS.MSGCODE:
                {
                    QRYBankTransOrderANS _QRYBankTransOrderANS = msg as QRYBankTransOrderANS;

                    if(_QRYBankTransOrderANS == null)
                    {
                        _QRYBankTransOrderANS = new QRYBankTransOrderANS();

                        if(_QRYBankTransOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBankTransOrderANS(_QRYBankTransOrderANS);
                }
                return true;

                // QRYSplitLOFPositionREQ.MSGCODE: reuses msg if it is a QRYSplitLOFPositionREQ,
                // else decodes a new one from buff at index. OnQRYSplitLOFPositionREQ runs only
                // when that read returns more than zero.
                case QRYSplitLOFPositionREQ.MSGCODE:
                {
                    QRYSplitLOFPositionREQ _QRYSplitLOFPositionREQ = msg as QRYSplitLOFPositionREQ;

                    if(_QRYSplitLOFPositionREQ == null)
                    {
                        _QRYSplitLOFPositionREQ = new QRYSplitLOFPositionREQ();

                        if(_QRYSplitLOFPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSplitLOFPositionREQ(_QRYSplitLOFPositionREQ);
                }
                return true;

                // Matches QRYSplitLOFPositionANS.MSGCODE and calls OnQRYSplitLOFPositionANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYSplitLOFPositionANS.MSGCODE:
                {
                    QRYSplitLOFPositionANS _QRYSplitLOFPositionANS = msg as QRYSplitLOFPositionANS;

                    if(_QRYSplitLOFPositionANS == null)
                    {
                        _QRYSplitLOFPositionANS = new QRYSplitLOFPositionANS();

                        if(_QRYSplitLOFPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSplitLOFPositionANS(_QRYSplitLOFPositionANS);
                }
                return true;

                // QRYSplitMainFundREQ.MSGCODE: reuses msg if it is a QRYSplitMainFundREQ, else
                // decodes a new one from buff at index. OnQRYSplitMainFundREQ runs only when that
                // read returns more than zero.
                case QRYSplitMainFundREQ.MSGCODE:
                {
                    QRYSplitMainFundREQ _QRYSplitMainFundREQ = msg as QRYSplitMainFundREQ;

                    if(_QRYSplitMainFundREQ == null)
                    {
                        _QRYSplitMainFundREQ = new QRYSplitMainFundREQ();

                        if(_QRYSplitMainFundREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSplitMainFundREQ(_QRYSplitMainFundREQ);
                }
                return true;

                // Matches QRYSplitMainFundANS.MSGCODE and calls OnQRYSplitMainFundANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYSplitMainFundANS.MSGCODE:
                {
                    QRYSplitMainFundANS _QRYSplitMainFundANS = msg as QRYSplitMainFundANS;

                    if(_QRYSplitMainFundANS == null)
                    {
                        _QRYSplitMainFundANS = new QRYSplitMainFundANS();

                        if(_QRYSplitMainFundANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSplitMainFundANS(_QRYSplitMainFundANS);
                }
                return true;

                // QRYLOFSplitMergeParamsInfoREQ.MSGCODE: reuses msg if it is a
                // QRYLOFSplitMergeParamsInfoREQ, else decodes a new one from buff at index.
                // OnQRYLOFSplitMergeParamsInfoREQ runs only when that read returns more than zero.
                case QRYLOFSplitMergeParamsInfoREQ.MSGCODE:
                {
                    QRYLOFSplitMergeParamsInfoREQ _QRYLOFSplitMergeParamsInfoREQ = msg as QRYLOFSplitMergeParamsInfoREQ;

                    if(_QRYLOFSplitMergeParamsInfoREQ == null)
                    {
                        _QRYLOFSplitMergeParamsInfoREQ = new QRYLOFSplitMergeParamsInfoREQ();

                        if(_QRYLOFSplitMergeParamsInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLOFSplitMergeParamsInfoREQ(_QRYLOFSplitMergeParamsInfoREQ);
                }
                return true;

                // Matches QRYLOFSplitMergeParamsInfoANS.MSGCODE and calls
                // OnQRYLOFSplitMergeParamsInfoANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYLOFSplitMergeParamsInfoANS.MSGCODE:
                {
                    QRYLOFSplitMergeParamsInfoANS _QRYLOFSplitMergeParamsInfoANS = msg as QRYLOFSplitMergeParamsInfoANS;

                    if(_QRYLOFSplitMergeParamsInfoANS == null)
                    {
                        _QRYLOFSplitMergeParamsInfoANS = new QRYLOFSplitMergeParamsInfoANS();

                        if(_QRYLOFSplitMergeParamsInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLOFSplitMergeParamsInfoANS(_QRYLOFSplitMergeParamsInfoANS);
                }
                return true;

                // QRYLOFSplitQtyREQ.MSGCODE: reuses msg if it is a QRYLOFSplitQtyREQ, else decodes
                // a new one from buff at index. OnQRYLOFSplitQtyREQ runs only when that read
                // returns more than zero.
                case QRYLOFSplitQtyREQ.MSGCODE:
                {
                    QRYLOFSplitQtyREQ _QRYLOFSplitQtyREQ = msg as QRYLOFSplitQtyREQ;

                    if(_QRYLOFSplitQtyREQ == null)
                    {
                        _QRYLOFSplitQtyREQ = new QRYLOFSplitQtyREQ();

                        if(_QRYLOFSplitQtyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLOFSplitQtyREQ(_QRYLOFSplitQtyREQ);
                }
                return true;

                // Matches QRYLOFSplitQtyANS.MSGCODE and calls OnQRYLOFSplitQtyANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYLOFSplitQtyANS.MSGCODE:
                {
                    QRYLOFSplitQtyANS _QRYLOFSplitQtyANS = msg as QRYLOFSplitQtyANS;

                    if(_QRYLOFSplitQtyANS == null)
                    {
                        _QRYLOFSplitQtyANS = new QRYLOFSplitQtyANS();

                        if(_QRYLOFSplitQtyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYLOFSplitQtyANS(_QRYLOFSplitQtyANS);
                }
                return true;

                // QRYTransJSCashREQ.MSGCODE: reuses msg if it is a QRYTransJSCashREQ, else decodes
                // a new one from buff at index. OnQRYTransJSCashREQ runs only when that read
                // returns more than zero.
                case QRYTransJSCashREQ.MSGCODE:
                {
                    QRYTransJSCashREQ _QRYTransJSCashREQ = msg as QRYTransJSCashREQ;

                    if(_QRYTransJSCashREQ == null)
                    {
                        _QRYTransJSCashREQ = new QRYTransJSCashREQ();

                        if(_QRYTransJSCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTransJSCashREQ(_QRYTransJSCashREQ);
                }
                return true;

                // Matches QRYTransJSCashANS.MSGCODE and calls OnQRYTransJSCashANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYTransJSCashANS.MSGCODE:
                {
                    QRYTransJSCashANS _QRYTransJSCashANS = msg as QRYTransJSCashANS;

                    if(_QRYTransJSCashANS == null)
                    {
                        _QRYTransJSCashANS = new QRYTransJSCashANS();

                        if(_QRYTransJSCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTransJSCashANS(_QRYTransJSCashANS);
                }
                return true;

                // QRYHisAssetInfoREQ.MSGCODE: reuses msg if it is a QRYHisAssetInfoREQ, else
                // decodes a new one from buff at index. OnQRYHisAssetInfoREQ runs only when that
                // read returns more than zero.
                case QRYHisAssetInfoREQ.MSGCODE:
                {
                    QRYHisAssetInfoREQ _QRYHisAssetInfoREQ = msg as QRYHisAssetInfoREQ;

                    if(_QRYHisAssetInfoREQ == null)
                    {
                        _QRYHisAssetInfoREQ = new QRYHisAssetInfoREQ();

                        if(_QRYHisAssetInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYHisAssetInfoREQ(_QRYHisAssetInfoREQ);
                }
                return true;

                // Matches QRYHisAssetInfoANS.MSGCODE and calls OnQRYHisAssetInfoANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYHisAssetInfoANS.MSGCODE:
                {
                    QRYHisAssetInfoANS _QRYHisAssetInfoANS = msg as QRYHisAssetInfoANS;

                    if(_QRYHisAssetInfoANS == null)
                    {
                        _QRYHisAssetInfoANS = new QRYHisAssetInfoANS();

                        if(_QRYHisAssetInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYHisAssetInfoANS(_QRYHisAssetInfoANS);
                }
                return true;

                // QRYCommonQueryREQ.MSGCODE: reuses msg if it is a QRYCommonQueryREQ, else decodes
                // a new one from buff at index. OnQRYCommonQueryREQ runs only when that read
                // returns more than zero.
                case QRYCommonQueryREQ.MSGCODE:
                {
                    QRYCommonQueryREQ _QRYCommonQueryREQ = msg as QRYCommonQueryREQ;

                    if(_QRYCommonQueryREQ == null)
                    {
                        _QRYCommonQueryREQ = new QRYCommonQueryREQ();

                        if(_QRYCommonQueryREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCommonQueryREQ(_QRYCommonQueryREQ);
                }
                return true;

                // Matches QRYCommonQueryANS.MSGCODE and calls OnQRYCommonQueryANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYCommonQueryANS.MSGCODE:
                {
                    QRYCommonQueryANS _QRYCommonQueryANS = msg as QRYCommonQueryANS;

                    if(_QRYCommonQueryANS == null)
                    {
                        _QRYCommonQueryANS = new QRYCommonQueryANS();

                        if(_QRYCommonQueryANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCommonQueryANS(_QRYCommonQueryANS);
                }
                return true;

                // QRYCreditOrderDetailREQ.MSGCODE: reuses msg if it is a QRYCreditOrderDetailREQ,
                // else decodes a new one from buff at index. OnQRYCreditOrderDetailREQ runs only
                // when that read returns more than zero.
                case QRYCreditOrderDetailREQ.MSGCODE:
                {
                    QRYCreditOrderDetailREQ _QRYCreditOrderDetailREQ = msg as QRYCreditOrderDetailREQ;

                    if(_QRYCreditOrderDetailREQ == null)
                    {
                        _QRYCreditOrderDetailREQ = new QRYCreditOrderDetailREQ();

                        if(_QRYCreditOrderDetailREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditOrderDetailREQ(_QRYCreditOrderDetailREQ);
                }
                return true;

                // Matches QRYCreditOrderDetailANS.MSGCODE and calls OnQRYCreditOrderDetailANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYCreditOrderDetailANS.MSGCODE:
                {
                    QRYCreditOrderDetailANS _QRYCreditOrderDetailANS = msg as QRYCreditOrderDetailANS;

                    if(_QRYCreditOrderDetailANS == null)
                    {
                        _QRYCreditOrderDetailANS = new QRYCreditOrderDetailANS();

                        if(_QRYCreditOrderDetailANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditOrderDetailANS(_QRYCreditOrderDetailANS);
                }
                return true;

                // QRYCreditAssetUpdateREQ.MSGCODE: reuses msg if it is a QRYCreditAssetUpdateREQ,
                // else decodes a new one from buff at index. OnQRYCreditAssetUpdateREQ runs only
                // when that read returns more than zero.
                case QRYCreditAssetUpdateREQ.MSGCODE:
                {
                    QRYCreditAssetUpdateREQ _QRYCreditAssetUpdateREQ = msg as QRYCreditAssetUpdateREQ;

                    if(_QRYCreditAssetUpdateREQ == null)
                    {
                        _QRYCreditAssetUpdateREQ = new QRYCreditAssetUpdateREQ();

                        if(_QRYCreditAssetUpdateREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditAssetUpdateREQ(_QRYCreditAssetUpdateREQ);
                }
                return true;

                // Matches QRYCreditAssetUpdateANS.MSGCODE and calls OnQRYCreditAssetUpdateANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYCreditAssetUpdateANS.MSGCODE:
                {
                    QRYCreditAssetUpdateANS _QRYCreditAssetUpdateANS = msg as QRYCreditAssetUpdateANS;

                    if(_QRYCreditAssetUpdateANS == null)
                    {
                        _QRYCreditAssetUpdateANS = new QRYCreditAssetUpdateANS();

                        if(_QRYCreditAssetUpdateANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYCreditAssetUpdateANS(_QRYCreditAssetUpdateANS);
                }
                return true;

                // QRYAccountFetchUsableAmtREQ.MSGCODE: reuses msg if it is a
                // QRYAccountFetchUsableAmtREQ, else decodes a new one from buff at index.
                // OnQRYAccountFetchUsableAmtREQ runs only when that read returns more than zero.
                case QRYAccountFetchUsableAmtREQ.MSGCODE:
                {
                    QRYAccountFetchUsableAmtREQ _QRYAccountFetchUsableAmtREQ = msg as QRYAccountFetchUsableAmtREQ;

                    if(_QRYAccountFetchUsableAmtREQ == null)
                    {
                        _QRYAccountFetchUsableAmtREQ = new QRYAccountFetchUsableAmtREQ();

                        if(_QRYAccountFetchUsableAmtREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountFetchUsableAmtREQ(_QRYAccountFetchUsableAmtREQ);
                }
                return true;

                // Matches QRYAccountFetchUsableAmtANS.MSGCODE and calls
                // OnQRYAccountFetchUsableAmtANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYAccountFetchUsableAmtANS.MSGCODE:
                {
                    QRYAccountFetchUsableAmtANS _QRYAccountFetchUsableAmtANS = msg as QRYAccountFetchUsableAmtANS;

                    if(_QRYAccountFetchUsableAmtANS == null)
                    {
                        _QRYAccountFetchUsableAmtANS = new QRYAccountFetchUsableAmtANS();

                        if(_QRYAccountFetchUsableAmtANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYAccountFetchUsableAmtANS(_QRYAccountFetchUsableAmtANS);
                }
                return true;

                // QryTodayStockExecutionREQ.MSGCODE: reuses msg if it is a
                // QryTodayStockExecutionREQ, else decodes a new one from buff at index.
                // OnQryTodayStockExecutionREQ runs only when that read returns more than zero.
                case QryTodayStockExecutionREQ.MSGCODE:
                {
                    QryTodayStockExecutionREQ _QryTodayStockExecutionREQ = msg as QryTodayStockExecutionREQ;

                    if(_QryTodayStockExecutionREQ == null)
                    {
                        _QryTodayStockExecutionREQ = new QryTodayStockExecutionREQ();

                        if(_QryTodayStockExecutionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryTodayStockExecutionREQ(_QryTodayStockExecutionREQ);
                }
                return true;

                // Matches QryTodayStockExecutionANS.MSGCODE and calls OnQryTodayStockExecutionANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QryTodayStockExecutionANS.MSGCODE:
                {
                    QryTodayStockExecutionANS _QryTodayStockExecutionANS = msg as QryTodayStockExecutionANS;

                    if(_QryTodayStockExecutionANS == null)
                    {
                        _QryTodayStockExecutionANS = new QryTodayStockExecutionANS();

                        if(_QryTodayStockExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryTodayStockExecutionANS(_QryTodayStockExecutionANS);
                }
                return true;

                // QryHistoryStockExecutionREQ.MSGCODE: reuses msg if it is a
                // QryHistoryStockExecutionREQ, else decodes a new one from buff at index.
                // OnQryHistoryStockExecutionREQ runs only when that read returns more than zero.
                case QryHistoryStockExecutionREQ.MSGCODE:
                {
                    QryHistoryStockExecutionREQ _QryHistoryStockExecutionREQ = msg as QryHistoryStockExecutionREQ;

                    if(_QryHistoryStockExecutionREQ == null)
                    {
                        _QryHistoryStockExecutionREQ = new QryHistoryStockExecutionREQ();

                        if(_QryHistoryStockExecutionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryHistoryStockExecutionREQ(_QryHistoryStockExecutionREQ);
                }
                return true;

                // Matches QryHistoryStockExecutionANS.MSGCODE and calls
                // OnQryHistoryStockExecutionANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QryHistoryStockExecutionANS.MSGCODE:
                {
                    QryHistoryStockExecutionANS _QryHistoryStockExecutionANS = msg as QryHistoryStockExecutionANS;

                    if(_QryHistoryStockExecutionANS == null)
                    {
                        _QryHistoryStockExecutionANS = new QryHistoryStockExecutionANS();

                        if(_QryHistoryStockExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryHistoryStockExecutionANS(_QryHistoryStockExecutionANS);
                }
                return true;

                // QryHistoryStockOrderREQ.MSGCODE: reuses msg if it is a QryHistoryStockOrderREQ,
                // else decodes a new one from buff at index. OnQryHistoryStockOrderREQ runs only
                // when that read returns more than zero.
                case QryHistoryStockOrderREQ.MSGCODE:
                {
                    QryHistoryStockOrderREQ _QryHistoryStockOrderREQ = msg as QryHistoryStockOrderREQ;

                    if(_QryHistoryStockOrderREQ == null)
                    {
                        _QryHistoryStockOrderREQ = new QryHistoryStockOrderREQ();

                        if(_QryHistoryStockOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryHistoryStockOrderREQ(_QryHistoryStockOrderREQ);
                }
                return true;

                // Matches QryHistoryStockOrderANS.MSGCODE and calls OnQryHistoryStockOrderANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QryHistoryStockOrderANS.MSGCODE:
                {
                    QryHistoryStockOrderANS _QryHistoryStockOrderANS = msg as QryHistoryStockOrderANS;

                    if(_QryHistoryStockOrderANS == null)
                    {
                        _QryHistoryStockOrderANS = new QryHistoryStockOrderANS();

                        if(_QryHistoryStockOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryHistoryStockOrderANS(_QryHistoryStockOrderANS);
                }
                return true;

                // QRYPeriodOrderREQ.MSGCODE: reuses msg if it is a QRYPeriodOrderREQ, else decodes
                // a new one from buff at index. OnQRYPeriodOrderREQ runs only when that read
                // returns more than zero.
                case QRYPeriodOrderREQ.MSGCODE:
                {
                    QRYPeriodOrderREQ _QRYPeriodOrderREQ = msg as QRYPeriodOrderREQ;

                    if(_QRYPeriodOrderREQ == null)
                    {
                        _QRYPeriodOrderREQ = new QRYPeriodOrderREQ();

                        if(_QRYPeriodOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPeriodOrderREQ(_QRYPeriodOrderREQ);
                }
                return true;

                // Matches QRYPeriodOrderANS.MSGCODE and calls OnQRYPeriodOrderANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case QRYPeriodOrderANS.MSGCODE:
                {
                    QRYPeriodOrderANS _QRYPeriodOrderANS = msg as QRYPeriodOrderANS;

                    if(_QRYPeriodOrderANS == null)
                    {
                        _QRYPeriodOrderANS = new QRYPeriodOrderANS();

                        if(_QRYPeriodOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPeriodOrderANS(_QRYPeriodOrderANS);
                }
                return true;

                // QRYPeriodDetailOrdersREQ.MSGCODE: reuses msg if it is a
                // QRYPeriodDetailOrdersREQ, else decodes a new one from buff at index.
                // OnQRYPeriodDetailOrdersREQ runs only when that read returns more than zero.
                case QRYPeriodDetailOrdersREQ.MSGCODE:
                {
                    QRYPeriodDetailOrdersREQ _QRYPeriodDetailOrdersREQ = msg as QRYPeriodDetailOrdersREQ;

                    if(_QRYPeriodDetailOrdersREQ == null)
                    {
                        _QRYPeriodDetailOrdersREQ = new QRYPeriodDetailOrdersREQ();

                        if(_QRYPeriodDetailOrdersREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPeriodDetailOrdersREQ(_QRYPeriodDetailOrdersREQ);
                }
                return true;

                // Matches QRYPeriodDetailOrdersANS.MSGCODE and calls OnQRYPeriodDetailOrdersANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case QRYPeriodDetailOrdersANS.MSGCODE:
                {
                    QRYPeriodDetailOrdersANS _QRYPeriodDetailOrdersANS = msg as QRYPeriodDetailOrdersANS;

                    if(_QRYPeriodDetailOrdersANS == null)
                    {
                        _QRYPeriodDetailOrdersANS = new QRYPeriodDetailOrdersANS();

                        if(_QRYPeriodDetailOrdersANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPeriodDetailOrdersANS(_QRYPeriodDetailOrdersANS);
                }
                return true;

                // QRYReturnSwapFundREQ.MSGCODE: reuses msg if it is a QRYReturnSwapFundREQ, else
                // decodes a new one from buff at index. OnQRYReturnSwapFundREQ runs only when that
                // read returns more than zero.
                case QRYReturnSwapFundREQ.MSGCODE:
                {
                    QRYReturnSwapFundREQ _QRYReturnSwapFundREQ = msg as QRYReturnSwapFundREQ;

                    if(_QRYReturnSwapFundREQ == null)
                    {
                        _QRYReturnSwapFundREQ = new QRYReturnSwapFundREQ();

                        if(_QRYReturnSwapFundREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYReturnSwapFundREQ(_QRYReturnSwapFundREQ);
                }
                return true;

                // Matches QRYReturnSwapFundANS.MSGCODE and calls OnQRYReturnSwapFundANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYReturnSwapFundANS.MSGCODE:
                {
                    QRYReturnSwapFundANS _QRYReturnSwapFundANS = msg as QRYReturnSwapFundANS;

                    if(_QRYReturnSwapFundANS == null)
                    {
                        _QRYReturnSwapFundANS = new QRYReturnSwapFundANS();

                        if(_QRYReturnSwapFundANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYReturnSwapFundANS(_QRYReturnSwapFundANS);
                }
                return true;

                // QRYSystemManagementNotifyREQ.MSGCODE: reuses msg if it is a
                // QRYSystemManagementNotifyREQ, else decodes a new one from buff at index.
                // OnQRYSystemManagementNotifyREQ runs only when that read returns more than zero.
                case QRYSystemManagementNotifyREQ.MSGCODE:
                {
                    QRYSystemManagementNotifyREQ _QRYSystemManagementNotifyREQ = msg as QRYSystemManagementNotifyREQ;

                    if(_QRYSystemManagementNotifyREQ == null)
                    {
                        _QRYSystemManagementNotifyREQ = new QRYSystemManagementNotifyREQ();

                        if(_QRYSystemManagementNotifyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSystemManagementNotifyREQ(_QRYSystemManagementNotifyREQ);
                }
                return true;

                // Matches QRYSystemManagementNotifyANS.MSGCODE and calls
                // OnQRYSystemManagementNotifyANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case QRYSystemManagementNotifyANS.MSGCODE:
                {
                    QRYSystemManagementNotifyANS _QRYSystemManagementNotifyANS = msg as QRYSystemManagementNotifyANS;

                    if(_QRYSystemManagementNotifyANS == null)
                    {
                        _QRYSystemManagementNotifyANS = new QRYSystemManagementNotifyANS();

                        if(_QRYSystemManagementNotifyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYSystemManagementNotifyANS(_QRYSystemManagementNotifyANS);
                }
                return true;

                // QRYHISSystemManagementNotifyREQ.MSGCODE: reuses msg if it is a
                // QRYHISSystemManagementNotifyREQ, else decodes a new one from buff at index.
                // OnQRYHISSystemManagementNotifyREQ runs only when that read returns more than
                // zero.
                case QRYHISSystemManagementNotifyREQ.MSGCODE:
                {
                    QRYHISSystemManagementNotifyREQ _QRYHISSystemManagementNotifyREQ = msg as QRYHISSystemManagementNotifyREQ;

                    if(_QRYHISSystemManagementNotifyREQ == null)
                    {
                        _QRYHISSystemManagementNotifyREQ = new QRYHISSystemManagementNotifyREQ();

                        if(_QRYHISSystemManagementNotifyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYHISSystemManagementNotifyREQ(_QRYHISSystemManagementNotifyREQ);
                }
                return true;

                // Matches QRYHISSystemManagementNotifyANS.MSGCODE and calls
                // OnQRYHISSystemManagementNotifyANS with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case QRYHISSystemManagementNotifyANS.MSGCODE:
                {
                    QRYHISSystemManagementNotifyANS _QRYHISSystemManagementNotifyANS = msg as QRYHISSystemManagementNotifyANS;

                    if(_QRYHISSystemManagementNotifyANS == null)
                    {
                        _QRYHISSystemManagementNotifyANS = new QRYHISSystemManagementNotifyANS();

                        if(_QRYHISSystemManagementNotifyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYHISSystemManagementNotifyANS(_QRYHISSystemManagementNotifyANS);
                }
                return true;

                // SubscribeREQ.MSGCODE: reuses msg if it is a SubscribeREQ, else decodes a new one
                // from buff at index. OnSubscribeREQ runs only when that read returns more than
                // zero.
                case SubscribeREQ.MSGCODE:
                {
                    SubscribeREQ _SubscribeREQ = msg as SubscribeREQ;

                    if(_SubscribeREQ == null)
                    {
                        _SubscribeREQ = new SubscribeREQ();

                        if(_SubscribeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSubscribeREQ(_SubscribeREQ);
                }
                return true;

                // Matches SubscribeANS.MSGCODE and calls OnSubscribeANS with msg when msg has that
                // type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case SubscribeANS.MSGCODE:
                {
                    SubscribeANS _SubscribeANS = msg as SubscribeANS;

                    if(_SubscribeANS == null)
                    {
                        _SubscribeANS = new SubscribeANS();

                        if(_SubscribeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSubscribeANS(_SubscribeANS);
                }
                return true;

                // MKTGetETFListREQ.MSGCODE: reuses msg if it is an MKTGetETFListREQ, else decodes
                // a new one from buff at index. OnMKTGetETFListREQ runs only when that read
                // returns more than zero.
                case MKTGetETFListREQ.MSGCODE:
                {
                    MKTGetETFListREQ _MKTGetETFListREQ = msg as MKTGetETFListREQ;

                    if(_MKTGetETFListREQ == null)
                    {
                        _MKTGetETFListREQ = new MKTGetETFListREQ();

                        if(_MKTGetETFListREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetETFListREQ(_MKTGetETFListREQ);
                }
                return true;

                // Matches MKTGetETFListANS.MSGCODE and calls OnMKTGetETFListANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case MKTGetETFListANS.MSGCODE:
                {
                    MKTGetETFListANS _MKTGetETFListANS = msg as MKTGetETFListANS;

                    if(_MKTGetETFListANS == null)
                    {
                        _MKTGetETFListANS = new MKTGetETFListANS();

                        if(_MKTGetETFListANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetETFListANS(_MKTGetETFListANS);
                }
                return true;

                // MKTGetETFCodeDetailsREQ.MSGCODE: reuses msg if it is an MKTGetETFCodeDetailsREQ,
                // else decodes a new one from buff at index. OnMKTGetETFCodeDetailsREQ runs only
                // when that read returns more than zero.
                case MKTGetETFCodeDetailsREQ.MSGCODE:
                {
                    MKTGetETFCodeDetailsREQ _MKTGetETFCodeDetailsREQ = msg as MKTGetETFCodeDetailsREQ;

                    if(_MKTGetETFCodeDetailsREQ == null)
                    {
                        _MKTGetETFCodeDetailsREQ = new MKTGetETFCodeDetailsREQ();

                        if(_MKTGetETFCodeDetailsREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetETFCodeDetailsREQ(_MKTGetETFCodeDetailsREQ);
                }
                return true;

                // Matches MKTGetETFCodeDetailsANS.MSGCODE and calls OnMKTGetETFCodeDetailsANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case MKTGetETFCodeDetailsANS.MSGCODE:
                {
                    MKTGetETFCodeDetailsANS _MKTGetETFCodeDetailsANS = msg as MKTGetETFCodeDetailsANS;

                    if(_MKTGetETFCodeDetailsANS == null)
                    {
                        _MKTGetETFCodeDetailsANS = new MKTGetETFCodeDetailsANS();

                        if(_MKTGetETFCodeDetailsANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetETFCodeDetailsANS(_MKTGetETFCodeDetailsANS);
                }
                return true;

                // MKTGetBasicInfoREQ.MSGCODE: reuses msg if it is an MKTGetBasicInfoREQ, else
                // decodes a new one from buff at index. OnMKTGetBasicInfoREQ runs only when that
                // read returns more than zero.
                case MKTGetBasicInfoREQ.MSGCODE:
                {
                    MKTGetBasicInfoREQ _MKTGetBasicInfoREQ = msg as MKTGetBasicInfoREQ;

                    if(_MKTGetBasicInfoREQ == null)
                    {
                        _MKTGetBasicInfoREQ = new MKTGetBasicInfoREQ();

                        if(_MKTGetBasicInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetBasicInfoREQ(_MKTGetBasicInfoREQ);
                }
                return true;

                // Matches MKTGetBasicInfoANS.MSGCODE and calls OnMKTGetBasicInfoANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case MKTGetBasicInfoANS.MSGCODE:
                {
                    MKTGetBasicInfoANS _MKTGetBasicInfoANS = msg as MKTGetBasicInfoANS;

                    if(_MKTGetBasicInfoANS == null)
                    {
                        _MKTGetBasicInfoANS = new MKTGetBasicInfoANS();

                        if(_MKTGetBasicInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetBasicInfoANS(_MKTGetBasicInfoANS);
                }
                return true;

                // MKTGetBidAskREQ.MSGCODE: reuses msg if it is an MKTGetBidAskREQ, else decodes a
                // new one from buff at index. OnMKTGetBidAskREQ runs only when that read returns
                // more than zero.
                case MKTGetBidAskREQ.MSGCODE:
                {
                    MKTGetBidAskREQ _MKTGetBidAskREQ = msg as MKTGetBidAskREQ;

                    if(_MKTGetBidAskREQ == null)
                    {
                        _MKTGetBidAskREQ = new MKTGetBidAskREQ();

                        if(_MKTGetBidAskREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetBidAskREQ(_MKTGetBidAskREQ);
                }
                return true;

                // Matches MKTGetBidAskANS.MSGCODE and calls OnMKTGetBidAskANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case MKTGetBidAskANS.MSGCODE:
                {
                    MKTGetBidAskANS _MKTGetBidAskANS = msg as MKTGetBidAskANS;

                    if(_MKTGetBidAskANS == null)
                    {
                        _MKTGetBidAskANS = new MKTGetBidAskANS();

                        if(_MKTGetBidAskANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetBidAskANS(_MKTGetBidAskANS);
                }
                return true;

                // MKTGetQuotationREQ.MSGCODE: reuses msg if it is an MKTGetQuotationREQ, else
                // decodes a new one from buff at index. OnMKTGetQuotationREQ runs only when that
                // read returns more than zero.
                case MKTGetQuotationREQ.MSGCODE:
                {
                    MKTGetQuotationREQ _MKTGetQuotationREQ = msg as MKTGetQuotationREQ;

                    if(_MKTGetQuotationREQ == null)
                    {
                        _MKTGetQuotationREQ = new MKTGetQuotationREQ();

                        if(_MKTGetQuotationREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetQuotationREQ(_MKTGetQuotationREQ);
                }
                return true;

                // Matches MKTGetQuotationANS.MSGCODE and calls OnMKTGetQuotationANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case MKTGetQuotationANS.MSGCODE:
                {
                    MKTGetQuotationANS _MKTGetQuotationANS = msg as MKTGetQuotationANS;

                    if(_MKTGetQuotationANS == null)
                    {
                        _MKTGetQuotationANS = new MKTGetQuotationANS();

                        if(_MKTGetQuotationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetQuotationANS(_MKTGetQuotationANS);
                }
                return true;

                // MKTGetSnapshotREQ.MSGCODE: reuses msg if it is an MKTGetSnapshotREQ, else
                // decodes a new one from buff at index. OnMKTGetSnapshotREQ runs only when that
                // read returns more than zero.
                case MKTGetSnapshotREQ.MSGCODE:
                {
                    MKTGetSnapshotREQ _MKTGetSnapshotREQ = msg as MKTGetSnapshotREQ;

                    if(_MKTGetSnapshotREQ == null)
                    {
                        _MKTGetSnapshotREQ = new MKTGetSnapshotREQ();

                        if(_MKTGetSnapshotREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetSnapshotREQ(_MKTGetSnapshotREQ);
                }
                return true;

                // Matches MKTGetSnapshotANS.MSGCODE and calls OnMKTGetSnapshotANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case MKTGetSnapshotANS.MSGCODE:
                {
                    MKTGetSnapshotANS _MKTGetSnapshotANS = msg as MKTGetSnapshotANS;

                    if(_MKTGetSnapshotANS == null)
                    {
                        _MKTGetSnapshotANS = new MKTGetSnapshotANS();

                        if(_MKTGetSnapshotANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetSnapshotANS(_MKTGetSnapshotANS);
                }
                return true;

                // MKTGetKnockPriceREQ.MSGCODE: reuses msg if it is an MKTGetKnockPriceREQ, else
                // decodes a new one from buff at index. OnMKTGetKnockPriceREQ runs only when that
                // read returns more than zero.
                case MKTGetKnockPriceREQ.MSGCODE:
                {
                    MKTGetKnockPriceREQ _MKTGetKnockPriceREQ = msg as MKTGetKnockPriceREQ;

                    if(_MKTGetKnockPriceREQ == null)
                    {
                        _MKTGetKnockPriceREQ = new MKTGetKnockPriceREQ();

                        if(_MKTGetKnockPriceREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetKnockPriceREQ(_MKTGetKnockPriceREQ);
                }
                return true;

                // Matches MKTGetKnockPriceANS.MSGCODE and calls OnMKTGetKnockPriceANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case MKTGetKnockPriceANS.MSGCODE:
                {
                    MKTGetKnockPriceANS _MKTGetKnockPriceANS = msg as MKTGetKnockPriceANS;

                    if(_MKTGetKnockPriceANS == null)
                    {
                        _MKTGetKnockPriceANS = new MKTGetKnockPriceANS();

                        if(_MKTGetKnockPriceANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetKnockPriceANS(_MKTGetKnockPriceANS);
                }
                return true;

                // MKTGetTickREQ.MSGCODE: reuses msg if it is an MKTGetTickREQ, else decodes a new
                // one from buff at index. OnMKTGetTickREQ runs only when that read returns more
                // than zero.
                case MKTGetTickREQ.MSGCODE:
                {
                    MKTGetTickREQ _MKTGetTickREQ = msg as MKTGetTickREQ;

                    if(_MKTGetTickREQ == null)
                    {
                        _MKTGetTickREQ = new MKTGetTickREQ();

                        if(_MKTGetTickREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetTickREQ(_MKTGetTickREQ);
                }
                return true;

                // Matches MKTGetTickANS.MSGCODE and calls OnMKTGetTickANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case MKTGetTickANS.MSGCODE:
                {
                    MKTGetTickANS _MKTGetTickANS = msg as MKTGetTickANS;

                    if(_MKTGetTickANS == null)
                    {
                        _MKTGetTickANS = new MKTGetTickANS();

                        if(_MKTGetTickANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetTickANS(_MKTGetTickANS);
                }
                return true;

                // MKTGetKDataREQ.MSGCODE: reuses msg if it is an MKTGetKDataREQ, else decodes a
                // new one from buff at index. OnMKTGetKDataREQ runs only when that read returns
                // more than zero.
                case MKTGetKDataREQ.MSGCODE:
                {
                    MKTGetKDataREQ _MKTGetKDataREQ = msg as MKTGetKDataREQ;

                    if(_MKTGetKDataREQ == null)
                    {
                        _MKTGetKDataREQ = new MKTGetKDataREQ();

                        if(_MKTGetKDataREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetKDataREQ(_MKTGetKDataREQ);
                }
                return true;

                // Matches MKTGetKDataANS.MSGCODE and calls OnMKTGetKDataANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case MKTGetKDataANS.MSGCODE:
                {
                    MKTGetKDataANS _MKTGetKDataANS = msg as MKTGetKDataANS;

                    if(_MKTGetKDataANS == null)
                    {
                        _MKTGetKDataANS = new MKTGetKDataANS();

                        if(_MKTGetKDataANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetKDataANS(_MKTGetKDataANS);
                }
                return true;

                // MKTGetTodayKDataREQ.MSGCODE: reuses msg if it is an MKTGetTodayKDataREQ, else
                // decodes a new one from buff at index. OnMKTGetTodayKDataREQ runs only when that
                // read returns more than zero.
                case MKTGetTodayKDataREQ.MSGCODE:
                {
                    MKTGetTodayKDataREQ _MKTGetTodayKDataREQ = msg as MKTGetTodayKDataREQ;

                    if(_MKTGetTodayKDataREQ == null)
                    {
                        _MKTGetTodayKDataREQ = new MKTGetTodayKDataREQ();

                        if(_MKTGetTodayKDataREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetTodayKDataREQ(_MKTGetTodayKDataREQ);
                }
                return true;

                // Matches MKTGetTodayKDataANS.MSGCODE and calls OnMKTGetTodayKDataANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case MKTGetTodayKDataANS.MSGCODE:
                {
                    MKTGetTodayKDataANS _MKTGetTodayKDataANS = msg as MKTGetTodayKDataANS;

                    if(_MKTGetTodayKDataANS == null)
                    {
                        _MKTGetTodayKDataANS = new MKTGetTodayKDataANS();

                        if(_MKTGetTodayKDataANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetTodayKDataANS(_MKTGetTodayKDataANS);
                }
                return true;

                // MKTGetProtocolTransferInfoREQ.MSGCODE: reuses msg if it is an
                // MKTGetProtocolTransferInfoREQ, else decodes a new one from buff at index.
                // OnMKTGetProtocolTransferInfoREQ runs only when that read returns more than zero.
                case MKTGetProtocolTransferInfoREQ.MSGCODE:
                {
                    MKTGetProtocolTransferInfoREQ _MKTGetProtocolTransferInfoREQ = msg as MKTGetProtocolTransferInfoREQ;

                    if(_MKTGetProtocolTransferInfoREQ == null)
                    {
                        _MKTGetProtocolTransferInfoREQ = new MKTGetProtocolTransferInfoREQ();

                        if(_MKTGetProtocolTransferInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetProtocolTransferInfoREQ(_MKTGetProtocolTransferInfoREQ);
                }
                return true;

                // Matches MKTGetProtocolTransferInfoANS.MSGCODE and calls
                // OnMKTGetProtocolTransferInfoANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case MKTGetProtocolTransferInfoANS.MSGCODE:
                {
                    MKTGetProtocolTransferInfoANS _MKTGetProtocolTransferInfoANS = msg as MKTGetProtocolTransferInfoANS;

                    if(_MKTGetProtocolTransferInfoANS == null)
                    {
                        _MKTGetProtocolTransferInfoANS = new MKTGetProtocolTransferInfoANS();

                        if(_MKTGetProtocolTransferInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetProtocolTransferInfoANS(_MKTGetProtocolTransferInfoANS);
                }
                return true;

                // MKTSubscribeTradeStatusANS.MSGCODE: reuses msg if it is an
                // MKTSubscribeTradeStatusANS, else decodes a new one from buff at index.
                // OnMKTSubscribeTradeStatusANS runs only when that read returns more than zero.
                case MKTSubscribeTradeStatusANS.MSGCODE:
                {
                    MKTSubscribeTradeStatusANS _MKTSubscribeTradeStatusANS = msg as MKTSubscribeTradeStatusANS;

                    if(_MKTSubscribeTradeStatusANS == null)
                    {
                        _MKTSubscribeTradeStatusANS = new MKTSubscribeTradeStatusANS();

                        if(_MKTSubscribeTradeStatusANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTSubscribeTradeStatusANS(_MKTSubscribeTradeStatusANS);
                }
                return true;

                // Matches MKTSubscribeBasicInfoANS.MSGCODE and calls OnMKTSubscribeBasicInfoANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case MKTSubscribeBasicInfoANS.MSGCODE:
                {
                    MKTSubscribeBasicInfoANS _MKTSubscribeBasicInfoANS = msg as MKTSubscribeBasicInfoANS;

                    if(_MKTSubscribeBasicInfoANS == null)
                    {
                        _MKTSubscribeBasicInfoANS = new MKTSubscribeBasicInfoANS();

                        if(_MKTSubscribeBasicInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTSubscribeBasicInfoANS(_MKTSubscribeBasicInfoANS);
                }
                return true;

                // MKTSubscribeQuotationANS.MSGCODE: reuses msg if it is an
                // MKTSubscribeQuotationANS, else decodes a new one from buff at index.
                // OnMKTSubscribeQuotationANS runs only when that read returns more than zero.
                case MKTSubscribeQuotationANS.MSGCODE:
                {
                    MKTSubscribeQuotationANS _MKTSubscribeQuotationANS = msg as MKTSubscribeQuotationANS;

                    if(_MKTSubscribeQuotationANS == null)
                    {
                        _MKTSubscribeQuotationANS = new MKTSubscribeQuotationANS();

                        if(_MKTSubscribeQuotationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTSubscribeQuotationANS(_MKTSubscribeQuotationANS);
                }
                return true;

                // Matches MKTSubscribeProtocolTransferInfoANS.MSGCODE and calls
                // OnMKTSubscribeProtocolTransferInfoANS with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case MKTSubscribeProtocolTransferInfoANS.MSGCODE:
                {
                    MKTSubscribeProtocolTransferInfoANS _MKTSubscribeProtocolTransferInfoANS = msg as MKTSubscribeProtocolTransferInfoANS;

                    if(_MKTSubscribeProtocolTransferInfoANS == null)
                    {
                        _MKTSubscribeProtocolTransferInfoANS = new MKTSubscribeProtocolTransferInfoANS();

                        if(_MKTSubscribeProtocolTransferInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTSubscribeProtocolTransferInfoANS(_MKTSubscribeProtocolTransferInfoANS);
                }
                return true;

                // QRYExchsTimeREQ.MSGCODE: reuses msg if it is a QRYExchsTimeREQ, else decodes a
                // new one from buff at index. OnQRYExchsTimeREQ runs only when that read returns
                // more than zero.
                case QRYExchsTimeREQ.MSGCODE:
                {
                    QRYExchsTimeREQ _QRYExchsTimeREQ = msg as QRYExchsTimeREQ;

                    if(_QRYExchsTimeREQ == null)
                    {
                        _QRYExchsTimeREQ = new QRYExchsTimeREQ();

                        if(_QRYExchsTimeREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExchsTimeREQ(_QRYExchsTimeREQ);
                }
                return true;

                // Matches QRYExchsTimeANS.MSGCODE and calls OnQRYExchsTimeANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYExchsTimeANS.MSGCODE:
                {
                    QRYExchsTimeANS _QRYExchsTimeANS = msg as QRYExchsTimeANS;

                    if(_QRYExchsTimeANS == null)
                    {
                        _QRYExchsTimeANS = new QRYExchsTimeANS();

                        if(_QRYExchsTimeANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExchsTimeANS(_QRYExchsTimeANS);
                }
                return true;

                // MKTGetMarketMonitorDataREQ.MSGCODE: reuses msg if it is an
                // MKTGetMarketMonitorDataREQ, else decodes a new one from buff at index.
                // OnMKTGetMarketMonitorDataREQ runs only when that read returns more than zero.
                case MKTGetMarketMonitorDataREQ.MSGCODE:
                {
                    MKTGetMarketMonitorDataREQ _MKTGetMarketMonitorDataREQ = msg as MKTGetMarketMonitorDataREQ;

                    if(_MKTGetMarketMonitorDataREQ == null)
                    {
                        _MKTGetMarketMonitorDataREQ = new MKTGetMarketMonitorDataREQ();

                        if(_MKTGetMarketMonitorDataREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetMarketMonitorDataREQ(_MKTGetMarketMonitorDataREQ);
                }
                return true;

                // Matches MKTGetMarketMonitorDataANS.MSGCODE and calls
                // OnMKTGetMarketMonitorDataANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case MKTGetMarketMonitorDataANS.MSGCODE:
                {
                    MKTGetMarketMonitorDataANS _MKTGetMarketMonitorDataANS = msg as MKTGetMarketMonitorDataANS;

                    if(_MKTGetMarketMonitorDataANS == null)
                    {
                        _MKTGetMarketMonitorDataANS = new MKTGetMarketMonitorDataANS();

                        if(_MKTGetMarketMonitorDataANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetMarketMonitorDataANS(_MKTGetMarketMonitorDataANS);
                }
                return true;

                // MKTGetPVAnalysisDataREQ.MSGCODE: reuses msg if it is an MKTGetPVAnalysisDataREQ,
                // else decodes a new one from buff at index. OnMKTGetPVAnalysisDataREQ runs only
                // when that read returns more than zero.
                case MKTGetPVAnalysisDataREQ.MSGCODE:
                {
                    MKTGetPVAnalysisDataREQ _MKTGetPVAnalysisDataREQ = msg as MKTGetPVAnalysisDataREQ;

                    if(_MKTGetPVAnalysisDataREQ == null)
                    {
                        _MKTGetPVAnalysisDataREQ = new MKTGetPVAnalysisDataREQ();

                        if(_MKTGetPVAnalysisDataREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetPVAnalysisDataREQ(_MKTGetPVAnalysisDataREQ);
                }
                return true;

                // Matches MKTGetPVAnalysisDataANS.MSGCODE and calls OnMKTGetPVAnalysisDataANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case MKTGetPVAnalysisDataANS.MSGCODE:
                {
                    MKTGetPVAnalysisDataANS _MKTGetPVAnalysisDataANS = msg as MKTGetPVAnalysisDataANS;

                    if(_MKTGetPVAnalysisDataANS == null)
                    {
                        _MKTGetPVAnalysisDataANS = new MKTGetPVAnalysisDataANS();

                        if(_MKTGetPVAnalysisDataANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetPVAnalysisDataANS(_MKTGetPVAnalysisDataANS);
                }
                return true;

                // QRYExdividendInfoREQ.MSGCODE: reuses msg if it is a QRYExdividendInfoREQ, else
                // decodes a new one from buff at index. OnQRYExdividendInfoREQ runs only when that
                // read returns more than zero.
                case QRYExdividendInfoREQ.MSGCODE:
                {
                    QRYExdividendInfoREQ _QRYExdividendInfoREQ = msg as QRYExdividendInfoREQ;

                    if(_QRYExdividendInfoREQ == null)
                    {
                        _QRYExdividendInfoREQ = new QRYExdividendInfoREQ();

                        if(_QRYExdividendInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExdividendInfoREQ(_QRYExdividendInfoREQ);
                }
                return true;

                // Matches QRYExdividendInfoANS.MSGCODE and calls OnQRYExdividendInfoANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYExdividendInfoANS.MSGCODE:
                {
                    QRYExdividendInfoANS _QRYExdividendInfoANS = msg as QRYExdividendInfoANS;

                    if(_QRYExdividendInfoANS == null)
                    {
                        _QRYExdividendInfoANS = new QRYExdividendInfoANS();

                        if(_QRYExdividendInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExdividendInfoANS(_QRYExdividendInfoANS);
                }
                return true;

                // QRYExchangeStatusREQ.MSGCODE: reuses msg if it is a QRYExchangeStatusREQ, else
                // decodes a new one from buff at index. OnQRYExchangeStatusREQ runs only when that
                // read returns more than zero.
                case QRYExchangeStatusREQ.MSGCODE:
                {
                    QRYExchangeStatusREQ _QRYExchangeStatusREQ = msg as QRYExchangeStatusREQ;

                    if(_QRYExchangeStatusREQ == null)
                    {
                        _QRYExchangeStatusREQ = new QRYExchangeStatusREQ();

                        if(_QRYExchangeStatusREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExchangeStatusREQ(_QRYExchangeStatusREQ);
                }
                return true;

                // Matches QRYExchangeStatusANS.MSGCODE and calls OnQRYExchangeStatusANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYExchangeStatusANS.MSGCODE:
                {
                    QRYExchangeStatusANS _QRYExchangeStatusANS = msg as QRYExchangeStatusANS;

                    if(_QRYExchangeStatusANS == null)
                    {
                        _QRYExchangeStatusANS = new QRYExchangeStatusANS();

                        if(_QRYExchangeStatusANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYExchangeStatusANS(_QRYExchangeStatusANS);
                }
                return true;

                // QRYQuotSnapshotInfoREQ.MSGCODE: reuses msg if it is a QRYQuotSnapshotInfoREQ,
                // else decodes a new one from buff at index. OnQRYQuotSnapshotInfoREQ runs only
                // when that read returns more than zero.
                case QRYQuotSnapshotInfoREQ.MSGCODE:
                {
                    QRYQuotSnapshotInfoREQ _QRYQuotSnapshotInfoREQ = msg as QRYQuotSnapshotInfoREQ;

                    if(_QRYQuotSnapshotInfoREQ == null)
                    {
                        _QRYQuotSnapshotInfoREQ = new QRYQuotSnapshotInfoREQ();

                        if(_QRYQuotSnapshotInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYQuotSnapshotInfoREQ(_QRYQuotSnapshotInfoREQ);
                }
                return true;

                // Matches QRYQuotSnapshotInfoANS.MSGCODE and calls OnQRYQuotSnapshotInfoANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYQuotSnapshotInfoANS.MSGCODE:
                {
                    QRYQuotSnapshotInfoANS _QRYQuotSnapshotInfoANS = msg as QRYQuotSnapshotInfoANS;

                    if(_QRYQuotSnapshotInfoANS == null)
                    {
                        _QRYQuotSnapshotInfoANS = new QRYQuotSnapshotInfoANS();

                        if(_QRYQuotSnapshotInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYQuotSnapshotInfoANS(_QRYQuotSnapshotInfoANS);
                }
                return true;

                // MKTGetRinkingListREQ.MSGCODE: reuses msg if it is an MKTGetRinkingListREQ, else
                // decodes a new one from buff at index. OnMKTGetRinkingListREQ runs only when that
                // read returns more than zero.
                case MKTGetRinkingListREQ.MSGCODE:
                {
                    MKTGetRinkingListREQ _MKTGetRinkingListREQ = msg as MKTGetRinkingListREQ;

                    if(_MKTGetRinkingListREQ == null)
                    {
                        _MKTGetRinkingListREQ = new MKTGetRinkingListREQ();

                        if(_MKTGetRinkingListREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetRinkingListREQ(_MKTGetRinkingListREQ);
                }
                return true;

                // Matches MKTRinkingListANS.MSGCODE and calls OnMKTRinkingListANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Its type
                // name drops the Get that the request type above carries.
                case MKTRinkingListANS.MSGCODE:
                {
                    MKTRinkingListANS _MKTRinkingListANS = msg as MKTRinkingListANS;

                    if(_MKTRinkingListANS == null)
                    {
                        _MKTRinkingListANS = new MKTRinkingListANS();

                        if(_MKTRinkingListANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTRinkingListANS(_MKTRinkingListANS);
                }
                return true;

                // QryGriddleREQ.MSGCODE: reuses msg if it is a QryGriddleREQ, else decodes a new
                // one from buff at index. OnQryGriddleREQ runs only when that read returns more
                // than zero.
                case QryGriddleREQ.MSGCODE:
                {
                    QryGriddleREQ _QryGriddleREQ = msg as QryGriddleREQ;

                    if(_QryGriddleREQ == null)
                    {
                        _QryGriddleREQ = new QryGriddleREQ();

                        if(_QryGriddleREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryGriddleREQ(_QryGriddleREQ);
                }
                return true;

                // Matches QryGriddleANS.MSGCODE and calls OnQryGriddleANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case QryGriddleANS.MSGCODE:
                {
                    QryGriddleANS _QryGriddleANS = msg as QryGriddleANS;

                    if(_QryGriddleANS == null)
                    {
                        _QryGriddleANS = new QryGriddleANS();

                        if(_QryGriddleANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQryGriddleANS(_QryGriddleANS);
                }
                return true;

                // SETBasketListREQ.MSGCODE: reuses msg if it is a SETBasketListREQ, else decodes a
                // new one from buff at index. OnSETBasketListREQ runs only when that read returns
                // more than zero.
                case SETBasketListREQ.MSGCODE:
                {
                    SETBasketListREQ _SETBasketListREQ = msg as SETBasketListREQ;

                    if(_SETBasketListREQ == null)
                    {
                        _SETBasketListREQ = new SETBasketListREQ();

                        if(_SETBasketListREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETBasketListREQ(_SETBasketListREQ);
                }
                return true;

                // Matches SETBasketListANS.MSGCODE and calls OnSETBasketListANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case SETBasketListANS.MSGCODE:
                {
                    SETBasketListANS _SETBasketListANS = msg as SETBasketListANS;

                    if(_SETBasketListANS == null)
                    {
                        _SETBasketListANS = new SETBasketListANS();

                        if(_SETBasketListANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSETBasketListANS(_SETBasketListANS);
                }
                return true;

                // QRYBasketListREQ.MSGCODE: reuses msg if it is a QRYBasketListREQ, else decodes a
                // new one from buff at index. OnQRYBasketListREQ runs only when that read returns
                // more than zero.
                case QRYBasketListREQ.MSGCODE:
                {
                    QRYBasketListREQ _QRYBasketListREQ = msg as QRYBasketListREQ;

                    if(_QRYBasketListREQ == null)
                    {
                        _QRYBasketListREQ = new QRYBasketListREQ();

                        if(_QRYBasketListREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBasketListREQ(_QRYBasketListREQ);
                }
                return true;

                // Matches QRYBasketListANS.MSGCODE and calls OnQRYBasketListANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYBasketListANS.MSGCODE:
                {
                    QRYBasketListANS _QRYBasketListANS = msg as QRYBasketListANS;

                    if(_QRYBasketListANS == null)
                    {
                        _QRYBasketListANS = new QRYBasketListANS();

                        if(_QRYBasketListANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBasketListANS(_QRYBasketListANS);
                }
                return true;

                // QRYBasketBasicInfoREQ.MSGCODE: reuses msg if it is a QRYBasketBasicInfoREQ, else
                // decodes a new one from buff at index. OnQRYBasketBasicInfoREQ runs only when
                // that read returns more than zero.
                case QRYBasketBasicInfoREQ.MSGCODE:
                {
                    QRYBasketBasicInfoREQ _QRYBasketBasicInfoREQ = msg as QRYBasketBasicInfoREQ;

                    if(_QRYBasketBasicInfoREQ == null)
                    {
                        _QRYBasketBasicInfoREQ = new QRYBasketBasicInfoREQ();

                        if(_QRYBasketBasicInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBasketBasicInfoREQ(_QRYBasketBasicInfoREQ);
                }
                return true;

                // Matches QRYBasketBasicInfoANS.MSGCODE and calls OnQRYBasketBasicInfoANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYBasketBasicInfoANS.MSGCODE:
                {
                    QRYBasketBasicInfoANS _QRYBasketBasicInfoANS = msg as QRYBasketBasicInfoANS;

                    if(_QRYBasketBasicInfoANS == null)
                    {
                        _QRYBasketBasicInfoANS = new QRYBasketBasicInfoANS();

                        if(_QRYBasketBasicInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYBasketBasicInfoANS(_QRYBasketBasicInfoANS);
                }
                return true;

                // QRYIntSelectStockALGOREQ.MSGCODE: the request side of the ANS case near the top
                // of the switch. It decodes and dispatches the same way, to
                // OnQRYIntSelectStockALGOREQ.
                case QRYIntSelectStockALGOREQ.MSGCODE:
                {
                    QRYIntSelectStockALGOREQ _QRYIntSelectStockALGOREQ = msg as QRYIntSelectStockALGOREQ;

                    if(_QRYIntSelectStockALGOREQ == null)
                    {
                        _QRYIntSelectStockALGOREQ = new QRYIntSelectStockALGOREQ();

                        if(_QRYIntSelectStockALGOREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYIntSelectStockALGOREQ(_QRYIntSelectStockALGOREQ);
                }
                return true;

                // Matches ALGOIntSelectStockREQ.MSGCODE and calls OnALGOIntSelectStockREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case ALGOIntSelectStockREQ.MSGCODE:
                {
                    ALGOIntSelectStockREQ _ALGOIntSelectStockREQ = msg as ALGOIntSelectStockREQ;

                    if(_ALGOIntSelectStockREQ == null)
                    {
                        _ALGOIntSelectStockREQ = new ALGOIntSelectStockREQ();

                        if(_ALGOIntSelectStockREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnALGOIntSelectStockREQ(_ALGOIntSelectStockREQ);
                }
                return true;

                // ALGOIntSelectStockANS.MSGCODE: reuses msg if it is an ALGOIntSelectStockANS,
                // else decodes a new one from buff at index. OnALGOIntSelectStockANS runs only
                // when that read returns more than zero.
                case ALGOIntSelectStockANS.MSGCODE:
                {
                    ALGOIntSelectStockANS _ALGOIntSelectStockANS = msg as ALGOIntSelectStockANS;

                    if(_ALGOIntSelectStockANS == null)
                    {
                        _ALGOIntSelectStockANS = new ALGOIntSelectStockANS();

                        if(_ALGOIntSelectStockANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnALGOIntSelectStockANS(_ALGOIntSelectStockANS);
                }
                return true;

                // Matches QRYTechIndicatorREQ.MSGCODE and calls OnQRYTechIndicatorREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYTechIndicatorREQ.MSGCODE:
                {
                    QRYTechIndicatorREQ _QRYTechIndicatorREQ = msg as QRYTechIndicatorREQ;

                    if(_QRYTechIndicatorREQ == null)
                    {
                        _QRYTechIndicatorREQ = new QRYTechIndicatorREQ();

                        if(_QRYTechIndicatorREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTechIndicatorREQ(_QRYTechIndicatorREQ);
                }
                return true;

                // QRYTechIndicatorANS.MSGCODE: reuses msg if it is a QRYTechIndicatorANS, else
                // decodes a new one from buff at index. OnQRYTechIndicatorANS runs only when that
                // read returns more than zero.
                case QRYTechIndicatorANS.MSGCODE:
                {
                    QRYTechIndicatorANS _QRYTechIndicatorANS = msg as QRYTechIndicatorANS;

                    if(_QRYTechIndicatorANS == null)
                    {
                        _QRYTechIndicatorANS = new QRYTechIndicatorANS();

                        if(_QRYTechIndicatorANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTechIndicatorANS(_QRYTechIndicatorANS);
                }
                return true;

                // QRYTechIndicatorFormulaREQ.MSGCODE: the request side of the ANS case matched
                // earlier in the switch. It decodes and dispatches the same way, to
                // OnQRYTechIndicatorFormulaREQ.
                case QRYTechIndicatorFormulaREQ.MSGCODE:
                {
                    QRYTechIndicatorFormulaREQ _QRYTechIndicatorFormulaREQ = msg as QRYTechIndicatorFormulaREQ;

                    if(_QRYTechIndicatorFormulaREQ == null)
                    {
                        _QRYTechIndicatorFormulaREQ = new QRYTechIndicatorFormulaREQ();

                        if(_QRYTechIndicatorFormulaREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYTechIndicatorFormulaREQ(_QRYTechIndicatorFormulaREQ);
                }
                return true;

                // QRYPlateInfoREQ.MSGCODE: reuses msg if it is a QRYPlateInfoREQ, else decodes a
                // new one from buff at index. OnQRYPlateInfoREQ runs only when that read returns
                // more than zero.
                case QRYPlateInfoREQ.MSGCODE:
                {
                    QRYPlateInfoREQ _QRYPlateInfoREQ = msg as QRYPlateInfoREQ;

                    if(_QRYPlateInfoREQ == null)
                    {
                        _QRYPlateInfoREQ = new QRYPlateInfoREQ();

                        if(_QRYPlateInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPlateInfoREQ(_QRYPlateInfoREQ);
                }
                return true;

                // Matches QRYPlateInfoANS.MSGCODE and calls OnQRYPlateInfoANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case QRYPlateInfoANS.MSGCODE:
                {
                    QRYPlateInfoANS _QRYPlateInfoANS = msg as QRYPlateInfoANS;

                    if(_QRYPlateInfoANS == null)
                    {
                        _QRYPlateInfoANS = new QRYPlateInfoANS();

                        if(_QRYPlateInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYPlateInfoANS(_QRYPlateInfoANS);
                }
                return true;

                // QRYStkIndexREQ.MSGCODE: reuses msg if it is a QRYStkIndexREQ, else decodes a new
                // one from buff at index. OnQRYStkIndexREQ runs only when that read returns more
                // than zero.
                case QRYStkIndexREQ.MSGCODE:
                {
                    QRYStkIndexREQ _QRYStkIndexREQ = msg as QRYStkIndexREQ;

                    if(_QRYStkIndexREQ == null)
                    {
                        _QRYStkIndexREQ = new QRYStkIndexREQ();

                        if(_QRYStkIndexREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStkIndexREQ(_QRYStkIndexREQ);
                }
                return true;

                // Matches QRYStkIndexANS.MSGCODE and calls OnQRYStkIndexANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case QRYStkIndexANS.MSGCODE:
                {
                    QRYStkIndexANS _QRYStkIndexANS = msg as QRYStkIndexANS;

                    if(_QRYStkIndexANS == null)
                    {
                        _QRYStkIndexANS = new QRYStkIndexANS();

                        if(_QRYStkIndexANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStkIndexANS(_QRYStkIndexANS);
                }
                return true;

                // QRYStkIndexdetailREQ.MSGCODE: reuses msg if it is a QRYStkIndexdetailREQ, else
                // decodes a new one from buff at index. OnQRYStkIndexdetailREQ runs only when that
                // read returns more than zero.
                case QRYStkIndexdetailREQ.MSGCODE:
                {
                    QRYStkIndexdetailREQ _QRYStkIndexdetailREQ = msg as QRYStkIndexdetailREQ;

                    if(_QRYStkIndexdetailREQ == null)
                    {
                        _QRYStkIndexdetailREQ = new QRYStkIndexdetailREQ();

                        if(_QRYStkIndexdetailREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStkIndexdetailREQ(_QRYStkIndexdetailREQ);
                }
                return true;

                // Matches QRYStkIndexdetailANS.MSGCODE and calls OnQRYStkIndexdetailANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case QRYStkIndexdetailANS.MSGCODE:
                {
                    QRYStkIndexdetailANS _QRYStkIndexdetailANS = msg as QRYStkIndexdetailANS;

                    if(_QRYStkIndexdetailANS == null)
                    {
                        _QRYStkIndexdetailANS = new QRYStkIndexdetailANS();

                        if(_QRYStkIndexdetailANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnQRYStkIndexdetailANS(_QRYStkIndexdetailANS);
                }
                return true;

                // MKTGetStkInfomationReq.MSGCODE: reuses msg if it is an MKTGetStkInfomationReq,
                // else decodes a new one from buff at index. OnMKTGetStkInfomationReq runs only
                // when that read returns more than zero.
                case MKTGetStkInfomationReq.MSGCODE:
                {
                    MKTGetStkInfomationReq _MKTGetStkInfomationReq = msg as MKTGetStkInfomationReq;

                    if(_MKTGetStkInfomationReq == null)
                    {
                        _MKTGetStkInfomationReq = new MKTGetStkInfomationReq();

                        if(_MKTGetStkInfomationReq.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetStkInfomationReq(_MKTGetStkInfomationReq);
                }
                return true;

                // Matches MKTGetStkInfomationANS.MSGCODE and calls OnMKTGetStkInfomationANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case MKTGetStkInfomationANS.MSGCODE:
                {
                    MKTGetStkInfomationANS _MKTGetStkInfomationANS = msg as MKTGetStkInfomationANS;

                    if(_MKTGetStkInfomationANS == null)
                    {
                        _MKTGetStkInfomationANS = new MKTGetStkInfomationANS();

                        if(_MKTGetStkInfomationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetStkInfomationANS(_MKTGetStkInfomationANS);
                }
                return true;

                // MKTGetExchRateReq.MSGCODE: reuses msg if it is an MKTGetExchRateReq, else
                // decodes a new one from buff at index. OnMKTGetExchRateReq runs only when that
                // read returns more than zero.
                case MKTGetExchRateReq.MSGCODE:
                {
                    MKTGetExchRateReq _MKTGetExchRateReq = msg as MKTGetExchRateReq;

                    if(_MKTGetExchRateReq == null)
                    {
                        _MKTGetExchRateReq = new MKTGetExchRateReq();

                        if(_MKTGetExchRateReq.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetExchRateReq(_MKTGetExchRateReq);
                }
                return true;

                // Matches MKTGetExchRateANS.MSGCODE and calls OnMKTGetExchRateANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case MKTGetExchRateANS.MSGCODE:
                {
                    MKTGetExchRateANS _MKTGetExchRateANS = msg as MKTGetExchRateANS;

                    if(_MKTGetExchRateANS == null)
                    {
                        _MKTGetExchRateANS = new MKTGetExchRateANS();

                        if(_MKTGetExchRateANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetExchRateANS(_MKTGetExchRateANS);
                }
                return true;

                // MKTGetPriceDiffReq.MSGCODE: reuses msg if it is an MKTGetPriceDiffReq, else
                // decodes a new one from buff at index. OnMKTGetPriceDiffReq runs only when that
                // read returns more than zero.
                case MKTGetPriceDiffReq.MSGCODE:
                {
                    MKTGetPriceDiffReq _MKTGetPriceDiffReq = msg as MKTGetPriceDiffReq;

                    if(_MKTGetPriceDiffReq == null)
                    {
                        _MKTGetPriceDiffReq = new MKTGetPriceDiffReq();

                        if(_MKTGetPriceDiffReq.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetPriceDiffReq(_MKTGetPriceDiffReq);
                }
                return true;

                // Matches MKTGetPriceDiffANS.MSGCODE and calls OnMKTGetPriceDiffANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case MKTGetPriceDiffANS.MSGCODE:
                {
                    MKTGetPriceDiffANS _MKTGetPriceDiffANS = msg as MKTGetPriceDiffANS;

                    if(_MKTGetPriceDiffANS == null)
                    {
                        _MKTGetPriceDiffANS = new MKTGetPriceDiffANS();

                        if(_MKTGetPriceDiffANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnMKTGetPriceDiffANS(_MKTGetPriceDiffANS);
                }
                return true;

                // NetHeartbeatANS.MSGCODE: reuses msg if it is a NetHeartbeatANS, else decodes a
                // new one from buff at index. OnNetHeartbeatANS runs only when that read returns
                // more than zero.
                case NetHeartbeatANS.MSGCODE:
                {
                    NetHeartbeatANS _NetHeartbeatANS = msg as NetHeartbeatANS;

                    if(_NetHeartbeatANS == null)
                    {
                        _NetHeartbeatANS = new NetHeartbeatANS();

                        if(_NetHeartbeatANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNetHeartbeatANS(_NetHeartbeatANS);
                }
                return true;

                // Matches NetHeartbeat.MSGCODE, which must differ from NetHeartbeatANS.MSGCODE for
                // both labels to compile. Calls OnNetHeartbeat with msg when msg has that type, or
                // with a fresh instance read from buff at index.
                case NetHeartbeat.MSGCODE:
                {
                    NetHeartbeat _NetHeartbeat = msg as NetHeartbeat;

                    if(_NetHeartbeat == null)
                    {
                        _NetHeartbeat = new NetHeartbeat();

                        if(_NetHeartbeat.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNetHeartbeat(_NetHeartbeat);
                }
                return true;

                // BizAckMsg.MSGCODE: reuses msg if it is a BizAckMsg, else decodes a new one from
                // buff at index. OnBizAckMsg runs only when that read returns more than zero.
                case BizAckMsg.MSGCODE:
                {
                    BizAckMsg _BizAckMsg = msg as BizAckMsg;

                    if(_BizAckMsg == null)
                    {
                        _BizAckMsg = new BizAckMsg();

                        if(_BizAckMsg.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnBizAckMsg(_BizAckMsg);
                }
                return true;

                // Matches GWSeqNo.MSGCODE and calls OnGWSeqNo with msg when msg has that type, or
                // with a fresh instance read from buff at index. Returns false on a non-positive
                // read.
                case GWSeqNo.MSGCODE:
                {
                    GWSeqNo _GWSeqNo = msg as GWSeqNo;

                    if(_GWSeqNo == null)
                    {
                        _GWSeqNo = new GWSeqNo();

                        if(_GWSeqNo.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWSeqNo(_GWSeqNo);
                }
                return true;

                // GWThirdSystemsANS.MSGCODE: reuses msg if it is a GWThirdSystemsANS, else decodes
                // a new one from buff at index. OnGWThirdSystemsANS runs only when that read
                // returns more than zero.
                case GWThirdSystemsANS.MSGCODE:
                {
                    GWThirdSystemsANS _GWThirdSystemsANS = msg as GWThirdSystemsANS;

                    if(_GWThirdSystemsANS == null)
                    {
                        _GWThirdSystemsANS = new GWThirdSystemsANS();

                        if(_GWThirdSystemsANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWThirdSystemsANS(_GWThirdSystemsANS);
                }
                return true;

                // Matches GWThirdSystemStatusREQ.MSGCODE and calls OnGWThirdSystemStatusREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWThirdSystemStatusREQ.MSGCODE:
                {
                    GWThirdSystemStatusREQ _GWThirdSystemStatusREQ = msg as GWThirdSystemStatusREQ;

                    if(_GWThirdSystemStatusREQ == null)
                    {
                        _GWThirdSystemStatusREQ = new GWThirdSystemStatusREQ();

                        if(_GWThirdSystemStatusREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWThirdSystemStatusREQ(_GWThirdSystemStatusREQ);
                }
                return true;

                // GWThirdSystemStatusANS.MSGCODE: reuses msg if it is a GWThirdSystemStatusANS,
                // else decodes a new one from buff at index. OnGWThirdSystemStatusANS runs only
                // when that read returns more than zero.
                case GWThirdSystemStatusANS.MSGCODE:
                {
                    GWThirdSystemStatusANS _GWThirdSystemStatusANS = msg as GWThirdSystemStatusANS;

                    if(_GWThirdSystemStatusANS == null)
                    {
                        _GWThirdSystemStatusANS = new GWThirdSystemStatusANS();

                        if(_GWThirdSystemStatusANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWThirdSystemStatusANS(_GWThirdSystemStatusANS);
                }
                return true;

                // Matches GWOrderExecutionSubcriptionREQ.MSGCODE and calls
                // OnGWOrderExecutionSubcriptionREQ with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case GWOrderExecutionSubcriptionREQ.MSGCODE:
                {
                    GWOrderExecutionSubcriptionREQ _GWOrderExecutionSubcriptionREQ = msg as GWOrderExecutionSubcriptionREQ;

                    if(_GWOrderExecutionSubcriptionREQ == null)
                    {
                        _GWOrderExecutionSubcriptionREQ = new GWOrderExecutionSubcriptionREQ();

                        if(_GWOrderExecutionSubcriptionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWOrderExecutionSubcriptionREQ(_GWOrderExecutionSubcriptionREQ);
                }
                return true;

                // GWOrderExecutionSubcriptionANS.MSGCODE: reuses msg if it is a
                // GWOrderExecutionSubcriptionANS, else decodes a new one from buff at index.
                // OnGWOrderExecutionSubcriptionANS runs only when that read returns more than
                // zero.
                case GWOrderExecutionSubcriptionANS.MSGCODE:
                {
                    GWOrderExecutionSubcriptionANS _GWOrderExecutionSubcriptionANS = msg as GWOrderExecutionSubcriptionANS;

                    if(_GWOrderExecutionSubcriptionANS == null)
                    {
                        _GWOrderExecutionSubcriptionANS = new GWOrderExecutionSubcriptionANS();

                        if(_GWOrderExecutionSubcriptionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWOrderExecutionSubcriptionANS(_GWOrderExecutionSubcriptionANS);
                }
                return true;

                // Matches GWAcctLogonStatusREQ.MSGCODE and calls OnGWAcctLogonStatusREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWAcctLogonStatusREQ.MSGCODE:
                {
                    GWAcctLogonStatusREQ _GWAcctLogonStatusREQ = msg as GWAcctLogonStatusREQ;

                    if(_GWAcctLogonStatusREQ == null)
                    {
                        _GWAcctLogonStatusREQ = new GWAcctLogonStatusREQ();

                        if(_GWAcctLogonStatusREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWAcctLogonStatusREQ(_GWAcctLogonStatusREQ);
                }
                return true;

                // GWAcctLogonStatusANS.MSGCODE: reuses msg if it is a GWAcctLogonStatusANS, else
                // decodes a new one from buff at index. OnGWAcctLogonStatusANS runs only when that
                // read returns more than zero.
                case GWAcctLogonStatusANS.MSGCODE:
                {
                    GWAcctLogonStatusANS _GWAcctLogonStatusANS = msg as GWAcctLogonStatusANS;

                    if(_GWAcctLogonStatusANS == null)
                    {
                        _GWAcctLogonStatusANS = new GWAcctLogonStatusANS();

                        if(_GWAcctLogonStatusANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWAcctLogonStatusANS(_GWAcctLogonStatusANS);
                }
                return true;

                // Matches GWUserLoginREQ.MSGCODE and calls OnGWUserLoginREQ with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case GWUserLoginREQ.MSGCODE:
                {
                    GWUserLoginREQ _GWUserLoginREQ = msg as GWUserLoginREQ;

                    if(_GWUserLoginREQ == null)
                    {
                        _GWUserLoginREQ = new GWUserLoginREQ();

                        if(_GWUserLoginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWUserLoginREQ(_GWUserLoginREQ);
                }
                return true;

                // GWUserLoginANS.MSGCODE: reuses msg if it is a GWUserLoginANS, else decodes a new
                // one from buff at index. OnGWUserLoginANS runs only when that read returns more
                // than zero.
                case GWUserLoginANS.MSGCODE:
                {
                    GWUserLoginANS _GWUserLoginANS = msg as GWUserLoginANS;

                    if(_GWUserLoginANS == null)
                    {
                        _GWUserLoginANS = new GWUserLoginANS();

                        if(_GWUserLoginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWUserLoginANS(_GWUserLoginANS);
                }
                return true;

                // Matches GWUserLogoutREQ.MSGCODE and calls OnGWUserLogoutREQ with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case GWUserLogoutREQ.MSGCODE:
                {
                    GWUserLogoutREQ _GWUserLogoutREQ = msg as GWUserLogoutREQ;

                    if(_GWUserLogoutREQ == null)
                    {
                        _GWUserLogoutREQ = new GWUserLogoutREQ();

                        if(_GWUserLogoutREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWUserLogoutREQ(_GWUserLogoutREQ);
                }
                return true;

                // GWUserLogoutANS.MSGCODE: reuses msg if it is a GWUserLogoutANS, else decodes a
                // new one from buff at index. OnGWUserLogoutANS runs only when that read returns
                // more than zero.
                case GWUserLogoutANS.MSGCODE:
                {
                    GWUserLogoutANS _GWUserLogoutANS = msg as GWUserLogoutANS;

                    if(_GWUserLogoutANS == null)
                    {
                        _GWUserLogoutANS = new GWUserLogoutANS();

                        if(_GWUserLogoutANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWUserLogoutANS(_GWUserLogoutANS);
                }
                return true;

                // Matches GWSETAccountPwdREQ.MSGCODE and calls OnGWSETAccountPwdREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case GWSETAccountPwdREQ.MSGCODE:
                {
                    GWSETAccountPwdREQ _GWSETAccountPwdREQ = msg as GWSETAccountPwdREQ;

                    if(_GWSETAccountPwdREQ == null)
                    {
                        _GWSETAccountPwdREQ = new GWSETAccountPwdREQ();

                        if(_GWSETAccountPwdREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWSETAccountPwdREQ(_GWSETAccountPwdREQ);
                }
                return true;

                // GWSETAccountPwdANS.MSGCODE: reuses msg if it is a GWSETAccountPwdANS, else
                // decodes a new one from buff at index. OnGWSETAccountPwdANS runs only when that
                // read returns more than zero.
                case GWSETAccountPwdANS.MSGCODE:
                {
                    GWSETAccountPwdANS _GWSETAccountPwdANS = msg as GWSETAccountPwdANS;

                    if(_GWSETAccountPwdANS == null)
                    {
                        _GWSETAccountPwdANS = new GWSETAccountPwdANS();

                        if(_GWSETAccountPwdANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWSETAccountPwdANS(_GWSETAccountPwdANS);
                }
                return true;

                // Matches GWQRYBankAccountREQ.MSGCODE and calls OnGWQRYBankAccountREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYBankAccountREQ.MSGCODE:
                {
                    GWQRYBankAccountREQ _GWQRYBankAccountREQ = msg as GWQRYBankAccountREQ;

                    if(_GWQRYBankAccountREQ == null)
                    {
                        _GWQRYBankAccountREQ = new GWQRYBankAccountREQ();

                        if(_GWQRYBankAccountREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYBankAccountREQ(_GWQRYBankAccountREQ);
                }
                return true;

                // GWQRYBankAccountANS.MSGCODE: reuses msg if it is a GWQRYBankAccountANS, else
                // decodes a new one from buff at index. OnGWQRYBankAccountANS runs only when that
                // read returns more than zero.
                case GWQRYBankAccountANS.MSGCODE:
                {
                    GWQRYBankAccountANS _GWQRYBankAccountANS = msg as GWQRYBankAccountANS;

                    if(_GWQRYBankAccountANS == null)
                    {
                        _GWQRYBankAccountANS = new GWQRYBankAccountANS();

                        if(_GWQRYBankAccountANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYBankAccountANS(_GWQRYBankAccountANS);
                }
                return true;

                // Matches GWQRYRegistrationREQ.MSGCODE and calls OnGWQRYRegistrationREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYRegistrationREQ.MSGCODE:
                {
                    GWQRYRegistrationREQ _GWQRYRegistrationREQ = msg as GWQRYRegistrationREQ;

                    if(_GWQRYRegistrationREQ == null)
                    {
                        _GWQRYRegistrationREQ = new GWQRYRegistrationREQ();

                        if(_GWQRYRegistrationREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYRegistrationREQ(_GWQRYRegistrationREQ);
                }
                return true;

                // GWQRYRegistrationANS.MSGCODE: reuses msg if it is a GWQRYRegistrationANS, else
                // decodes a new one from buff at index. OnGWQRYRegistrationANS runs only when that
                // read returns more than zero.
                case GWQRYRegistrationANS.MSGCODE:
                {
                    GWQRYRegistrationANS _GWQRYRegistrationANS = msg as GWQRYRegistrationANS;

                    if(_GWQRYRegistrationANS == null)
                    {
                        _GWQRYRegistrationANS = new GWQRYRegistrationANS();

                        if(_GWQRYRegistrationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYRegistrationANS(_GWQRYRegistrationANS);
                }
                return true;

                // Matches GWCHECKTradePwdREQ.MSGCODE and calls OnGWCHECKTradePwdREQ with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case GWCHECKTradePwdREQ.MSGCODE:
                {
                    GWCHECKTradePwdREQ _GWCHECKTradePwdREQ = msg as GWCHECKTradePwdREQ;

                    if(_GWCHECKTradePwdREQ == null)
                    {
                        _GWCHECKTradePwdREQ = new GWCHECKTradePwdREQ();

                        if(_GWCHECKTradePwdREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWCHECKTradePwdREQ(_GWCHECKTradePwdREQ);
                }
                return true;

                // GWCHECKAcctPwdREQ.MSGCODE: reuses msg if it is a GWCHECKAcctPwdREQ, else decodes
                // a new one from buff at index. OnGWCHECKAcctPwdREQ runs only when that read
                // returns more than zero.
                case GWCHECKAcctPwdREQ.MSGCODE:
                {
                    GWCHECKAcctPwdREQ _GWCHECKAcctPwdREQ = msg as GWCHECKAcctPwdREQ;

                    if(_GWCHECKAcctPwdREQ == null)
                    {
                        _GWCHECKAcctPwdREQ = new GWCHECKAcctPwdREQ();

                        if(_GWCHECKAcctPwdREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWCHECKAcctPwdREQ(_GWCHECKAcctPwdREQ);
                }
                return true;

                // Matches GWTradePwdANS.MSGCODE and calls OnGWTradePwdANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case GWTradePwdANS.MSGCODE:
                {
                    GWTradePwdANS _GWTradePwdANS = msg as GWTradePwdANS;

                    if(_GWTradePwdANS == null)
                    {
                        _GWTradePwdANS = new GWTradePwdANS();

                        if(_GWTradePwdANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWTradePwdANS(_GWTradePwdANS);
                }
                return true;

                // GWQRYTransJSCashREQ.MSGCODE: reuses msg if it is a GWQRYTransJSCashREQ, else
                // decodes a new one from buff at index. OnGWQRYTransJSCashREQ runs only when that
                // read returns more than zero.
                case GWQRYTransJSCashREQ.MSGCODE:
                {
                    GWQRYTransJSCashREQ _GWQRYTransJSCashREQ = msg as GWQRYTransJSCashREQ;

                    if(_GWQRYTransJSCashREQ == null)
                    {
                        _GWQRYTransJSCashREQ = new GWQRYTransJSCashREQ();

                        if(_GWQRYTransJSCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYTransJSCashREQ(_GWQRYTransJSCashREQ);
                }
                return true;

                // Matches GWQRYTransJSCashANS.MSGCODE and calls OnGWQRYTransJSCashANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYTransJSCashANS.MSGCODE:
                {
                    GWQRYTransJSCashANS _GWQRYTransJSCashANS = msg as GWQRYTransJSCashANS;

                    if(_GWQRYTransJSCashANS == null)
                    {
                        _GWQRYTransJSCashANS = new GWQRYTransJSCashANS();

                        if(_GWQRYTransJSCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYTransJSCashANS(_GWQRYTransJSCashANS);
                }
                return true;

                // GWTradeOrderREQ.MSGCODE: reuses msg if it is a GWTradeOrderREQ, else decodes a
                // new one from buff at index. OnGWTradeOrderREQ runs only when that read returns
                // more than zero.
                case GWTradeOrderREQ.MSGCODE:
                {
                    GWTradeOrderREQ _GWTradeOrderREQ = msg as GWTradeOrderREQ;

                    if(_GWTradeOrderREQ == null)
                    {
                        _GWTradeOrderREQ = new GWTradeOrderREQ();

                        if(_GWTradeOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWTradeOrderREQ(_GWTradeOrderREQ);
                }
                return true;

                // Matches GWOrderExecutionANS.MSGCODE and calls OnGWOrderExecutionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWOrderExecutionANS.MSGCODE:
                {
                    GWOrderExecutionANS _GWOrderExecutionANS = msg as GWOrderExecutionANS;

                    if(_GWOrderExecutionANS == null)
                    {
                        _GWOrderExecutionANS = new GWOrderExecutionANS();

                        if(_GWOrderExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWOrderExecutionANS(_GWOrderExecutionANS);
                }
                return true;

                // GWTRDBankTransOrderREQ.MSGCODE: reuses msg if it is a GWTRDBankTransOrderREQ,
                // else decodes a new one from buff at index. OnGWTRDBankTransOrderREQ runs only
                // when that read returns more than zero.
                case GWTRDBankTransOrderREQ.MSGCODE:
                {
                    GWTRDBankTransOrderREQ _GWTRDBankTransOrderREQ = msg as GWTRDBankTransOrderREQ;

                    if(_GWTRDBankTransOrderREQ == null)
                    {
                        _GWTRDBankTransOrderREQ = new GWTRDBankTransOrderREQ();

                        if(_GWTRDBankTransOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWTRDBankTransOrderREQ(_GWTRDBankTransOrderREQ);
                }
                return true;

                // Matches GWQRYBankTransOrderANS.MSGCODE and calls OnGWQRYBankTransOrderANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYBankTransOrderANS.MSGCODE:
                {
                    GWQRYBankTransOrderANS _GWQRYBankTransOrderANS = msg as GWQRYBankTransOrderANS;

                    if(_GWQRYBankTransOrderANS == null)
                    {
                        _GWQRYBankTransOrderANS = new GWQRYBankTransOrderANS();

                        if(_GWQRYBankTransOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYBankTransOrderANS(_GWQRYBankTransOrderANS);
                }
                return true;

                // GWBankTransSeqNo.MSGCODE: reuses msg if it is a GWBankTransSeqNo, else decodes a
                // new one from buff at index. OnGWBankTransSeqNo runs only when that read returns
                // more than zero.
                case GWBankTransSeqNo.MSGCODE:
                {
                    GWBankTransSeqNo _GWBankTransSeqNo = msg as GWBankTransSeqNo;

                    if(_GWBankTransSeqNo == null)
                    {
                        _GWBankTransSeqNo = new GWBankTransSeqNo();

                        if(_GWBankTransSeqNo.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWBankTransSeqNo(_GWBankTransSeqNo);
                }
                return true;

                // Matches GWBankTransExecutionANS.MSGCODE and calls OnGWBankTransExecutionANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWBankTransExecutionANS.MSGCODE:
                {
                    GWBankTransExecutionANS _GWBankTransExecutionANS = msg as GWBankTransExecutionANS;

                    if(_GWBankTransExecutionANS == null)
                    {
                        _GWBankTransExecutionANS = new GWBankTransExecutionANS();

                        if(_GWBankTransExecutionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWBankTransExecutionANS(_GWBankTransExecutionANS);
                }
                return true;

                // GWCreditReturnCashREQ.MSGCODE: reuses msg if it is a GWCreditReturnCashREQ, else
                // decodes a new one from buff at index. OnGWCreditReturnCashREQ runs only when
                // that read returns more than zero.
                case GWCreditReturnCashREQ.MSGCODE:
                {
                    GWCreditReturnCashREQ _GWCreditReturnCashREQ = msg as GWCreditReturnCashREQ;

                    if(_GWCreditReturnCashREQ == null)
                    {
                        _GWCreditReturnCashREQ = new GWCreditReturnCashREQ();

                        if(_GWCreditReturnCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWCreditReturnCashREQ(_GWCreditReturnCashREQ);
                }
                return true;

                // Matches GWCreditReturnCashANS.MSGCODE and calls OnGWCreditReturnCashANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWCreditReturnCashANS.MSGCODE:
                {
                    GWCreditReturnCashANS _GWCreditReturnCashANS = msg as GWCreditReturnCashANS;

                    if(_GWCreditReturnCashANS == null)
                    {
                        _GWCreditReturnCashANS = new GWCreditReturnCashANS();

                        if(_GWCreditReturnCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWCreditReturnCashANS(_GWCreditReturnCashANS);
                }
                return true;

                // GWQRYStockPositionREQ.MSGCODE: reuses msg if it is a GWQRYStockPositionREQ, else
                // decodes a new one from buff at index. OnGWQRYStockPositionREQ runs only when
                // that read returns more than zero.
                case GWQRYStockPositionREQ.MSGCODE:
                {
                    GWQRYStockPositionREQ _GWQRYStockPositionREQ = msg as GWQRYStockPositionREQ;

                    if(_GWQRYStockPositionREQ == null)
                    {
                        _GWQRYStockPositionREQ = new GWQRYStockPositionREQ();

                        if(_GWQRYStockPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYStockPositionREQ(_GWQRYStockPositionREQ);
                }
                return true;

                // Matches GWQRYStockPositionANS.MSGCODE and calls OnGWQRYStockPositionANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYStockPositionANS.MSGCODE:
                {
                    GWQRYStockPositionANS _GWQRYStockPositionANS = msg as GWQRYStockPositionANS;

                    if(_GWQRYStockPositionANS == null)
                    {
                        _GWQRYStockPositionANS = new GWQRYStockPositionANS();

                        if(_GWQRYStockPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYStockPositionANS(_GWQRYStockPositionANS);
                }
                return true;

                // GWQRYStockDeliveryOrderREQ.MSGCODE: reuses msg if it is a
                // GWQRYStockDeliveryOrderREQ, else decodes a new one from buff at index.
                // OnGWQRYStockDeliveryOrderREQ runs only when that read returns more than zero.
                case GWQRYStockDeliveryOrderREQ.MSGCODE:
                {
                    GWQRYStockDeliveryOrderREQ _GWQRYStockDeliveryOrderREQ = msg as GWQRYStockDeliveryOrderREQ;

                    if(_GWQRYStockDeliveryOrderREQ == null)
                    {
                        _GWQRYStockDeliveryOrderREQ = new GWQRYStockDeliveryOrderREQ();

                        if(_GWQRYStockDeliveryOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYStockDeliveryOrderREQ(_GWQRYStockDeliveryOrderREQ);
                }
                return true;

                // Matches GWQRYStockDeliveryOrderANS.MSGCODE and calls
                // OnGWQRYStockDeliveryOrderANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYStockDeliveryOrderANS.MSGCODE:
                {
                    GWQRYStockDeliveryOrderANS _GWQRYStockDeliveryOrderANS = msg as GWQRYStockDeliveryOrderANS;

                    if(_GWQRYStockDeliveryOrderANS == null)
                    {
                        _GWQRYStockDeliveryOrderANS = new GWQRYStockDeliveryOrderANS();

                        if(_GWQRYStockDeliveryOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYStockDeliveryOrderANS(_GWQRYStockDeliveryOrderANS);
                }
                return true;

                // GWQRYNewStkAllotInfoREQ.MSGCODE: reuses msg if it is a GWQRYNewStkAllotInfoREQ,
                // else decodes a new one from buff at index. OnGWQRYNewStkAllotInfoREQ runs only
                // when that read returns more than zero.
                case GWQRYNewStkAllotInfoREQ.MSGCODE:
                {
                    GWQRYNewStkAllotInfoREQ _GWQRYNewStkAllotInfoREQ = msg as GWQRYNewStkAllotInfoREQ;

                    if(_GWQRYNewStkAllotInfoREQ == null)
                    {
                        _GWQRYNewStkAllotInfoREQ = new GWQRYNewStkAllotInfoREQ();

                        if(_GWQRYNewStkAllotInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYNewStkAllotInfoREQ(_GWQRYNewStkAllotInfoREQ);
                }
                return true;

                // Matches GWQRYNewStkAllotInfoANS.MSGCODE and calls OnGWQRYNewStkAllotInfoANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYNewStkAllotInfoANS.MSGCODE:
                {
                    GWQRYNewStkAllotInfoANS _GWQRYNewStkAllotInfoANS = msg as GWQRYNewStkAllotInfoANS;

                    if(_GWQRYNewStkAllotInfoANS == null)
                    {
                        _GWQRYNewStkAllotInfoANS = new GWQRYNewStkAllotInfoANS();

                        if(_GWQRYNewStkAllotInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYNewStkAllotInfoANS(_GWQRYNewStkAllotInfoANS);
                }
                return true;

                // GWQRYNewStkLuchyInfoREQ.MSGCODE: reuses msg if it is a GWQRYNewStkLuchyInfoREQ,
                // else decodes a new one from buff at index. OnGWQRYNewStkLuchyInfoREQ runs only
                // when that read returns more than zero.
                case GWQRYNewStkLuchyInfoREQ.MSGCODE:
                {
                    GWQRYNewStkLuchyInfoREQ _GWQRYNewStkLuchyInfoREQ = msg as GWQRYNewStkLuchyInfoREQ;

                    if(_GWQRYNewStkLuchyInfoREQ == null)
                    {
                        _GWQRYNewStkLuchyInfoREQ = new GWQRYNewStkLuchyInfoREQ();

                        if(_GWQRYNewStkLuchyInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYNewStkLuchyInfoREQ(_GWQRYNewStkLuchyInfoREQ);
                }
                return true;

                // Matches GWQRYNewStkLuchyInfoANS.MSGCODE and calls OnGWQRYNewStkLuchyInfoANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYNewStkLuchyInfoANS.MSGCODE:
                {
                    GWQRYNewStkLuchyInfoANS _GWQRYNewStkLuchyInfoANS = msg as GWQRYNewStkLuchyInfoANS;

                    if(_GWQRYNewStkLuchyInfoANS == null)
                    {
                        _GWQRYNewStkLuchyInfoANS = new GWQRYNewStkLuchyInfoANS();

                        if(_GWQRYNewStkLuchyInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYNewStkLuchyInfoANS(_GWQRYNewStkLuchyInfoANS);
                }
                return true;

                // GWQryCreditStksREQ.MSGCODE: reuses msg if it is a GWQryCreditStksREQ, else
                // decodes a new one from buff at index. OnGWQryCreditStksREQ runs only when that
                // read returns more than zero.
                case GWQryCreditStksREQ.MSGCODE:
                {
                    GWQryCreditStksREQ _GWQryCreditStksREQ = msg as GWQryCreditStksREQ;

                    if(_GWQryCreditStksREQ == null)
                    {
                        _GWQryCreditStksREQ = new GWQryCreditStksREQ();

                        if(_GWQryCreditStksREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQryCreditStksREQ(_GWQryCreditStksREQ);
                }
                return true;

                // Matches GWQryCreditStksANS.MSGCODE and calls OnGWQryCreditStksANS with msg when
                // msg has that type, or with a fresh instance read from buff at index. Returns
                // false on a non-positive read.
                case GWQryCreditStksANS.MSGCODE:
                {
                    GWQryCreditStksANS _GWQryCreditStksANS = msg as GWQryCreditStksANS;

                    if(_GWQryCreditStksANS == null)
                    {
                        _GWQryCreditStksANS = new GWQryCreditStksANS();

                        if(_GWQryCreditStksANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQryCreditStksANS(_GWQryCreditStksANS);
                }
                return true;

                // GWQryCreditAssureStksREQ.MSGCODE: reuses msg if it is a
                // GWQryCreditAssureStksREQ, else decodes a new one from buff at index.
                // OnGWQryCreditAssureStksREQ runs only when that read returns more than zero.
                case GWQryCreditAssureStksREQ.MSGCODE:
                {
                    GWQryCreditAssureStksREQ _GWQryCreditAssureStksREQ = msg as GWQryCreditAssureStksREQ;

                    if(_GWQryCreditAssureStksREQ == null)
                    {
                        _GWQryCreditAssureStksREQ = new GWQryCreditAssureStksREQ();

                        if(_GWQryCreditAssureStksREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQryCreditAssureStksREQ(_GWQryCreditAssureStksREQ);
                }
                return true;

                // Matches GWQryCreditAssureStksANS.MSGCODE and calls OnGWQryCreditAssureStksANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case GWQryCreditAssureStksANS.MSGCODE:
                {
                    GWQryCreditAssureStksANS _GWQryCreditAssureStksANS = msg as GWQryCreditAssureStksANS;

                    if(_GWQryCreditAssureStksANS == null)
                    {
                        _GWQryCreditAssureStksANS = new GWQryCreditAssureStksANS();

                        if(_GWQryCreditAssureStksANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQryCreditAssureStksANS(_GWQryCreditAssureStksANS);
                }
                return true;

                // GWQRYCreditOrderDetailREQ.MSGCODE: reuses msg if it is a
                // GWQRYCreditOrderDetailREQ, else decodes a new one from buff at index.
                // OnGWQRYCreditOrderDetailREQ runs only when that read returns more than zero.
                case GWQRYCreditOrderDetailREQ.MSGCODE:
                {
                    GWQRYCreditOrderDetailREQ _GWQRYCreditOrderDetailREQ = msg as GWQRYCreditOrderDetailREQ;

                    if(_GWQRYCreditOrderDetailREQ == null)
                    {
                        _GWQRYCreditOrderDetailREQ = new GWQRYCreditOrderDetailREQ();

                        if(_GWQRYCreditOrderDetailREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCreditOrderDetailREQ(_GWQRYCreditOrderDetailREQ);
                }
                return true;

                // Matches GWQRYCreditOrderDetailANS.MSGCODE and calls OnGWQRYCreditOrderDetailANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case GWQRYCreditOrderDetailANS.MSGCODE:
                {
                    GWQRYCreditOrderDetailANS _GWQRYCreditOrderDetailANS = msg as GWQRYCreditOrderDetailANS;

                    if(_GWQRYCreditOrderDetailANS == null)
                    {
                        _GWQRYCreditOrderDetailANS = new GWQRYCreditOrderDetailANS();

                        if(_GWQRYCreditOrderDetailANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCreditOrderDetailANS(_GWQRYCreditOrderDetailANS);
                }
                return true;

                // GWQRYFutureSyncMarginREQ.MSGCODE: reuses msg if it is a
                // GWQRYFutureSyncMarginREQ, else decodes a new one from buff at index.
                // OnGWQRYFutureSyncMarginREQ runs only when that read returns more than zero.
                case GWQRYFutureSyncMarginREQ.MSGCODE:
                {
                    GWQRYFutureSyncMarginREQ _GWQRYFutureSyncMarginREQ = msg as GWQRYFutureSyncMarginREQ;

                    if(_GWQRYFutureSyncMarginREQ == null)
                    {
                        _GWQRYFutureSyncMarginREQ = new GWQRYFutureSyncMarginREQ();

                        if(_GWQRYFutureSyncMarginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureSyncMarginREQ(_GWQRYFutureSyncMarginREQ);
                }
                return true;

                // Matches GWQRYFutureSyncMarginANS.MSGCODE and calls OnGWQRYFutureSyncMarginANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case GWQRYFutureSyncMarginANS.MSGCODE:
                {
                    GWQRYFutureSyncMarginANS _GWQRYFutureSyncMarginANS = msg as GWQRYFutureSyncMarginANS;

                    if(_GWQRYFutureSyncMarginANS == null)
                    {
                        _GWQRYFutureSyncMarginANS = new GWQRYFutureSyncMarginANS();

                        if(_GWQRYFutureSyncMarginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureSyncMarginANS(_GWQRYFutureSyncMarginANS);
                }
                return true;

                // GWQRYFutureSyncCommisionREQ.MSGCODE: reuses msg if it is a
                // GWQRYFutureSyncCommisionREQ, else decodes a new one from buff at index.
                // OnGWQRYFutureSyncCommisionREQ runs only when that read returns more than zero.
                case GWQRYFutureSyncCommisionREQ.MSGCODE:
                {
                    GWQRYFutureSyncCommisionREQ _GWQRYFutureSyncCommisionREQ = msg as GWQRYFutureSyncCommisionREQ;

                    if(_GWQRYFutureSyncCommisionREQ == null)
                    {
                        _GWQRYFutureSyncCommisionREQ = new GWQRYFutureSyncCommisionREQ();

                        if(_GWQRYFutureSyncCommisionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureSyncCommisionREQ(_GWQRYFutureSyncCommisionREQ);
                }
                return true;

                // Matches GWQRYFutureSyncCommisionANS.MSGCODE and calls
                // OnGWQRYFutureSyncCommisionANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYFutureSyncCommisionANS.MSGCODE:
                {
                    GWQRYFutureSyncCommisionANS _GWQRYFutureSyncCommisionANS = msg as GWQRYFutureSyncCommisionANS;

                    if(_GWQRYFutureSyncCommisionANS == null)
                    {
                        _GWQRYFutureSyncCommisionANS = new GWQRYFutureSyncCommisionANS();

                        if(_GWQRYFutureSyncCommisionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureSyncCommisionANS(_GWQRYFutureSyncCommisionANS);
                }
                return true;

                // GWQRYAccountFetchUsableAmtREQ.MSGCODE: reuses msg if it is a
                // GWQRYAccountFetchUsableAmtREQ, else decodes a new one from buff at index.
                // OnGWQRYAccountFetchUsableAmtREQ runs only when that read returns more than zero.
                case GWQRYAccountFetchUsableAmtREQ.MSGCODE:
                {
                    GWQRYAccountFetchUsableAmtREQ _GWQRYAccountFetchUsableAmtREQ = msg as GWQRYAccountFetchUsableAmtREQ;

                    if(_GWQRYAccountFetchUsableAmtREQ == null)
                    {
                        _GWQRYAccountFetchUsableAmtREQ = new GWQRYAccountFetchUsableAmtREQ();

                        if(_GWQRYAccountFetchUsableAmtREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountFetchUsableAmtREQ(_GWQRYAccountFetchUsableAmtREQ);
                }
                return true;

                // Matches GWQRYAccountFetchUsableAmtANS.MSGCODE and calls
                // OnGWQRYAccountFetchUsableAmtANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYAccountFetchUsableAmtANS.MSGCODE:
                {
                    GWQRYAccountFetchUsableAmtANS _GWQRYAccountFetchUsableAmtANS = msg as GWQRYAccountFetchUsableAmtANS;

                    if(_GWQRYAccountFetchUsableAmtANS == null)
                    {
                        _GWQRYAccountFetchUsableAmtANS = new GWQRYAccountFetchUsableAmtANS();

                        if(_GWQRYAccountFetchUsableAmtANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountFetchUsableAmtANS(_GWQRYAccountFetchUsableAmtANS);
                }
                return true;

                // GWQRYFuturePositionREQ.MSGCODE: reuses msg if it is a GWQRYFuturePositionREQ,
                // else decodes a new one from buff at index. OnGWQRYFuturePositionREQ runs only
                // when that read returns more than zero.
                case GWQRYFuturePositionREQ.MSGCODE:
                {
                    GWQRYFuturePositionREQ _GWQRYFuturePositionREQ = msg as GWQRYFuturePositionREQ;

                    if(_GWQRYFuturePositionREQ == null)
                    {
                        _GWQRYFuturePositionREQ = new GWQRYFuturePositionREQ();

                        if(_GWQRYFuturePositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFuturePositionREQ(_GWQRYFuturePositionREQ);
                }
                return true;

                // Matches GWQRYFuturePositionANS.MSGCODE and calls OnGWQRYFuturePositionANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYFuturePositionANS.MSGCODE:
                {
                    GWQRYFuturePositionANS _GWQRYFuturePositionANS = msg as GWQRYFuturePositionANS;

                    if(_GWQRYFuturePositionANS == null)
                    {
                        _GWQRYFuturePositionANS = new GWQRYFuturePositionANS();

                        if(_GWQRYFuturePositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFuturePositionANS(_GWQRYFuturePositionANS);
                }
                return true;

                // GWQRYFuturePositionDetailREQ.MSGCODE: reuses msg if it is a
                // GWQRYFuturePositionDetailREQ, else decodes a new one from buff at index.
                // OnGWQRYFuturePositionDetailREQ runs only when that read returns more than zero.
                case GWQRYFuturePositionDetailREQ.MSGCODE:
                {
                    GWQRYFuturePositionDetailREQ _GWQRYFuturePositionDetailREQ = msg as GWQRYFuturePositionDetailREQ;

                    if(_GWQRYFuturePositionDetailREQ == null)
                    {
                        _GWQRYFuturePositionDetailREQ = new GWQRYFuturePositionDetailREQ();

                        if(_GWQRYFuturePositionDetailREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFuturePositionDetailREQ(_GWQRYFuturePositionDetailREQ);
                }
                return true;

                // Matches GWQRYFuturePositionDetailANS.MSGCODE and calls
                // OnGWQRYFuturePositionDetailANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYFuturePositionDetailANS.MSGCODE:
                {
                    GWQRYFuturePositionDetailANS _GWQRYFuturePositionDetailANS = msg as GWQRYFuturePositionDetailANS;

                    if(_GWQRYFuturePositionDetailANS == null)
                    {
                        _GWQRYFuturePositionDetailANS = new GWQRYFuturePositionDetailANS();

                        if(_GWQRYFuturePositionDetailANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFuturePositionDetailANS(_GWQRYFuturePositionDetailANS);
                }
                return true;

                // GWQRYFutureDeliveryOrderREQ.MSGCODE: reuses msg if it is a
                // GWQRYFutureDeliveryOrderREQ, else decodes a new one from buff at index.
                // OnGWQRYFutureDeliveryOrderREQ runs only when that read returns more than zero.
                case GWQRYFutureDeliveryOrderREQ.MSGCODE:
                {
                    GWQRYFutureDeliveryOrderREQ _GWQRYFutureDeliveryOrderREQ = msg as GWQRYFutureDeliveryOrderREQ;

                    if(_GWQRYFutureDeliveryOrderREQ == null)
                    {
                        _GWQRYFutureDeliveryOrderREQ = new GWQRYFutureDeliveryOrderREQ();

                        if(_GWQRYFutureDeliveryOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureDeliveryOrderREQ(_GWQRYFutureDeliveryOrderREQ);
                }
                return true;

                // Matches GWQRYFutureDeliveryOrderANS.MSGCODE and calls
                // OnGWQRYFutureDeliveryOrderANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYFutureDeliveryOrderANS.MSGCODE:
                {
                    GWQRYFutureDeliveryOrderANS _GWQRYFutureDeliveryOrderANS = msg as GWQRYFutureDeliveryOrderANS;

                    if(_GWQRYFutureDeliveryOrderANS == null)
                    {
                        _GWQRYFutureDeliveryOrderANS = new GWQRYFutureDeliveryOrderANS();

                        if(_GWQRYFutureDeliveryOrderANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYFutureDeliveryOrderANS(_GWQRYFutureDeliveryOrderANS);
                }
                return true;

                // GWQRYAccountAssetREQ.MSGCODE: reuses msg if it is a GWQRYAccountAssetREQ, else
                // decodes a new one from buff at index. OnGWQRYAccountAssetREQ runs only when that
                // read returns more than zero.
                case GWQRYAccountAssetREQ.MSGCODE:
                {
                    GWQRYAccountAssetREQ _GWQRYAccountAssetREQ = msg as GWQRYAccountAssetREQ;

                    if(_GWQRYAccountAssetREQ == null)
                    {
                        _GWQRYAccountAssetREQ = new GWQRYAccountAssetREQ();

                        if(_GWQRYAccountAssetREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountAssetREQ(_GWQRYAccountAssetREQ);
                }
                return true;

                // Matches GWQRYAccountAssetANS.MSGCODE and calls OnGWQRYAccountAssetANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYAccountAssetANS.MSGCODE:
                {
                    GWQRYAccountAssetANS _GWQRYAccountAssetANS = msg as GWQRYAccountAssetANS;

                    if(_GWQRYAccountAssetANS == null)
                    {
                        _GWQRYAccountAssetANS = new GWQRYAccountAssetANS();

                        if(_GWQRYAccountAssetANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountAssetANS(_GWQRYAccountAssetANS);
                }
                return true;

                // GWQRYCreditAssetREQ.MSGCODE: reuses msg if it is a GWQRYCreditAssetREQ, else
                // decodes a new one from buff at index. OnGWQRYCreditAssetREQ runs only when that
                // read returns more than zero.
                case GWQRYCreditAssetREQ.MSGCODE:
                {
                    GWQRYCreditAssetREQ _GWQRYCreditAssetREQ = msg as GWQRYCreditAssetREQ;

                    if(_GWQRYCreditAssetREQ == null)
                    {
                        _GWQRYCreditAssetREQ = new GWQRYCreditAssetREQ();

                        if(_GWQRYCreditAssetREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCreditAssetREQ(_GWQRYCreditAssetREQ);
                }
                return true;

                // Matches GWQRYCreditAssetANS.MSGCODE and calls OnGWQRYCreditAssetANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYCreditAssetANS.MSGCODE:
                {
                    GWQRYCreditAssetANS _GWQRYCreditAssetANS = msg as GWQRYCreditAssetANS;

                    if(_GWQRYCreditAssetANS == null)
                    {
                        _GWQRYCreditAssetANS = new GWQRYCreditAssetANS();

                        if(_GWQRYCreditAssetANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCreditAssetANS(_GWQRYCreditAssetANS);
                }
                return true;

                // GWQRYAccountCashLogREQ.MSGCODE: reuses msg if it is a GWQRYAccountCashLogREQ,
                // else decodes a new one from buff at index. OnGWQRYAccountCashLogREQ runs only
                // when that read returns more than zero.
                case GWQRYAccountCashLogREQ.MSGCODE:
                {
                    GWQRYAccountCashLogREQ _GWQRYAccountCashLogREQ = msg as GWQRYAccountCashLogREQ;

                    if(_GWQRYAccountCashLogREQ == null)
                    {
                        _GWQRYAccountCashLogREQ = new GWQRYAccountCashLogREQ();

                        if(_GWQRYAccountCashLogREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountCashLogREQ(_GWQRYAccountCashLogREQ);
                }
                return true;

                // Matches GWQRYAccountCashLogANS.MSGCODE and calls OnGWQRYAccountCashLogANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYAccountCashLogANS.MSGCODE:
                {
                    GWQRYAccountCashLogANS _GWQRYAccountCashLogANS = msg as GWQRYAccountCashLogANS;

                    if(_GWQRYAccountCashLogANS == null)
                    {
                        _GWQRYAccountCashLogANS = new GWQRYAccountCashLogANS();

                        if(_GWQRYAccountCashLogANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYAccountCashLogANS(_GWQRYAccountCashLogANS);
                }
                return true;

                // GWQRYHisAccountCashLogREQ.MSGCODE: reuses msg if it is a
                // GWQRYHisAccountCashLogREQ, else decodes a new one from buff at index.
                // OnGWQRYHisAccountCashLogREQ runs only when that read returns more than zero.
                case GWQRYHisAccountCashLogREQ.MSGCODE:
                {
                    GWQRYHisAccountCashLogREQ _GWQRYHisAccountCashLogREQ = msg as GWQRYHisAccountCashLogREQ;

                    if(_GWQRYHisAccountCashLogREQ == null)
                    {
                        _GWQRYHisAccountCashLogREQ = new GWQRYHisAccountCashLogREQ();

                        if(_GWQRYHisAccountCashLogREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYHisAccountCashLogREQ(_GWQRYHisAccountCashLogREQ);
                }
                return true;

                // Matches GWQRYHisAccountCashLogANS.MSGCODE and calls OnGWQRYHisAccountCashLogANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case GWQRYHisAccountCashLogANS.MSGCODE:
                {
                    GWQRYHisAccountCashLogANS _GWQRYHisAccountCashLogANS = msg as GWQRYHisAccountCashLogANS;

                    if(_GWQRYHisAccountCashLogANS == null)
                    {
                        _GWQRYHisAccountCashLogANS = new GWQRYHisAccountCashLogANS();

                        if(_GWQRYHisAccountCashLogANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYHisAccountCashLogANS(_GWQRYHisAccountCashLogANS);
                }
                return true;

                // GWQRYOptionStockPositionREQ.MSGCODE: reuses msg if it is a
                // GWQRYOptionStockPositionREQ, else decodes a new one from buff at index.
                // OnGWQRYOptionStockPositionREQ runs only when that read returns more than zero.
                case GWQRYOptionStockPositionREQ.MSGCODE:
                {
                    GWQRYOptionStockPositionREQ _GWQRYOptionStockPositionREQ = msg as GWQRYOptionStockPositionREQ;

                    if(_GWQRYOptionStockPositionREQ == null)
                    {
                        _GWQRYOptionStockPositionREQ = new GWQRYOptionStockPositionREQ();

                        if(_GWQRYOptionStockPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYOptionStockPositionREQ(_GWQRYOptionStockPositionREQ);
                }
                return true;

                // Matches GWQRYOptionStockPositionANS.MSGCODE and calls
                // OnGWQRYOptionStockPositionANS with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case GWQRYOptionStockPositionANS.MSGCODE:
                {
                    GWQRYOptionStockPositionANS _GWQRYOptionStockPositionANS = msg as GWQRYOptionStockPositionANS;

                    if(_GWQRYOptionStockPositionANS == null)
                    {
                        _GWQRYOptionStockPositionANS = new GWQRYOptionStockPositionANS();

                        if(_GWQRYOptionStockPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYOptionStockPositionANS(_GWQRYOptionStockPositionANS);
                }
                return true;

                // GWQRYCommonQueryREQ.MSGCODE: reuses msg if it is a GWQRYCommonQueryREQ, else
                // decodes a new one from buff at index. OnGWQRYCommonQueryREQ runs only when that
                // read returns more than zero.
                case GWQRYCommonQueryREQ.MSGCODE:
                {
                    GWQRYCommonQueryREQ _GWQRYCommonQueryREQ = msg as GWQRYCommonQueryREQ;

                    if(_GWQRYCommonQueryREQ == null)
                    {
                        _GWQRYCommonQueryREQ = new GWQRYCommonQueryREQ();

                        if(_GWQRYCommonQueryREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCommonQueryREQ(_GWQRYCommonQueryREQ);
                }
                return true;

                // Matches GWQRYCommonQueryANS.MSGCODE and calls OnGWQRYCommonQueryANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYCommonQueryANS.MSGCODE:
                {
                    GWQRYCommonQueryANS _GWQRYCommonQueryANS = msg as GWQRYCommonQueryANS;

                    if(_GWQRYCommonQueryANS == null)
                    {
                        _GWQRYCommonQueryANS = new GWQRYCommonQueryANS();

                        if(_GWQRYCommonQueryANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYCommonQueryANS(_GWQRYCommonQueryANS);
                }
                return true;

                // GWQRYReturnSwapFundREQ.MSGCODE: reuses msg if it is a GWQRYReturnSwapFundREQ,
                // else decodes a new one from buff at index. OnGWQRYReturnSwapFundREQ runs only
                // when that read returns more than zero.
                case GWQRYReturnSwapFundREQ.MSGCODE:
                {
                    GWQRYReturnSwapFundREQ _GWQRYReturnSwapFundREQ = msg as GWQRYReturnSwapFundREQ;

                    if(_GWQRYReturnSwapFundREQ == null)
                    {
                        _GWQRYReturnSwapFundREQ = new GWQRYReturnSwapFundREQ();

                        if(_GWQRYReturnSwapFundREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYReturnSwapFundREQ(_GWQRYReturnSwapFundREQ);
                }
                return true;

                // Matches GWQRYReturnSwapFundANS.MSGCODE and calls OnGWQRYReturnSwapFundANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYReturnSwapFundANS.MSGCODE:
                {
                    GWQRYReturnSwapFundANS _GWQRYReturnSwapFundANS = msg as GWQRYReturnSwapFundANS;

                    if(_GWQRYReturnSwapFundANS == null)
                    {
                        _GWQRYReturnSwapFundANS = new GWQRYReturnSwapFundANS();

                        if(_GWQRYReturnSwapFundANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYReturnSwapFundANS(_GWQRYReturnSwapFundANS);
                }
                return true;

                // GWOptIdLoginREQ.MSGCODE: reuses msg if it is a GWOptIdLoginREQ, else decodes a
                // new one from buff at index. OnGWOptIdLoginREQ runs only when that read returns
                // more than zero.
                case GWOptIdLoginREQ.MSGCODE:
                {
                    GWOptIdLoginREQ _GWOptIdLoginREQ = msg as GWOptIdLoginREQ;

                    if(_GWOptIdLoginREQ == null)
                    {
                        _GWOptIdLoginREQ = new GWOptIdLoginREQ();

                        if(_GWOptIdLoginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWOptIdLoginREQ(_GWOptIdLoginREQ);
                }
                return true;

                // Matches GWOptIdLoginANS.MSGCODE and calls OnGWOptIdLoginANS with msg when msg
                // has that type, or with a fresh instance read from buff at index. Returns false
                // on a non-positive read.
                case GWOptIdLoginANS.MSGCODE:
                {
                    GWOptIdLoginANS _GWOptIdLoginANS = msg as GWOptIdLoginANS;

                    if(_GWOptIdLoginANS == null)
                    {
                        _GWOptIdLoginANS = new GWOptIdLoginANS();

                        if(_GWOptIdLoginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWOptIdLoginANS(_GWOptIdLoginANS);
                }
                return true;

                // GWQRYSplitLOFPositionREQ.MSGCODE: reuses msg if it is a
                // GWQRYSplitLOFPositionREQ, else decodes a new one from buff at index.
                // OnGWQRYSplitLOFPositionREQ runs only when that read returns more than zero.
                case GWQRYSplitLOFPositionREQ.MSGCODE:
                {
                    GWQRYSplitLOFPositionREQ _GWQRYSplitLOFPositionREQ = msg as GWQRYSplitLOFPositionREQ;

                    if(_GWQRYSplitLOFPositionREQ == null)
                    {
                        _GWQRYSplitLOFPositionREQ = new GWQRYSplitLOFPositionREQ();

                        if(_GWQRYSplitLOFPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYSplitLOFPositionREQ(_GWQRYSplitLOFPositionREQ);
                }
                return true;

                // Matches GWQRYSplitLOFPositionANS.MSGCODE and calls OnGWQRYSplitLOFPositionANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case GWQRYSplitLOFPositionANS.MSGCODE:
                {
                    GWQRYSplitLOFPositionANS _GWQRYSplitLOFPositionANS = msg as GWQRYSplitLOFPositionANS;

                    if(_GWQRYSplitLOFPositionANS == null)
                    {
                        _GWQRYSplitLOFPositionANS = new GWQRYSplitLOFPositionANS();

                        if(_GWQRYSplitLOFPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYSplitLOFPositionANS(_GWQRYSplitLOFPositionANS);
                }
                return true;

                // GWQRYSplitMainFundREQ.MSGCODE: reuses msg if it is a GWQRYSplitMainFundREQ, else
                // decodes a new one from buff at index. OnGWQRYSplitMainFundREQ runs only when
                // that read returns more than zero.
                case GWQRYSplitMainFundREQ.MSGCODE:
                {
                    GWQRYSplitMainFundREQ _GWQRYSplitMainFundREQ = msg as GWQRYSplitMainFundREQ;

                    if(_GWQRYSplitMainFundREQ == null)
                    {
                        _GWQRYSplitMainFundREQ = new GWQRYSplitMainFundREQ();

                        if(_GWQRYSplitMainFundREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYSplitMainFundREQ(_GWQRYSplitMainFundREQ);
                }
                return true;

                // Matches GWQRYSplitMainFundANS.MSGCODE and calls OnGWQRYSplitMainFundANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYSplitMainFundANS.MSGCODE:
                {
                    GWQRYSplitMainFundANS _GWQRYSplitMainFundANS = msg as GWQRYSplitMainFundANS;

                    if(_GWQRYSplitMainFundANS == null)
                    {
                        _GWQRYSplitMainFundANS = new GWQRYSplitMainFundANS();

                        if(_GWQRYSplitMainFundANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYSplitMainFundANS(_GWQRYSplitMainFundANS);
                }
                return true;

                // GWQRYLOFSplitMergeParamsInfoREQ.MSGCODE: reuses msg if it is a
                // GWQRYLOFSplitMergeParamsInfoREQ, else decodes a new one from buff at index.
                // OnGWQRYLOFSplitMergeParamsInfoREQ runs only when that read returns more than
                // zero.
                case GWQRYLOFSplitMergeParamsInfoREQ.MSGCODE:
                {
                    GWQRYLOFSplitMergeParamsInfoREQ _GWQRYLOFSplitMergeParamsInfoREQ = msg as GWQRYLOFSplitMergeParamsInfoREQ;

                    if(_GWQRYLOFSplitMergeParamsInfoREQ == null)
                    {
                        _GWQRYLOFSplitMergeParamsInfoREQ = new GWQRYLOFSplitMergeParamsInfoREQ();

                        if(_GWQRYLOFSplitMergeParamsInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYLOFSplitMergeParamsInfoREQ(_GWQRYLOFSplitMergeParamsInfoREQ);
                }
                return true;

                // Matches GWQRYLOFSplitMergeParamsInfoANS.MSGCODE and calls
                // OnGWQRYLOFSplitMergeParamsInfoANS with msg when msg has that type, or with a
                // fresh instance read from buff at index. Returns false on a non-positive read.
                case GWQRYLOFSplitMergeParamsInfoANS.MSGCODE:
                {
                    GWQRYLOFSplitMergeParamsInfoANS _GWQRYLOFSplitMergeParamsInfoANS = msg as GWQRYLOFSplitMergeParamsInfoANS;

                    if(_GWQRYLOFSplitMergeParamsInfoANS == null)
                    {
                        _GWQRYLOFSplitMergeParamsInfoANS = new GWQRYLOFSplitMergeParamsInfoANS();

                        if(_GWQRYLOFSplitMergeParamsInfoANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYLOFSplitMergeParamsInfoANS(_GWQRYLOFSplitMergeParamsInfoANS);
                }
                return true;

                // GWQRYLOFSplitQtyREQ.MSGCODE: reuses msg if it is a GWQRYLOFSplitQtyREQ, else
                // decodes a new one from buff at index. OnGWQRYLOFSplitQtyREQ runs only when that
                // read returns more than zero.
                case GWQRYLOFSplitQtyREQ.MSGCODE:
                {
                    GWQRYLOFSplitQtyREQ _GWQRYLOFSplitQtyREQ = msg as GWQRYLOFSplitQtyREQ;

                    if(_GWQRYLOFSplitQtyREQ == null)
                    {
                        _GWQRYLOFSplitQtyREQ = new GWQRYLOFSplitQtyREQ();

                        if(_GWQRYLOFSplitQtyREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYLOFSplitQtyREQ(_GWQRYLOFSplitQtyREQ);
                }
                return true;

                // Matches GWQRYLOFSplitQtyANS.MSGCODE and calls OnGWQRYLOFSplitQtyANS with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWQRYLOFSplitQtyANS.MSGCODE:
                {
                    GWQRYLOFSplitQtyANS _GWQRYLOFSplitQtyANS = msg as GWQRYLOFSplitQtyANS;

                    if(_GWQRYLOFSplitQtyANS == null)
                    {
                        _GWQRYLOFSplitQtyANS = new GWQRYLOFSplitQtyANS();

                        if(_GWQRYLOFSplitQtyANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWQRYLOFSplitQtyANS(_GWQRYLOFSplitQtyANS);
                }
                return true;

                // PhoneOpenLoginClientREQ.MSGCODE: reuses msg if it is a PhoneOpenLoginClientREQ,
                // else decodes a new one from buff at index. OnPhoneOpenLoginClientREQ runs only
                // when that read returns more than zero.
                case PhoneOpenLoginClientREQ.MSGCODE:
                {
                    PhoneOpenLoginClientREQ _PhoneOpenLoginClientREQ = msg as PhoneOpenLoginClientREQ;

                    if(_PhoneOpenLoginClientREQ == null)
                    {
                        _PhoneOpenLoginClientREQ = new PhoneOpenLoginClientREQ();

                        if(_PhoneOpenLoginClientREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneOpenLoginClientREQ(_PhoneOpenLoginClientREQ);
                }
                return true;

                // Matches PhoneOpenLoginClientANS.MSGCODE and calls OnPhoneOpenLoginClientANS with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case PhoneOpenLoginClientANS.MSGCODE:
                {
                    PhoneOpenLoginClientANS _PhoneOpenLoginClientANS = msg as PhoneOpenLoginClientANS;

                    if(_PhoneOpenLoginClientANS == null)
                    {
                        _PhoneOpenLoginClientANS = new PhoneOpenLoginClientANS();

                        if(_PhoneOpenLoginClientANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneOpenLoginClientANS(_PhoneOpenLoginClientANS);
                }
                return true;

                // PhoneLoginREQ.MSGCODE: reuses msg if it is a PhoneLoginREQ, else decodes a new
                // one from buff at index. OnPhoneLoginREQ runs only when that read returns more
                // than zero.
                case PhoneLoginREQ.MSGCODE:
                {
                    PhoneLoginREQ _PhoneLoginREQ = msg as PhoneLoginREQ;

                    if(_PhoneLoginREQ == null)
                    {
                        _PhoneLoginREQ = new PhoneLoginREQ();

                        if(_PhoneLoginREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneLoginREQ(_PhoneLoginREQ);
                }
                return true;

                // Matches PhoneLoginANS.MSGCODE and calls OnPhoneLoginANS with msg when msg has
                // that type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case PhoneLoginANS.MSGCODE:
                {
                    PhoneLoginANS _PhoneLoginANS = msg as PhoneLoginANS;

                    if(_PhoneLoginANS == null)
                    {
                        _PhoneLoginANS = new PhoneLoginANS();

                        if(_PhoneLoginANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneLoginANS(_PhoneLoginANS);
                }
                return true;

                // PhoneQryStockAcctAssetREQ.MSGCODE: reuses msg if it is a
                // PhoneQryStockAcctAssetREQ, else decodes a new one from buff at index.
                // OnPhoneQryStockAcctAssetREQ runs only when that read returns more than zero.
                case PhoneQryStockAcctAssetREQ.MSGCODE:
                {
                    PhoneQryStockAcctAssetREQ _PhoneQryStockAcctAssetREQ = msg as PhoneQryStockAcctAssetREQ;

                    if(_PhoneQryStockAcctAssetREQ == null)
                    {
                        _PhoneQryStockAcctAssetREQ = new PhoneQryStockAcctAssetREQ();

                        if(_PhoneQryStockAcctAssetREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryStockAcctAssetREQ(_PhoneQryStockAcctAssetREQ);
                }
                return true;

                // Matches PhoneQryStockAcctAssetANS.MSGCODE and calls OnPhoneQryStockAcctAssetANS
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case PhoneQryStockAcctAssetANS.MSGCODE:
                {
                    PhoneQryStockAcctAssetANS _PhoneQryStockAcctAssetANS = msg as PhoneQryStockAcctAssetANS;

                    if(_PhoneQryStockAcctAssetANS == null)
                    {
                        _PhoneQryStockAcctAssetANS = new PhoneQryStockAcctAssetANS();

                        if(_PhoneQryStockAcctAssetANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryStockAcctAssetANS(_PhoneQryStockAcctAssetANS);
                }
                return true;

                // PhoneTRDCancelOrderREQ.MSGCODE: reuses msg if it is a PhoneTRDCancelOrderREQ,
                // else decodes a new one from buff at index. OnPhoneTRDCancelOrderREQ runs only
                // when that read returns more than zero.
                case PhoneTRDCancelOrderREQ.MSGCODE:
                {
                    PhoneTRDCancelOrderREQ _PhoneTRDCancelOrderREQ = msg as PhoneTRDCancelOrderREQ;

                    if(_PhoneTRDCancelOrderREQ == null)
                    {
                        _PhoneTRDCancelOrderREQ = new PhoneTRDCancelOrderREQ();

                        if(_PhoneTRDCancelOrderREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneTRDCancelOrderREQ(_PhoneTRDCancelOrderREQ);
                }
                return true;

                // Matches PhoneQryQuotationREQ.MSGCODE and calls OnPhoneQryQuotationREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case PhoneQryQuotationREQ.MSGCODE:
                {
                    PhoneQryQuotationREQ _PhoneQryQuotationREQ = msg as PhoneQryQuotationREQ;

                    if(_PhoneQryQuotationREQ == null)
                    {
                        _PhoneQryQuotationREQ = new PhoneQryQuotationREQ();

                        if(_PhoneQryQuotationREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryQuotationREQ(_PhoneQryQuotationREQ);
                }
                return true;

                // PhoneQryQuotationANS.MSGCODE: reuses msg if it is a PhoneQryQuotationANS, else
                // decodes a new one from buff at index. OnPhoneQryQuotationANS runs only when that
                // read returns more than zero.
                case PhoneQryQuotationANS.MSGCODE:
                {
                    PhoneQryQuotationANS _PhoneQryQuotationANS = msg as PhoneQryQuotationANS;

                    if(_PhoneQryQuotationANS == null)
                    {
                        _PhoneQryQuotationANS = new PhoneQryQuotationANS();

                        if(_PhoneQryQuotationANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryQuotationANS(_PhoneQryQuotationANS);
                }
                return true;

                // Matches PhoneQryStockPositionREQ.MSGCODE and calls OnPhoneQryStockPositionREQ
                // with msg when msg has that type, or with a fresh instance read from buff at
                // index. Returns false on a non-positive read.
                case PhoneQryStockPositionREQ.MSGCODE:
                {
                    PhoneQryStockPositionREQ _PhoneQryStockPositionREQ = msg as PhoneQryStockPositionREQ;

                    if(_PhoneQryStockPositionREQ == null)
                    {
                        _PhoneQryStockPositionREQ = new PhoneQryStockPositionREQ();

                        if(_PhoneQryStockPositionREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryStockPositionREQ(_PhoneQryStockPositionREQ);
                }
                return true;

                // PhoneQryStockPositionANS.MSGCODE: reuses msg if it is a
                // PhoneQryStockPositionANS, else decodes a new one from buff at index.
                // OnPhoneQryStockPositionANS runs only when that read returns more than zero.
                case PhoneQryStockPositionANS.MSGCODE:
                {
                    PhoneQryStockPositionANS _PhoneQryStockPositionANS = msg as PhoneQryStockPositionANS;

                    if(_PhoneQryStockPositionANS == null)
                    {
                        _PhoneQryStockPositionANS = new PhoneQryStockPositionANS();

                        if(_PhoneQryStockPositionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnPhoneQryStockPositionANS(_PhoneQryStockPositionANS);
                }
                return true;

                // Matches GWPhoneOpenUniteAcctREQ.MSGCODE and calls OnGWPhoneOpenUniteAcctREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWPhoneOpenUniteAcctREQ.MSGCODE:
                {
                    GWPhoneOpenUniteAcctREQ _GWPhoneOpenUniteAcctREQ = msg as GWPhoneOpenUniteAcctREQ;

                    if(_GWPhoneOpenUniteAcctREQ == null)
                    {
                        _GWPhoneOpenUniteAcctREQ = new GWPhoneOpenUniteAcctREQ();

                        if(_GWPhoneOpenUniteAcctREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWPhoneOpenUniteAcctREQ(_GWPhoneOpenUniteAcctREQ);
                }
                return true;

                // GWPhoneOpenUniteAcctANS.MSGCODE: reuses msg if it is a GWPhoneOpenUniteAcctANS,
                // else decodes a new one from buff at index. OnGWPhoneOpenUniteAcctANS runs only
                // when that read returns more than zero.
                case GWPhoneOpenUniteAcctANS.MSGCODE:
                {
                    GWPhoneOpenUniteAcctANS _GWPhoneOpenUniteAcctANS = msg as GWPhoneOpenUniteAcctANS;

                    if(_GWPhoneOpenUniteAcctANS == null)
                    {
                        _GWPhoneOpenUniteAcctANS = new GWPhoneOpenUniteAcctANS();

                        if(_GWPhoneOpenUniteAcctANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWPhoneOpenUniteAcctANS(_GWPhoneOpenUniteAcctANS);
                }
                return true;

                // Matches GWPhoneSaveFetchCashREQ.MSGCODE and calls OnGWPhoneSaveFetchCashREQ with
                // msg when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case GWPhoneSaveFetchCashREQ.MSGCODE:
                {
                    GWPhoneSaveFetchCashREQ _GWPhoneSaveFetchCashREQ = msg as GWPhoneSaveFetchCashREQ;

                    if(_GWPhoneSaveFetchCashREQ == null)
                    {
                        _GWPhoneSaveFetchCashREQ = new GWPhoneSaveFetchCashREQ();

                        if(_GWPhoneSaveFetchCashREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWPhoneSaveFetchCashREQ(_GWPhoneSaveFetchCashREQ);
                }
                return true;

                // GWPhoneSaveFetchCashANS.MSGCODE: reuses msg if it is a GWPhoneSaveFetchCashANS,
                // else decodes a new one from buff at index. OnGWPhoneSaveFetchCashANS runs only
                // when that read returns more than zero.
                case GWPhoneSaveFetchCashANS.MSGCODE:
                {
                    GWPhoneSaveFetchCashANS _GWPhoneSaveFetchCashANS = msg as GWPhoneSaveFetchCashANS;

                    if(_GWPhoneSaveFetchCashANS == null)
                    {
                        _GWPhoneSaveFetchCashANS = new GWPhoneSaveFetchCashANS();

                        if(_GWPhoneSaveFetchCashANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnGWPhoneSaveFetchCashANS(_GWPhoneSaveFetchCashANS);
                }
                return true;

                // Matches NotifyThirdSystemInfoInitREQ.MSGCODE and calls
                // OnNotifyThirdSystemInfoInitREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case NotifyThirdSystemInfoInitREQ.MSGCODE:
                {
                    NotifyThirdSystemInfoInitREQ _NotifyThirdSystemInfoInitREQ = msg as NotifyThirdSystemInfoInitREQ;

                    if(_NotifyThirdSystemInfoInitREQ == null)
                    {
                        _NotifyThirdSystemInfoInitREQ = new NotifyThirdSystemInfoInitREQ();

                        if(_NotifyThirdSystemInfoInitREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyThirdSystemInfoInitREQ(_NotifyThirdSystemInfoInitREQ);
                }
                return true;

                // NotifyInternalNextDayREQ.MSGCODE: reuses msg if it is a
                // NotifyInternalNextDayREQ, else decodes a new one from buff at index.
                // OnNotifyInternalNextDayREQ runs only when that read returns more than zero.
                case NotifyInternalNextDayREQ.MSGCODE:
                {
                    NotifyInternalNextDayREQ _NotifyInternalNextDayREQ = msg as NotifyInternalNextDayREQ;

                    if(_NotifyInternalNextDayREQ == null)
                    {
                        _NotifyInternalNextDayREQ = new NotifyInternalNextDayREQ();

                        if(_NotifyInternalNextDayREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyInternalNextDayREQ(_NotifyInternalNextDayREQ);
                }
                return true;

                // Matches NotifyThirdCommQueryConfigREQ.MSGCODE and calls
                // OnNotifyThirdCommQueryConfigREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case NotifyThirdCommQueryConfigREQ.MSGCODE:
                {
                    NotifyThirdCommQueryConfigREQ _NotifyThirdCommQueryConfigREQ = msg as NotifyThirdCommQueryConfigREQ;

                    if(_NotifyThirdCommQueryConfigREQ == null)
                    {
                        _NotifyThirdCommQueryConfigREQ = new NotifyThirdCommQueryConfigREQ();

                        if(_NotifyThirdCommQueryConfigREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyThirdCommQueryConfigREQ(_NotifyThirdCommQueryConfigREQ);
                }
                return true;

                // NotifyDelistStockInfoREQ.MSGCODE: reuses msg if it is a
                // NotifyDelistStockInfoREQ, else decodes a new one from buff at index.
                // OnNotifyDelistStockInfoREQ runs only when that read returns more than zero.
                case NotifyDelistStockInfoREQ.MSGCODE:
                {
                    NotifyDelistStockInfoREQ _NotifyDelistStockInfoREQ = msg as NotifyDelistStockInfoREQ;

                    if(_NotifyDelistStockInfoREQ == null)
                    {
                        _NotifyDelistStockInfoREQ = new NotifyDelistStockInfoREQ();

                        if(_NotifyDelistStockInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyDelistStockInfoREQ(_NotifyDelistStockInfoREQ);
                }
                return true;

                // Matches NotifyFutureInstrumentsREQ.MSGCODE and calls
                // OnNotifyFutureInstrumentsREQ with msg when msg has that type, or with a fresh
                // instance read from buff at index. Returns false on a non-positive read.
                case NotifyFutureInstrumentsREQ.MSGCODE:
                {
                    NotifyFutureInstrumentsREQ _NotifyFutureInstrumentsREQ = msg as NotifyFutureInstrumentsREQ;

                    if(_NotifyFutureInstrumentsREQ == null)
                    {
                        _NotifyFutureInstrumentsREQ = new NotifyFutureInstrumentsREQ();

                        if(_NotifyFutureInstrumentsREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyFutureInstrumentsREQ(_NotifyFutureInstrumentsREQ);
                }
                return true;

                // NotifyStockInfoREQ.MSGCODE: reuses msg if it is a NotifyStockInfoREQ, else
                // decodes a new one from buff at index. OnNotifyStockInfoREQ runs only when that
                // read returns more than zero.
                case NotifyStockInfoREQ.MSGCODE:
                {
                    NotifyStockInfoREQ _NotifyStockInfoREQ = msg as NotifyStockInfoREQ;

                    if(_NotifyStockInfoREQ == null)
                    {
                        _NotifyStockInfoREQ = new NotifyStockInfoREQ();

                        if(_NotifyStockInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyStockInfoREQ(_NotifyStockInfoREQ);
                }
                return true;

                // Matches NotifyNoticeInfoREQ.MSGCODE and calls OnNotifyNoticeInfoREQ with msg
                // when msg has that type, or with a fresh instance read from buff at index.
                // Returns false on a non-positive read.
                case NotifyNoticeInfoREQ.MSGCODE:
                {
                    NotifyNoticeInfoREQ _NotifyNoticeInfoREQ = msg as NotifyNoticeInfoREQ;

                    if(_NotifyNoticeInfoREQ == null)
                    {
                        _NotifyNoticeInfoREQ = new NotifyNoticeInfoREQ();

                        if(_NotifyNoticeInfoREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnNotifyNoticeInfoREQ(_NotifyNoticeInfoREQ);
                }
                return true;

                // SMCommonREQ.MSGCODE: reuses msg if it is an SMCommonREQ, else decodes a new one
                // from buff at index. OnSMCommonREQ runs only when that read returns more than
                // zero.
                case SMCommonREQ.MSGCODE:
                {
                    SMCommonREQ _SMCommonREQ = msg as SMCommonREQ;

                    if(_SMCommonREQ == null)
                    {
                        _SMCommonREQ = new SMCommonREQ();

                        if(_SMCommonREQ.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSMCommonREQ(_SMCommonREQ);
                }
                return true;

                // Matches SMCommonANS.MSGCODE and calls OnSMCommonANS with msg when msg has that
                // type, or with a fresh instance read from buff at index. Returns false on a
                // non-positive read.
                case SMCommonANS.MSGCODE:
                {
                    SMCommonANS _SMCommonANS = msg as SMCommonANS;

                    if(_SMCommonANS == null)
                    {
                        _SMCommonANS = new SMCommonANS();

                        if(_SMCommonANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSMCommonANS(_SMCommonANS);
                }
                return true;

                // SMServerStatusSubcriptionANS.MSGCODE: the last typed case. It reuses msg if it
                // is an SMServerStatusSubcriptionANS, else decodes a new one from buff at index,
                // and OnSMServerStatusSubcriptionANS runs only when that read returns more than
                // zero.
                case SMServerStatusSubcriptionANS.MSGCODE:
                {
                    SMServerStatusSubcriptionANS _SMServerStatusSubcriptionANS = msg as SMServerStatusSubcriptionANS;

                    if(_SMServerStatusSubcriptionANS == null)
                    {
                        _SMServerStatusSubcriptionANS = new SMServerStatusSubcriptionANS();

                        if(_SMServerStatusSubcriptionANS.ReadFromBuffer(buff, index, false) <= 0)
                        {
                            return false;
                        }
                    }

                    OnSMServerStatusSubcriptionANS(_SMServerStatusSubcriptionANS);
                }
                return true;

                // Any code that matches none of the labels above lands here. Adding a new case
                // above takes that code away from the base parser.
                default:
                {
                    // All four arguments go to the base unchanged, including a msg that no case
                    // here used, so the base's result becomes the result of Crack.
                    return base.Crack(header, buff, index, msg);
                }
            }
        }
    }
}
