/*
 * Decodes queued client requests and answers each one on the session it came from. ProcessRequest
 * drops empty data and invalid sessions, parses the UTF-8 body by its message code, lets only a
 * login through before the session has a LoginId, and hands each other known code to a static
 * handler. Handlers resolve symbols through the quotation center, accounts through GetAccount and
 * the trade center, and order batches through the session's OrderBooks. Every reply leaves through
 * SendbackResponse, which stamps the request ID, serializes to JSON, prefixes a PackageHeader and
 * queues the bytes on the session. Quote subscriptions and order batches keep callbacks that later
 * push messages with request ID 0, and a successful login replaces the server-wide
 * ServerContext.SessionInfo.
 */
using Protocol;
using System;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Cubic.Server
{
    internal partial class MessageProcessThread : QueueThreadBase<ReceiveData>
    {
        /// <summary>
        /// The queue, the signalling event and the log helper go to QueueThreadBase unchanged. This
        /// class adds no fields, and every handler below is static, so all per-client state lives
        /// on SessionInfo and the shared state lives on ServerContext.
        /// </summary>
        public MessageProcessThread(IAutoQueue<ReceiveData> queue, AutoResetEvent dataEvent, Log4cb.ILog4cbHelper logHelper)
            : base(queue, dataEvent, logHelper)
        {

        }

        /// <summary>
        /// 处理数据
        /// </summary>
        /// <param name="data">数据</param>
        protected override void OnDealData(ReceiveData data)
        {
            // The base handling of the item runs first, then ProcessRequest runs synchronously
            // inside this call. OnDealData therefore does not return until the chosen handler has
            // finished, including any blocking wait such as the order handler's wait of up to 30
            // seconds.
            base.OnDealData(data);

            //处理请求
            ProcessRequest(data);
        }

        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="data"></param>
        [HandleProcessCorruptedStateExceptions]
        public static void ProcessRequest(ReceiveData data)
        {
            //空数据不处理
            if (data == null || data.Buffer == null || data.Buffer.Length <= 0)
            {
                // A null item, a null buffer and a zero-length buffer are all dropped silently. No
                // reply is produced because there is no message code worth answering.
                return;
            }

            //会话信息
            var session = data.Session;
            if (session == null || !session.IsValid())
            {
                // A missing or invalid session is also dropped without a reply, since
                // SendbackResponse would have no session to queue the answer on.
                return;
            }

            // The try covers both parsing and dispatch. Any exception a handler does not catch
            // itself, and the throw for unknown codes, ends in the catch below and is only logged,
            // so the client gets no reply. The HandleProcessCorruptedStateExceptions attribute on
            // this method lets that catch also receive corrupted-state exceptions on the .NET
            // Framework.
            try
            {
                //请求转为消息
                var message = Messages.Parse(data.Header.MessageCode, System.Text.Encoding.UTF8.GetString(data.Buffer));

                //消息分发
                switch (data.Header.MessageCode)
                {
                    // Code 1 is the only message accepted before LoginId is set. If Parse returned
                    // some other type, the as-cast yields null and the handler throws on its first
                    // field access. The catch below then logs that exception.
                    case 1:
                        {
                            //处理登录
                            OnLoginMessageREQ(session, message as LoginRequest);
                            break;
                        }
                    // Every other code needs a logged-in session. A blank LoginId means no login
                    // has succeeded on this session, so the connection is closed and the message
                    // is discarded without a reply.
                    default:
                        {
                            //未登录状态
                            if (string.IsNullOrWhiteSpace(session.LoginId))
                            {
                                //关闭
                                session.ManualClose();
                                // Leaving here skips the inner dispatch entirely, so nothing else
                                // runs for this data once the session has been closed.
                                break;
                            }

                            //其他业务
                            switch (data.Header.MessageCode)
                            {
                                //查询行情消息
                                case QuotationQueryREQ.MSGCODE:
                                    {
                                        // Each case casts the parsed message to the type whose
                                        // MSGCODE it matched. Adding a new request type means
                                        // adding a constant-based case here and a handler below
                                        // it.
                                        OnQuotationQueryREQ(session, message as QuotationQueryREQ);
                                        break;
                                    }
                                //订阅行情消息
                                case QuotationSubscribeREQ.MSGCODE:
                                    {
                                        // Quote subscriptions are kept per session in
                                        // QuotSubscribes. The handler both creates and removes
                                        // them depending on SubscribeFlag.
                                        OnQuotationSubscribeREQ(session, message as QuotationSubscribeREQ);
                                        break;
                                    }
                                //行情委托消息
                                case TradeOrderREQ.MSGCODE:
                                    {
                                        // Order submission blocks this thread while it waits for
                                        // the batch to leave its initial state.
                                        OnTradeOrderREQ(session, message as TradeOrderREQ);
                                        break;
                                    }
                                //行情委托撤单
                                case TradeCancelOrderREQ.MSGCODE:
                                    {
                                        // A single cancel only removes the items of one batch that
                                        // match the account, the symbol and the buy/sell side.
                                        OnTradeCancelOrderREQ(session, message as TradeCancelOrderREQ);
                                        break;
                                    }
                                //行情委托撤所有订单
                                case TradeCancelAllOrderREQ.MSGCODE:
                                    {
                                        // A cancel-all addresses a whole batch by the serial
                                        // number the client received in an earlier order reply.
                                        OnTradeCancelAllOrderREQ(session, message as TradeCancelAllOrderREQ);
                                        break;
                                    }
                                //行情委托订阅
                                case TradeOrderSubscribeREQ.MSGCODE:
                                    {
                                        // This attaches the session to order updates for a batch
                                        // and also returns the batch's current items.
                                        OnTradeOrderSubscribeREQ(session, message as TradeOrderSubscribeREQ);
                                        break;
                                    }
                                    //查询账户信息
                                case AccountInfoReq.MSGCODE:
                                    {
                                        // The three query codes from here on call a backend
                                        // service with the long timeout and map its answer into
                                        // the client's own message type.
                                        OnAccountInfoReq(session, message as AccountInfoReq);
                                        break;
                                    }
                                    //查询股票仓位
                                case QRYStockPositionReq.MSGCODE:
                                    {
                                        OnQryStockPositionReq(session, message as QRYStockPositionReq);
                                        break;
                                    }
                                    //查询期权持仓
                                case QRYOptionPositionReq.MSGCODE:
                                    {
                                        OnQryOptionPositionReq(session, message as QRYOptionPositionReq);
                                        break;
                                    }
                                default:
                                    {
                                        // Unknown codes from a logged-in session throw, so the
                                        // catch below only logs them. Unlike the not-logged-in
                                        // path, the session stays open and no reply is sent.
                                        throw new Exception("不能够识别的消息类型");
                                    }
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // This is the last resort for anything escaping the dispatch. The error goes to
                // the shared log helper and the client receives nothing for this request.
                ServerContext.LogHelper.LogErrMsg(ex, "处理数据请求发生异常");
            }
        }

        /// <summary>
        /// Builds one wire package: the response is serialized as JSON, encoded as UTF-8, and
        /// prefixed by a PackageHeader carrying the response's MsgCode and the body length. The
        /// package is then handed to the session. Nothing here writes to the network directly.
        /// </summary>
        private static void SendbackResponse(SessionInfo session, long requestId, MessageBase response)
        {
            if (response == null)
            {
                // A null response queues nothing, which lets callers pass a possibly-null message
                // without checking it first.
                return;
            }

            // The request ID is stamped here so the client can pair the reply with its request.
            // Callers that push data on their own go through BroadcastMessage, which passes 0.
            response.RequestID = requestId;

            var data = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(response));
            var header = new PackageHeader() { MessageCode = response.MsgCode };
            // Len counts the UTF-8 bytes of the body only, not characters and not the header. For
            // example, a 9-character JSON text containing one two-byte character gives Len 10.
            header.Len = (uint)(data.Length);

            var sendData = (SendData)null;
            // The stream is sized to the header length plus the body, then filled with the header
            // bytes followed immediately by the body bytes. The copy taken by ToArray is what the
            // session receives.
            using (var ms = new System.IO.MemoryStream((int)PackageHeader.Length + data.Length))
            {
                var bytes = header.ToBytes();
                ms.Write(bytes, 0, bytes.Length);
                ms.Write(data, 0, data.Length);
                sendData = new SendData(ms.ToArray());
            }

            // The session's AddSendData is the only place a reply leaves this class. Replies
            // queued before a login are discarded by the login's ClearSendData.
            session.AddSendData(sendData);
        }

        private static void BroadcastMessage(SessionInfo session, MessageBase message)
        {
            // Unsolicited pushes use request ID 0 because they answer no particular request. This
            // covers quote updates from subscription callbacks and order-item updates from order
            // batches.
            SendbackResponse(session, 0, message);
        }

        /// <summary>
        /// The login reply starts as Success and is overwritten on each failure. The password is
        /// checked against ConnectionCenter before any session state is touched.
        /// </summary>
        private static void OnLoginMessageREQ(SessionInfo session, LoginRequest request)
        {
            //登录成功应答命令
            var response = new LoginResponse() { ErrorMessage = ErrorMessages.Success.Clone() };

            //参数不合规范
            if (string.IsNullOrWhiteSpace(request.LoginID)
                || string.IsNullOrWhiteSpace(request.LoginPwd))
            {
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
            }

            // The plain password is not what gets compared. It is first encrypted with the AES
            // util from EncryptManager, and the encrypted text is what VerifyLoginUser receives
            // together with the login ID.
            if (!Cubic.Connection.ConnectionCenter.ConnCenter.VerifyLoginUser(request.LoginID,
                Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Encrypt(request.LoginPwd)))
            {
                // On a failed check, InvalidUser is queued, the processing thread blocks for 1000
                // ms, and then the session is closed. The return that follows keeps LoginId unset.
                response.ErrorMessage = ErrorMessages.InvalidUser.Clone();
                SendbackResponse(session, request.RequestID, response);
                Thread.Sleep(1000);
                session.ManualClose();
                return;
            }

            //清除返回数据
            session.ClearSendData();

            //保存ID
            session.LoginId = request.LoginID;

            //开始处理
            session.BeginProcessRequest();

            //关闭原有连接
            if (ServerContext.SessionInfo != null)
            {
                // At this point pending send data has been cleared, LoginId stored and
                // BeginProcessRequest called, in that order. The reply is queued last, after the
                // clear, so it is not discarded. ServerContext.SessionInfo holds a single session,
                // and whichever session held it is closed before the new one takes its place.
                ServerContext.SessionInfo.ManualClose();
            }

            //更新全局会话
            ServerContext.SessionInfo = session;

            //发送登录应答指令
            SendbackResponse(session, request.RequestID, response);
        }

        /// <summary>
        /// 处理行情查询请求
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求消息</param>
        private static void OnQuotationQueryREQ(SessionInfo session, QuotationQueryREQ request)
        {
            //查询返回
            var response = new CommonResponse { ErrorMessage = ErrorMessages.Success.Clone() };

            //键
            var serverCode = string.Format("{0}{1}", request.ExchId, request.StkId);

            //检测参数
            if (string.IsNullOrWhiteSpace(serverCode))
            {
                // The key is ExchId followed by StkId, for example "X" and "123" give "X123". It
                // is blank only when both parts are null, empty or whitespace, so a request with
                // just one part passes this check and the symbol lookup decides.
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查找实时行情数据
            var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(serverCode);
            // An unknown key gets InvalidSymbol. CommonResponse is used only for these error
            // replies, never for a success.
            if (symbol == null)
            {
                //找不到资源
                response.ErrorMessage = ErrorMessages.InvalidSymbol.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //请求数据初始化
            switch (request.QuotType)
            {
                //行情类型
                case '1':
                // '1' shares its block with default, so any QuotType other than '2' gets basic
                // info here. That includes '3', which the subscribe handler treats as tick data
                // instead.
                default:
                    {
                        // Fields are copied one by one from the symbol as it stands at call time.
                        // AccountDate becomes an eight-digit year-month-day integer, and a missing
                        // date becomes 0.
                        var basicMsg = new QuotationBasicMessage
                        {
                            ExchId = symbol.ExchID,
                            StkId = symbol.QuotationCode,
                            StkName = symbol.Name,
                            Type = symbol.Type,
                            TradeType = symbol.TradeType,
                            OrderPriceUnit = symbol.OrderPriceUnit,
                            StkOrderStatus = symbol.StkOrderStatus,
                            TradeStatus = symbol.TradeStatus,
                            TradeUnit = symbol.TradeUnit,
                            Decimal = symbol.Decimal,
                            AccountDate = symbol.AccountDate.HasValue ? int.Parse(symbol.AccountDate.Value.ToString("yyyyMMdd")) : 0,
                            AccuredInterest = symbol.AccuredInterest,
                            ContractSerialNo = symbol.ContractSerialNo,
                            ContractTimes = symbol.ContractTimes,
                            ConvertQty = symbol.ConvertQty,
                            HighBuyQtyLimit = symbol.HighBuyQtyLimit,
                            HighSellQtyLimit = symbol.HighSellQtyLimit,
                            LowBuyQtyLimit = symbol.LowBuyQtyLimit,
                            LowSellQtyLimit = symbol.LowSellQtyLimit,
                            MaxLimitOrderQty = symbol.MaxLimitOrderQty,
                            MaxMarketOrderQty = symbol.MaxMarketOrderQty,
                            MaxOrderPrice = symbol.MaxOrderPrice,
                            MinLimitOrderQty = symbol.MinLimitOrderQty,
                            MinMarketOrderQty = symbol.MinMarketOrderQty,
                            MinOrderPrice = symbol.MinOrderPrice,
                            OpenPosition = symbol.OpenPosition,
                            PreExchTotalKnockAmt = symbol.PreExchTotalKnockAmt,
                            PreExchTotalKnockQty = symbol.PreExchTotalKnockQty,
                            PreOpenPosition = symbol.PreOpenPosition,
                            PreSettlementPrice = symbol.PreSettlementPrice,
                            ProducID = symbol.ProductID,
                            RepurchaseDay = symbol.RepurchaseDay,
                            SettlementPrice = symbol.SettlementPrice,
                            StkDeliveryDays = symbol.StkDeliveryDays,
                            SuspendedFlag = symbol.SuspendedFlag,
                            TotalCirculatingShare = symbol.TotalCirculatingShare,
                            TotalIssueQty = symbol.TotalIssueQty,
                            TrackIndexID = symbol.TrackIndexID,
                            ClosePrice = symbol.ClosePrice,
                            OpenPrice = symbol.OpenPrice,
                        };

                        // On success the reply is the data message itself, carrying the request
                        // ID, not a CommonResponse with an error code.
                        SendbackResponse(session, request.RequestID, basicMsg);
                        break;
                    }
                // '2' returns the ten bid and ten ask levels with their totals. OccurTime becomes
                // an HHmmss integer, so 09:30:05 gives 93005 because the leading zero is lost in
                // an int, and a missing time gives 0.
                case '2':
                    {
                        var basicMsg = new QuotationBidaskMessage
                        {
                            ExchId = symbol.ExchID,
                            StkId = symbol.QuotationCode,
                            StkName = symbol.Name,
                            OccurTime = symbol.OccurTime.HasValue ? int.Parse(symbol.OccurTime.Value.ToString("HHmmss")) : 0,
                            BuyAvgPrice = symbol.BuyAvgPrice,
                            BuyPrice1 = symbol.BuyPrice1,
                            BuyPrice2 = symbol.BuyPrice2,
                            BuyPrice3 = symbol.BuyPrice3,
                            BuyPrice4 = symbol.BuyPrice4,
                            BuyPrice5 = symbol.BuyPrice5,
                            BuyPrice6 = symbol.BuyPrice6,
                            BuyPrice7 = symbol.BuyPrice7,
                            BuyPrice8 = symbol.BuyPrice8,
                            BuyPrice9 = symbol.BuyPrice9,
                            BuyPrice10 = symbol.BuyPrice10,
                            SellAvgPrice = symbol.SellAvgPrice,
                            SellPrice1 = symbol.SellPrice1,
                            SellPrice2 = symbol.SellPrice2,
                            SellPrice3 = symbol.SellPrice3,
                            SellPrice4 = symbol.SellPrice4,
                            SellPrice5 = symbol.SellPrice5,
                            SellPrice6 = symbol.SellPrice6,
                            SellPrice7 = symbol.SellPrice7,
                            SellPrice8 = symbol.SellPrice8,
                            SellPrice9 = symbol.SellPrice9,
                            SellPrice10 = symbol.SellPrice10,
                            BuyQty1 = symbol.BuyQty1,
                            BuyQty2 = symbol.BuyQty2,
                            BuyQty3 = symbol.BuyQty3,
                            BuyQty4 = symbol.BuyQty4,
                            BuyQty5 = symbol.BuyQty5,
                            BuyQty6 = symbol.BuyQty6,
                            BuyQty7 = symbol.BuyQty7,
                            BuyQty8 = symbol.BuyQty8,
                            BuyQty9 = symbol.BuyQty9,
                            BuyQty10 = symbol.BuyQty10,
                            TotalBuyQty = symbol.TotalBuyQty,
                            TotalBuyQtyDiff = symbol.TotalBuyQtyDiff,
                            SellQty1 = symbol.SellQty1,
                            SellQty2 = symbol.SellQty2,
                            SellQty3 = symbol.SellQty3,
                            SellQty4 = symbol.SellQty4,
                            SellQty5 = symbol.SellQty5,
                            SellQty6 = symbol.SellQty6,
                            SellQty7 = symbol.SellQty7,
                            SellQty8 = symbol.SellQty8,
                            SellQty9 = symbol.SellQty9,
                            SellQty10 = symbol.SellQty10,
                            TotalSellQty = symbol.TotalSellQty,
                            TotalSellQtyDiff = symbol.TotalSellQtyDiff,
                            VolumeDiff = symbol.VolumeDiff,
                            VolumeRate = symbol.VolumeRate,
                        };

                        // Like the basic branch, this reply is a single snapshot. Continuous
                        // updates need the subscribe request.
                        SendbackResponse(session, request.RequestID, basicMsg);
                        break;
                    }
            }
        }

        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">订阅请求报文</param>
        private static void OnQuotationSubscribeREQ(SessionInfo session, QuotationSubscribeREQ request)
        {
            //订阅返回
            var response = new CommonResponse { ErrorMessage = ErrorMessages.Success.Clone() };

            //键
            var serverCode = string.Format("{0}{1}", request.ExchId, request.StkId);

            //检测参数
            if (string.IsNullOrWhiteSpace(serverCode))
            {
                // The same blank-key rule as the query applies: only a key with both parts blank
                // is rejected here.
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查找实时行情数据
            var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(serverCode);

            // The symbol found here is captured by the update callback, which reads its fields
            // again on every update.
            if (symbol == null)
            {
                //找不到资源
                response.ErrorMessage = ErrorMessages.InvalidSymbol.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //键
            var key = string.Format("{0}:{1}", serverCode, request.QuotType);

            //创建订阅
            Cubic.Quotation.SubscribeProxy subscribeProxy = null;
            // SubscribeFlag 0 subscribes and any other value unsubscribes. Both use the key built
            // above, the symbol key plus the quote type character, so "X123" with type '2' is
            // stored as "X123:2". Each type is a separate subscription.
            if (request.SubscribeFlag == 0)
            {
                //已经存在则不再订阅
                if (!session.QuotSubscribes.TryGetValue(key, out subscribeProxy) || subscribeProxy == null)
                {
                    //数据代理
                    subscribeProxy = new Cubic.Quotation.SubscribeProxy(null);

                    //消息发送
                    subscribeProxy.Update = (o, arg) =>
                    {
                        // Each update first checks that the session is still valid and that this
                        // proxy is still one of the session's subscriptions. If either check
                        // fails, the proxy disposes itself and removes its key instead of pushing,
                        // so an unsubscribed or dead session is cleaned up on the next update.
                        if (!session.IsValid() || !session.QuotSubscribes.Values.Contains(subscribeProxy))
                        {
                            subscribeProxy.Dispose();

                            session.QuotSubscribes.TryRemove(key, out subscribeProxy);
                            return;
                        }

                        //请求数据初始化
                        switch (request.QuotType)
                        {
                            //行情类型
                            case '1':
                                {
                                    // In the callback, '1' pushes basic info, '3' pushes ticks,
                                    // and every other type pushes bid/ask. This differs from the
                                    // query handler's mapping and matches the field sets chosen
                                    // for Subscribe below.
                                    var basicMsg = new QuotationBasicMessage
                                    {
                                        ExchId = symbol.ExchID,
                                        StkId = symbol.QuotationCode,
                                        StkName = symbol.Name,
                                        Type = symbol.Type,
                                        TradeType = symbol.TradeType,
                                        OrderPriceUnit = symbol.OrderPriceUnit,
                                        StkOrderStatus = symbol.StkOrderStatus,
                                        TradeStatus = symbol.TradeStatus,
                                        TradeUnit = symbol.TradeUnit,
                                        Decimal = symbol.Decimal,
                                        AccountDate = symbol.AccountDate.HasValue ? int.Parse(symbol.AccountDate.Value.ToString("yyyyMMdd")) : 0,
                                        AccuredInterest = symbol.AccuredInterest,
                                        ContractSerialNo = symbol.ContractSerialNo,
                                        ContractTimes = symbol.ContractTimes,
                                        ConvertQty = symbol.ConvertQty,
                                        HighBuyQtyLimit = symbol.HighBuyQtyLimit,
                                        HighSellQtyLimit = symbol.HighSellQtyLimit,
                                        LowBuyQtyLimit = symbol.LowBuyQtyLimit,
                                        LowSellQtyLimit = symbol.LowSellQtyLimit,
                                        MaxLimitOrderQty = symbol.MaxLimitOrderQty,
                                        MaxMarketOrderQty = symbol.MaxMarketOrderQty,
                                        MaxOrderPrice = symbol.MaxOrderPrice,
                                        MinLimitOrderQty = symbol.MinLimitOrderQty,
                                        MinMarketOrderQty = symbol.MinMarketOrderQty,
                                        MinOrderPrice = symbol.MinOrderPrice,
                                        OpenPosition = symbol.OpenPosition,
                                        PreExchTotalKnockAmt = symbol.PreExchTotalKnockAmt,
                                        PreExchTotalKnockQty = symbol.PreExchTotalKnockQty,
                                        PreOpenPosition = symbol.PreOpenPosition,
                                        PreSettlementPrice = symbol.PreSettlementPrice,
                                        ProducID = symbol.ProductID,
                                        RepurchaseDay = symbol.RepurchaseDay,
                                        SettlementPrice = symbol.SettlementPrice,
                                        StkDeliveryDays = symbol.StkDeliveryDays,
                                        SuspendedFlag = symbol.SuspendedFlag,
                                        TotalCirculatingShare = symbol.TotalCirculatingShare,
                                        TotalIssueQty = symbol.TotalIssueQty,
                                        TrackIndexID = symbol.TrackIndexID,
                                        ClosePrice = symbol.ClosePrice,
                                        OpenPrice = symbol.OpenPrice,
                                    };

                                    // Pushes go out with request ID 0 because they are not answers
                                    // to the subscribe request, which gets its own reply at the
                                    // end of the handler.
                                    BroadcastMessage(session, basicMsg);
                                    break;
                                }
                            case '2':
                            // '2' and any unrecognised type push bid/ask. The timestamp uses the
                            // same HHmmss-to-integer conversion as the query.
                            default:
                                {
                                    var basicMsg = new QuotationBidaskMessage
                                    {
                                        ExchId = symbol.ExchID,
                                        StkId = symbol.QuotationCode,
                                        StkName = symbol.Name,
                                        OccurTime = symbol.OccurTime.HasValue ? int.Parse(symbol.OccurTime.Value.ToString("HHmmss")) : 0,
                                        BuyAvgPrice = symbol.BuyAvgPrice,
                                        BuyPrice1 = symbol.BuyPrice1,
                                        BuyPrice2 = symbol.BuyPrice2,
                                        BuyPrice3 = symbol.BuyPrice3,
                                        BuyPrice4 = symbol.BuyPrice4,
                                        BuyPrice5 = symbol.BuyPrice5,
                                        BuyPrice6 = symbol.BuyPrice6,
                                        BuyPrice7 = symbol.BuyPrice7,
                                        BuyPrice8 = symbol.BuyPrice8,
                                        BuyPrice9 = symbol.BuyPrice9,
                                        BuyPrice10 = symbol.BuyPrice10,
                                        SellAvgPrice = symbol.SellAvgPrice,
                                        SellPrice1 = symbol.SellPrice1,
                                        SellPrice2 = symbol.SellPrice2,
                                        SellPrice3 = symbol.SellPrice3,
                                        SellPrice4 = symbol.SellPrice4,
                                        SellPrice5 = symbol.SellPrice5,
                                        SellPrice6 = symbol.SellPrice6,
                                        SellPrice7 = symbol.SellPrice7,
                                        SellPrice8 = symbol.SellPrice8,
                                        SellPrice9 = symbol.SellPrice9,
                                        SellPrice10 = symbol.SellPrice10,
                                        BuyQty1 = symbol.BuyQty1,
                                        BuyQty2 = symbol.BuyQty2,
                                        BuyQty3 = symbol.BuyQty3,
                                        BuyQty4 = symbol.BuyQty4,
                                        BuyQty5 = symbol.BuyQty5,
                                        BuyQty6 = symbol.BuyQty6,
                                        BuyQty7 = symbol.BuyQty7,
                                        BuyQty8 = symbol.BuyQty8,
                                        BuyQty9 = symbol.BuyQty9,
                                        BuyQty10 = symbol.BuyQty10,
                                        TotalBuyQty = symbol.TotalBuyQty,
                                        TotalBuyQtyDiff = symbol.TotalBuyQtyDiff,
                                        SellQty1 = symbol.SellQty1,
                                        SellQty2 = symbol.SellQty2,
                                        SellQty3 = symbol.SellQty3,
                                        SellQty4 = symbol.SellQty4,
                                        SellQty5 = symbol.SellQty5,
                                        SellQty6 = symbol.SellQty6,
                                        SellQty7 = symbol.SellQty7,
                                        SellQty8 = symbol.SellQty8,
                                        SellQty9 = symbol.SellQty9,
                                        SellQty10 = symbol.SellQty10,
                                        TotalSellQty = symbol.TotalSellQty,
                                        TotalSellQtyDiff = symbol.TotalSellQtyDiff,
                                        VolumeDiff = symbol.VolumeDiff,
                                        VolumeRate = symbol.VolumeRate,
                                    };

                                    BroadcastMessage(session, basicMsg);
                                    break;
                                }
                            case '3':
                                {
                                    // Tick pushes carry the last trade and the day's running
                                    // totals. KnockTime is converted to an HHmmss integer, and a
                                    // missing time gives 0.
                                    var basicMsg = new QuotationTickMessage
                                    {
                                        ExchId = symbol.ExchID,
                                        StkId = symbol.QuotationCode,
                                        KnockTime = symbol.KnockTime.HasValue ? int.Parse(symbol.KnockTime.Value.ToString("HHmmss")) : 0,
                                        KnockAmt = symbol.KnockAmt,
                                        KnockPrice = symbol.KnockPrice,
                                        KnockAvgPrice = symbol.KnockAvgPrice,
                                        KnockQty = symbol.KnockQty,
                                        TotalKnockAmt = symbol.TotalKnockAmt,
                                        TotalKnockQty = symbol.TotalKnockQty,
                                        Diff = symbol.Diff,
                                        DiffRate = symbol.DiffRate,
                                        HighPrice = symbol.HighPrice,
                                        InnerVolume = symbol.InnerVolume,
                                        LowPrice = symbol.LowPrice,
                                        IOPV = symbol.IOPV,
                                        NotDefineVolume = symbol.NotDefineVolume,
                                        OuterVolume = symbol.OuterVolume,
                                        PositDiff = symbol.PositDiff,
                                        TradeProperties = symbol.TradeProperties,
                                        TradesCount = symbol.TradesCount,
                                    };

                                    BroadcastMessage(session, basicMsg);
                                    break;
                                }
                        }
                    };

                    //订阅数据
                    switch (request.QuotType)
                    {
                        //行情类型
                        case '1':
                            {
                                // The field set must match the branch the callback uses for the
                                // same type: BaseInfo for '1', Tick for '3', BidAsk otherwise.
                                // Update is assigned before Subscribe is called, so updates raised
                                // once the subscription starts already have a handler.
                                subscribeProxy.Subscribe(symbol, Cubic.Quotation.CNSymbol.Fields_BaseInfo, Cubic.Connection.Timeout.Short);
                                break;
                            }
                        case '3':
                            {
                                subscribeProxy.Subscribe(symbol, Cubic.Quotation.CNSymbol.Fields_Tick, Cubic.Connection.Timeout.Short);
                                break;
                            }
                        //默认五档
                        case '2':
                        default:
                            {
                                subscribeProxy.Subscribe(symbol, Cubic.Quotation.CNSymbol.Fields_BidAsk, Cubic.Connection.Timeout.Short);
                                break;
                            }
                    }

                    // The proxy is stored only after subscribing. A repeat subscribe with the same
                    // key then finds it and creates nothing, and an unsubscribe can find and
                    // dispose it.
                    session.QuotSubscribes.TryAdd(key, subscribeProxy);
                }
            }
            else
            {
                //移除
                if (session.QuotSubscribes.TryRemove(key, out subscribeProxy) && subscribeProxy != null)
                {
                    // Unsubscribing removes the entry and disposes its proxy. A key that was never
                    // subscribed removes nothing, and the reply is still Success.
                    subscribeProxy.Dispose();
                }
            }

            // This Success reply is sent for subscribe, for unsubscribe and for an
            // already-existing subscription alike. Errors return earlier.
            SendbackResponse(session, request.RequestID, response);
        }

        /// <summary>
        /// 过滤账户
        /// </summary>
        /// <param name="acctId"></param>
        /// <param name="acctAttribute"></param>
        /// <returns></returns>
        private static Cubic.Account.AccountInfo GetAccount(string acctId, char acctAttribute)
        {
            // Account IDs are compared case-insensitively, so "ab01" matches a stored "AB01".
            var matchAccounts = Cubic.Account.AccountCenter.Instance.AccountInfos
                .Where(x => string.Compare(x.AcctID, acctId, true) == 0)
                    .ToList();

            if (!matchAccounts.Any())
            {
                return null;
            }

            // The attribute is used only to break ties. A single match is returned whatever its
            // attribute, and several matches with none carrying the requested attribute yield
            // null. For example, two accounts "AB01" with attributes 'a' and 'b' and a request for
            // 'c' return null.
            if (matchAccounts.Count > 1)
            {
                matchAccounts = matchAccounts.Where(x => x.AcctAttribute == acctAttribute).ToList();
            }
            return matchAccounts.FirstOrDefault();
        }

        /// <summary>
        /// 处理行情委托请求
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求消息</param>
        private static void OnTradeOrderREQ(SessionInfo session, TradeOrderREQ request)
        {
            //应答回报
            var response = new TradeOrderANS() { ErrorMessage = ErrorMessages.Success.Clone() };

            // Failures in building or submitting the order end in the outer catch. There the
            // exception message is inserted into the ProcessError text and sent back to the
            // client.
            try
            {
                //键
                var serverCode = string.Format("{0}{1}", request.ExchId, request.StkId);

                //检测参数
                if (string.IsNullOrWhiteSpace(serverCode))
                {
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //查找实时行情数据
                var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(serverCode);
                if (symbol == null)
                {
                    //找不到资源
                    response.ErrorMessage = ErrorMessages.InvalidSymbol.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //查找账户
                var acctInfo = GetAccount(request.AcctId, request.AcctAttribute);
                if (acctInfo == null)
                {
                    //无效账户
                    response.ErrorMessage = ErrorMessages.InvalidAcctId.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //账户是否可用
                try
                {
                    // The value GetAcctID returns is not used. The call matters only for whether
                    // it throws, and a throw is answered as InvalidAcctIdStatus.
                    Cubic.Trade.TradeCenter.TraCenter.GetAcctID(acctInfo.InternalAcctId);
                }
                catch (Exception)
                {
                    response.ErrorMessage = ErrorMessages.InvalidAcctIdStatus.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //交易请求
                var orderProxy = new Cubic.Business.BatchOrderProxyMgr();

                //初始化财会信息
                orderProxy.BeginInit();

                //订单类别集合
                string orderTypeFlag = "0";
                // Non-option symbols keep flags "0" and "00" and no match condition. Options
                // switch to "2" and "20", with match condition "GFD" for limit orders ('L') and
                // "IOC" for every other price type. Items are appended between BeginInit and
                // EndInit.
                string orderTypeDetailFlag = "00";
                string matchCondition = null;

                //委托子类型
                if (symbol.SymbolType == Cubic.Quotation.SymbolType.Option)
                {
                    orderTypeFlag = "2";
                    // In the item built next, MktOrderFlag comes from the request only for market
                    // orders ('M') and is a space otherwise, and OrderPrice is used only for 'L'
                    // and is 0 otherwise. RegID is the account's main one for the symbol's
                    // exchange, and StkID is the symbol's TradeCode rather than the request's
                    // StkId.
                    orderTypeDetailFlag = "20";

                    //委托限制类型
                    matchCondition = (request.OrderPriceType == 'L') ? "GFD" : "IOC";
                }

                //财会信息
                orderProxy.AppendInitItem(new Cubic.Trade.OrderItem
                {
                    //内部账户
                    InternalAcctId = acctInfo.InternalAcctId,
                    //交易类型
                    BSType = request.BSFlag,
                    //席位值
                    RegID = acctInfo.GetMainRegIDByExchID(symbol.ExchID),
                    //市价单类型委托市价单类标志
                    MktOrderFlag = (request.OrderPriceType == 'M') ? request.MarketOrderFlag : ' ',
                    //委托价格
                    OrderPrice = (request.OrderPriceType == 'L') ? request.OrderPrice : 0,
                    //交易市场
                    ExchID = symbol.ExchID,
                    //交易量
                    OrderQty = request.OrderQty,
                    //证券代码
                    StkID = symbol.TradeCode,
                    //开平标志
                    OCFlag = request.OCFlag,
                    //委托类别标识
                    OrderTypeFlag = orderTypeFlag,
                    //委托类别详细标记
                    OrderTypeDetailFlag = orderTypeDetailFlag,
                    //期权行权备考使用标志
                    OptionUsedAssureFlag = 0,
                    F_MatchCondition = matchCondition
                });

                //等待结束事件
                var wait = new ManualResetEvent(false);

                //注册事件
                orderProxy.StateChanged += (o, args) =>
                {
                    // Any state other than '0' releases the waiting thread. This handler is
                    // attached before EndInit, so a change raised during or after submission is
                    // not missed.
                    if (orderProxy.State != '0')
                    {
                        wait.Set();
                    }
                };

                orderProxy.OrderItemUpdate += (o, args) =>
                {
                    // Item updates for this batch are pushed to the session with request ID 0
                    // through OnTradeOrderItemUpdate, for as long as the proxy raises them.
                    OnTradeOrderItemUpdate(session, orderProxy, args.OrderItem, args.OrderRecord);
                };

                //触发请求
                orderProxy.EndInit(90, string.Empty, null, Cubic.Connection.Timeout.Short);

                //等待处理完成30s
                if (orderProxy.State == '0' && !wait.WaitOne(30000))
                {
                    // If the state is still '0' after EndInit, the thread waits up to 30000 ms for
                    // the event. If the state has already moved on, the short-circuit skips the
                    // wait. A timeout replies Timeout, and the batch is not stored in OrderBooks.
                    response.ErrorMessage = ErrorMessages.Timeout.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //失败操作
                if (orderProxy.State == 'F')
                {
                    // A failed batch reports the proxy's own error code and text in a new
                    // ErrorMessage rather than one of the shared ErrorMessages.
                    response.ErrorMessage = new ErrorMessage
                    {
                        ErrCode = orderProxy.ErrorCode,
                        ErrMsg = orderProxy.ErrorMsg
                    };
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //存储订单
                session.OrderBooks[orderProxy.Proxy.BatchSerialNo] = orderProxy;

                //返回品种
                response.BatchSerialNo = orderProxy.Proxy.BatchSerialNo;
                // The batch has just been stored in OrderBooks under its BatchSerialNo, replacing
                // any earlier entry with that number. The reply lists SerialNo and OrderQty for
                // each entry of ANSMsgList.
                response.OrderItems = new List<TradeOrderANS.OrderItemANS>();

                //返回记录
                foreach (var item in orderProxy.ANSMsgList)
                {
                    response.OrderItems.Add(
                        new TradeOrderANS.OrderItemANS
                        {
                            SerialNo = item.SerialNo,
                            OrderQty = item.OrderQty
                        });
                }

                //返回响应
                SendbackResponse(session, request.RequestID, response);
            }
            catch (Exception ex)
            {
                // The exception message fills the ProcessError text through string.Format, so the
                // client sees why submission failed.
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                response.ErrorMessage.ErrMsg = string.Format(response.ErrorMessage.ErrMsg, ex.Message);
                SendbackResponse(session, request.RequestID, response);
            }
        }

        /// <summary>
        /// 撤销请求
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        private static void OnTradeCancelAllOrderREQ(SessionInfo session, TradeCancelAllOrderREQ request)
        {
            //应答回报
            var response = new TradeOrderANS { ErrorMessage = ErrorMessages.Success.Clone() };

            try
            {
                //检测参数
                long batchSerialNo;
                // Here the batch number arrives as a string. "abc", "0" and "-5" are all rejected
                // as invalid parameters, while "12345" becomes 12345.
                if (!long.TryParse(request.BatchSerialNo, out batchSerialNo) || batchSerialNo <= 0)
                {
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //存储订单
                var orderProxy = session.OrderBooks[batchSerialNo];
                // A null entry in OrderBooks is answered as invalid parameters. An exception from
                // the lookup itself ends in the outer catch as ProcessError.
                if (orderProxy == null)
                {
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //撤销
                try
                {
                    // The whole batch is withdrawn without an account check, unlike the single
                    // cancel. The reply lists ANSMsgList as it stands after the withdrawal.
                    orderProxy.WithdrawAllOrder();

                    response.BatchSerialNo = orderProxy.Proxy.BatchSerialNo;
                    response.OrderItems = new List<TradeOrderANS.OrderItemANS>();

                    //返回记录
                    foreach (var item in orderProxy.ANSMsgList)
                    {
                        response.OrderItems.Add(
                            new TradeOrderANS.OrderItemANS
                            {
                                SerialNo = item.SerialNo,
                                OrderQty = item.OrderQty
                            });
                    }

                    //返回响应
                    SendbackResponse(session, request.RequestID, response);
                }
                //撤销失败
                catch (Exception ex)
                {
                    // Errors from the withdrawal or from building the reply are answered here with
                    // the exception text. The outer catch gives the same reply for failures before
                    // the withdrawal.
                    response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                    response.ErrorMessage.ErrMsg = string.Format(response.ErrorMessage.ErrMsg, ex.Message);
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }
            }
            catch (Exception ex)
            {
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                response.ErrorMessage.ErrMsg = string.Format(response.ErrorMessage.ErrMsg, ex.Message);
                SendbackResponse(session, request.RequestID, response);
            }
        }

        /// <summary>
        /// 处理行情委托撤销请求
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求消息</param>
        private static void OnTradeCancelOrderREQ(SessionInfo session, TradeCancelOrderREQ request)
        {
            //应答回报
            var response = new TradeOrderANS { ErrorMessage = ErrorMessages.Success.Clone() };

            try
            {
                //检测参数
                if (request.BatchSerialNo <= 0)
                {
                    // Here BatchSerialNo is numeric, and zero or negative values are rejected
                    // before any lookup.
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //键
                var serverCode = string.Format("{0}{1}", request.ExchId, request.StkId);

                //检测参数
                if (string.IsNullOrWhiteSpace(serverCode))
                {
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //查找实时行情数据
                var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(serverCode);
                if (symbol == null)
                {
                    //找不到资源
                    response.ErrorMessage = ErrorMessages.InvalidSymbol.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //查找账户
                var acctInfo = GetAccount(request.AcctId, request.AcctAttribute);
                if (acctInfo == null)
                {
                    //无效账户
                    response.ErrorMessage = ErrorMessages.InvalidAcctId.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //账户是否可用
                try
                {
                    // As in order submission, the account only has to resolve without throwing.
                    // Its return value is ignored.
                    Cubic.Trade.TradeCenter.TraCenter.GetAcctID(acctInfo.InternalAcctId);
                }
                catch (Exception)
                {
                    response.ErrorMessage = ErrorMessages.InvalidAcctIdStatus.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //存储订单
                var orderProxy = session.OrderBooks[request.BatchSerialNo];
                // The batch must already be known to this session, either from an order submitted
                // on it or from an order subscription.
                if (orderProxy == null)
                {
                    response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //撤销
                try
                {
                    // Only items of the batch whose internal account equals the resolved account,
                    // whose ExchID plus StkId equals the request's key, and whose BSType equals
                    // BSFlag are withdrawn. For example, a batch holding a buy and a sell of
                    // "X123" loses only the side named by BSFlag. An empty selection is still
                    // passed on.
                    orderProxy.WithdrawOrder(orderProxy.OrderItemInfos.Where(x =>
                    x.AcctID.Account.InternalAcctId == acctInfo.InternalAcctId
                        && string.Concat(x.ExchID, x.StkId) == serverCode
                        && x.BSType == request.BSFlag).ToList(), true);

                    // The reply reports the batch's ANSMsgList, not just the items that were
                    // selected for withdrawal.
                    response.BatchSerialNo = orderProxy.Proxy.BatchSerialNo;
                    response.OrderItems = new List<TradeOrderANS.OrderItemANS>();

                    //返回记录
                    foreach (var item in orderProxy.ANSMsgList)
                    {
                        response.OrderItems.Add(
                            new TradeOrderANS.OrderItemANS
                            {
                                SerialNo = item.SerialNo,
                                OrderQty = item.OrderQty
                            });
                    }

                    //返回响应
                    SendbackResponse(session, request.RequestID, response);
                }
                //撤销失败
                catch (Exception ex)
                {
                    // Failures in the withdrawal itself are answered here with the exception text.
                    response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                    response.ErrorMessage.ErrMsg = string.Format(response.ErrorMessage.ErrMsg, ex.Message);
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }
            }
            catch (Exception ex)
            {
                // This catch handles everything before the withdrawal, such as lookups that throw,
                // with the same ProcessError reply.
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                response.ErrorMessage.ErrMsg = string.Format(response.ErrorMessage.ErrMsg, ex.Message);
                SendbackResponse(session, request.RequestID, response);
            }
        }

        /// <summary>
        /// 处理行情委托订阅
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求消息</param>
        private static void OnTradeOrderSubscribeREQ(SessionInfo session, TradeOrderSubscribeREQ request)
        {
            //应答回报
            var response = new TradeOrderANS() { ErrorMessage = ErrorMessages.Success.Clone() };

            //检测批次号
            if (request.BatchSerialNo == 0)
            {
                // Only zero is rejected here. Any other value is used as a batch number.
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查找与创建交易请求
            Cubic.Business.BatchOrderProxyMgr orderProxy = null;
            if (!session.OrderBooks.TryGetValue(request.BatchSerialNo, out orderProxy)
                    || orderProxy == null)
            {
                // A batch unknown to this session gets a new proxy built from the serial number.
                // Its item updates are routed to this session, and it is stored so later cancels
                // on this session can find it.
                orderProxy = new Cubic.Business.BatchOrderProxyMgr(request.BatchSerialNo);

                //消息分发
                orderProxy.OrderItemUpdate += (o, args) =>
                {
                    OnTradeOrderItemUpdate(session, orderProxy, args.OrderItem, args.OrderRecord);
                };

                //订阅回报
                session.OrderBooks[orderProxy.Proxy.BatchSerialNo] = orderProxy;
            }

            //状态检测
            if (orderProxy.State == 'F')
            {
                // A proxy already in state 'F' reports its own error code and text, the same way
                // order submission does.
                response.ErrorMessage = new ErrorMessage
                {
                    ErrCode = orderProxy.ErrorCode,
                    ErrMsg = orderProxy.ErrorMsg
                };
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            response.BatchSerialNo = orderProxy.Proxy.BatchSerialNo;
            response.OrderItems = new List<TradeOrderANS.OrderItemANS>();

            //返回委托
            foreach (var item in orderProxy.OrderItemInfos)
            {
                // Each item is reported from the first element of its Records together with the
                // item's running totals. Items without any record are left out of the reply.
                var lastRecord = item.Records.FirstOrDefault();
                if (lastRecord != null)
                {
                    response.OrderItems.Add(new TradeOrderANS.OrderItemANS
                    {
                        SerialNo = lastRecord.OrigSerialNo,
                        OrderQty = item.TotalOrderQty,
                        ErrCode = lastRecord.ErrCode,
                        ErrMsg = lastRecord.ErrMsg,
                        KnockQty = item.TotalKnockQty,
                        KnockAvgPrice = item.KnockAvgPrice,
                        KnockAmt = item.TotalKnockAmt,
                    });
                }
            }

            //返回响应
            SendbackResponse(session, request.RequestID, response);
        }

        /// <summary>
        /// 交易委托变更
        /// </summary>
        /// <param name="session"></param>
        /// <param name="orderProxy"></param>
        /// <param name="orderItem"></param>
        /// <param name="record"></param>
        private static void OnTradeOrderItemUpdate(SessionInfo session, Cubic.Business.BatchOrderProxyMgr orderProxy, Cubic.Trade.BatchOrderProxyItemInfo orderItem, Cubic.Trade.OrderRecordBase record)
        {
            // Each push carries exactly one item and sets no ErrorMessage. Errors for that order
            // travel in the item's own ErrCode and ErrMsg, taken from the record that triggered
            // the update.
            var response = new TradeOrderANS();

            response.BatchSerialNo = orderProxy.Proxy.BatchSerialNo;
            response.OrderItems = new List<TradeOrderANS.OrderItemANS>();
            response.OrderItems.Add(new TradeOrderANS.OrderItemANS
            {
                SerialNo = record.OrigSerialNo,
                OrderQty = orderItem.TotalOrderQty,
                ErrCode = record.ErrCode,
                ErrMsg = record.ErrMsg,
                KnockQty = orderItem.TotalKnockQty,
                KnockAvgPrice = orderItem.KnockAvgPrice,
                KnockAmt = orderItem.TotalKnockAmt,
            });

            // The push uses request ID 0, because these updates arrive whenever the batch changes
            // rather than in answer to a request.
            BroadcastMessage(session, response);
        }

        private static void OnAccountInfoReq(SessionInfo session, AccountInfoReq request)
        {
            var response = new AccountInfoAns() { ErrorMessage = ErrorMessages.Success.Clone() };

            //检测参数
            if (string.IsNullOrWhiteSpace(request.AcctId))
            {
                // A blank account ID is rejected before any lookup. GetAccount would otherwise
                // return null for it.
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查找账户
            var acctInfo = GetAccount(request.AcctId, request.AcctAttribute);
            if (acctInfo == null)
            {
                //无效账户
                response.ErrorMessage = ErrorMessages.InvalidAcctId.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //账户是否可用
            try
            {
                // The status check matches the trade handlers: only whether GetAcctID throws
                // matters.
                Cubic.Trade.TradeCenter.TraCenter.GetAcctID(acctInfo.InternalAcctId);
            }
            catch (Exception)
            {
                response.ErrorMessage = ErrorMessages.InvalidAcctIdStatus.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查询账户信息
            var multiAccReq = new Protocol.QRYMultiAccountREQ();
            // The multi-account query carries exactly one item, the resolved internal account, so
            // at most one account's figures are expected back.
            multiAccReq.AccountInfoGroupGroup = new QRYMultiAccountREQ.AccountInfoGroup();
            multiAccReq.AccountInfoGroupGroup.Items.Add(new QRYMultiAccountREQ.AccountInfoGroup.AccountInfoGroupItem()
            {
                InternalAcctId = acctInfo.InternalAcctId
            });
            try
            {
                // The query goes to the Query service with the long timeout. Any exception,
                // including a timeout, becomes ProcessError without the exception text, unlike the
                // trade handlers.
                var multiAccAns = Cubic.Connection.ConnectionHelper.Request<QRYMultiAccountANS>(Cubic.Connection.ConnectionCenter.ConnCenter,
                        NorraBex.Service.ConstService.Query, multiAccReq, Cubic.Connection.Timeout.Long);

                //返回空值
                if (multiAccAns.MultiAccountGroup == null
                    || multiAccAns.MultiAccountGroup.Count() == 0)
                {
                    // A missing or empty group counts as no data and is answered with
                    // ReturnNullValue rather than with zeros.
                    response.ErrorMessage = ErrorMessages.ReturnNullValue.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                //只取第一条
                var acctInfoReal = multiAccAns.MultiAccountGroup.FirstOrDefault();

                // Only the first returned entry is used. Its TradeFrozenAmt is mapped onto the
                // reply's TradeFrozeAmt.
                response.UsableAmt = acctInfoReal.UsableAmt;
                response.MarginUsedAmt = acctInfoReal.MarginUsedAmt;
                response.RealRiskDegree = acctInfoReal.RealRiskDegree;
                response.TradeFrozeAmt = acctInfoReal.TradeFrozenAmt;

                //返回成功
                SendbackResponse(session, request.RequestID, response);
            }
            catch (Exception)
            {
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                SendbackResponse(session, request.RequestID, response);
            }
        }

        /// <summary>
        /// 查询股票仓位
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        private static void OnQryStockPositionReq(SessionInfo session, QRYStockPositionReq request)
        {
            // The stock position reply is computed per position from the backend's raw quantities
            // and amounts plus the latest price from the quotation center.
            var response = new QRYStockPositionAns() { ErrorMessage = ErrorMessages.Success.Clone() };

            //检测参数
            if (string.IsNullOrWhiteSpace(request.AcctId))
            {
                response.ErrorMessage = ErrorMessages.InvalidParameters.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查找账户
            var acctInfo = GetAccount(request.AcctId, request.AcctAttribute);
            if (acctInfo == null)
            {
                //无效账户
                response.ErrorMessage = ErrorMessages.InvalidAcctId.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //账户是否可用
            try
            {
                Cubic.Trade.TradeCenter.TraCenter.GetAcctID(acctInfo.InternalAcctId);
            }
            catch (Exception)
            {
                response.ErrorMessage = ErrorMessages.InvalidAcctIdStatus.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            //查询组合持仓
            var positionReq = new Protocol.QRYStockPositionREQ();

            //账户ID
            positionReq.InternalAcctId = acctInfo.InternalAcctId;

            try
            {
                // The position query goes to the Query service with the long timeout. An empty
                // result is treated as an error and not as an empty list.
                var positionAns = Cubic.Connection.ConnectionHelper.Request<QRYStockPositionANS>(Cubic.Connection.ConnectionCenter.ConnCenter,
                        NorraBex.Service.ConstService.Query, positionReq, Cubic.Connection.Timeout.Long);

                if (positionAns.StockPositionGroupGroup == null
                    || positionAns.StockPositionGroupGroup.Count() == 0)
                {
                    response.ErrorMessage = ErrorMessages.ReturnNullValue.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                response.StockPositionItems = new List<QRYStockPositionAns.StockPositionItem>();
                foreach (var item in positionAns.StockPositionGroupGroup)
                {
                    var realItem = new QRYStockPositionAns.StockPositionItem();
                    realItem.ExchId = item.ExchID;
                    realItem.StkId = item.StkID;
                    realItem.UsableQty = item.UsableQty;
                    // The real-time quantity computed below is Usable + TDCloseFrozen + TDOpen +
                    // ExceptFrozen + NeedSettle − Rights. For example, 100 + 20 + 50 + 0 + 10 − 5
                    // gives 175.
                    realItem.TdOpenQty = item.TDOpenQty;
                    // The cost price computed below is (TDTotalOpenAmt + TDTotalOpenFee +
                    // PreviousCostAmt) / (TDTotalOpenQty + PreviousQty), and 0 when both
                    // quantities are 0. For example, (1000 + 5 + 2000) / (100 + 200) gives about
                    // 10.0167.
                    realItem.TdCloseFrozenQty = item.TDCloseFrozenQty;

                    //实时仓位数量
                    realItem.RealTimePositionQty = item.UsableQty 
                        + item.TDCloseFrozenQty + item.TDOpenQty
                        + item.ExceptFrozenQty + item.NeedSettleQty
                        - item.RightsQty;

                    //实时成本价
                    realItem.RealtimeCostPrice = (item.TDTotalOpenQty + item.PreviousQty == 0)
                        ? 0 :
                        (item.TDTotalOpenAmt + item.TDTotalOpenFee + item.PreviousCostAmt) / (item.TDTotalOpenQty + item.PreviousQty);

                    //实时行情各自
                    var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(string.Concat(item.ExchID, item.StkID));
                    // An unknown symbol gives NewPrice 0 and adds no accrued interest. Market
                    // value is quantity × (price + accrued interest), and floating PnL is (price +
                    // interest − cost) × (quantity − NeedSettleQty). With 175, 11, 0 and 10.0167,
                    // that gives 1925 and about 162.25.
                    realItem.NewPrice = symbol == null ? 0 : symbol.GetLastPrice();

                    //当前市值
                    realItem.MarketValue = realItem.RealTimePositionQty * (realItem.NewPrice + (symbol == null ? 0 : symbol.AccuredInterest));

                    //当前浮动盈亏
                    realItem.FloatPnl = (realItem.NewPrice + (symbol == null ? 0 : symbol.AccuredInterest) - realItem.RealtimeCostPrice) * (realItem.RealTimePositionQty - item.NeedSettleQty);

                    //当前日内盈亏
                    realItem.RealizedIncome = item.TDTotalCloseAmt - item.TDTotalCloseFee
                        - realItem.RealtimeCostPrice * item.TDTotalCloseQty;

                    // The realized income computed above is close amount − close fee − cost price
                    // × close quantity. For example, 600 − 3 − 10.0167 × 50 gives about 96.17. The
                    // raw day totals follow so the client receives the inputs as well.
                    realItem.TdTotalOpenAmt = item.TDTotalOpenAmt;
                    realItem.TdTotalOpenQty = item.TDTotalOpenQty;
                    realItem.TdTotalOpenFee = item.TDTotalOpenFee;
                    realItem.TdTotalCloseAmt = item.TDTotalCloseAmt;
                    realItem.TdTotalCloseQty = item.TDTotalCloseQty;
                    realItem.TdTotalCloseFee = item.TDTotalCloseFee;

                    // The previous-day cost and quantity are passed through unchanged. Together
                    // with the day totals above, they are the inputs of the cost price.
                    realItem.PreviousCostAmt = item.PreviousCostAmt;
                    realItem.PreviousQty = item.PreviousQty;

                    //装填
                    response.StockPositionItems.Add(realItem);
                }

                //返回成功
                SendbackResponse(session, request.RequestID, response);
            }
            catch (Exception)
            {
                // Any exception while querying or computing positions discards the partly filled
                // list and replies ProcessError without the exception text.
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                SendbackResponse(session, request.RequestID, response);
            }
        }

        private static void OnQryOptionPositionReq(SessionInfo session, QRYOptionPositionReq request)
        {
            var response = new QRYOptionPositionAns() { ErrorMessage = ErrorMessages.Success.Clone() };
            // A blank account ID skips the lookup entirely. Unlike the other account handlers, no
            // trade-center status check follows.
            var acctInfo = string.IsNullOrWhiteSpace(request.AcctId) ? null : GetAccount(request.AcctId, request.AcctAttribute);
            if (acctInfo == null)
            {
                // The error tells a missing ID (InvalidParameters) apart from an ID that matched
                // no account (InvalidAcctId).
                response.ErrorMessage = string.IsNullOrWhiteSpace(request.AcctId) ? ErrorMessages.InvalidParameters.Clone() : ErrorMessages.InvalidAcctId.Clone();
                SendbackResponse(session, request.RequestID, response);
                return;
            }

            var positionReq = new Protocol.QRYOptionStockPositionREQ();
            positionReq.InternalAcctId = acctInfo.InternalAcctId;
            try
            {
                // Option positions come from the Trade_CNF service rather than the Query service
                // used by the other two queries, again with the long timeout.
                var positionAns = Cubic.Connection.ConnectionHelper.Request<QRYOptionStockPositionANS>(Cubic.Connection.ConnectionCenter.ConnCenter,
                        NorraBex.Service.ConstService.Trade_CNF, positionReq, Cubic.Connection.Timeout.Long);
                if (positionAns.OptionStockPositionGroupGroup == null
                    || positionAns.OptionStockPositionGroupGroup.Count() == 0)
                {
                    response.ErrorMessage = ErrorMessages.ReturnNullValue.Clone();
                    SendbackResponse(session, request.RequestID, response);
                    return;
                }

                response.OptionPositionItems = new List<QRYOptionPositionAns.OptionPositionItem>();
                foreach (var item in positionAns.OptionStockPositionGroupGroup)
                {
                    // Fields are copied from the backend item as they are. Only NewPrice comes
                    // from the quotation center, and it is 0 when the symbol is unknown.
                    var symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(string.Concat(item.ExchID, item.StkID));
                    response.OptionPositionItems.Add(new QRYOptionPositionAns.OptionPositionItem
                    {
                        ExchId = item.ExchID,
                        StkId = item.StkID,
                        BSType = item.BSType,
                        CurrentQty = item.CurrentQty,
                        UsableQty = item.UsableQty,
                        TdCloseFrozenQty = item.TDCloseFrozenQty,
                        PreviousQty = item.PreviousQty,
                        TdTotalOpenQty = item.TDTotalOpenQty,
                        TdTotalCloseQty = item.TDTotalCloseQty,
                        TdTotalOpenAmt = item.TDTotalOpenAmt,
                        TdTotalCloseAmt = item.TDTotalCloseAmt,
                        MarginUsedAmt = item.MarginUsedAmt,
                        TotalPnl = item.TotalPnL,
                        NewPrice = symbol == null ? 0 : symbol.GetLastPrice()
                    });
                }
                SendbackResponse(session, request.RequestID, response);
            }
            catch (Exception)
            {
                // As with stock positions, any failure replaces the whole answer with ProcessError
                // and no detail.
                response.ErrorMessage = ErrorMessages.ProcessError.Clone();
                SendbackResponse(session, request.RequestID, response);
            }
        }
    }
}
