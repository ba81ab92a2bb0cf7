/*
 * Turns a JSON payload into the request object chosen by its numeric message code, using Json.NET.
 * Only the request codes listed in the switch are recognised. Any other code, including response
 * codes such as 2002 or 2012, is printed to the console and yields null, so a null result marks an
 * unknown code.
 */
using Cubic.Server;
using Newtonsoft.Json;
using System;

namespace Cubic.Server
{
    /// <summary>
    /// 客户监控发送的消息解析类。
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Each type's parameterless constructor sets MsgCode, but Json.NET then assigns any
        /// MsgCode found in the JSON, so the result carries the payload's value when it has one.
        /// </summary>
        public static MessageBase Parse(UInt32 msgCode, string json)
        {
            MessageBase message=null;
            // The case labels are the MSGCODE constants, so two message types given the same code
            // would stop this switch from compiling.
            switch (msgCode)
            {
                #region 登录、退出
                case LoginRequest.MSGCODE:
                    message = JsonConvert.DeserializeObject<LoginRequest>(json);
                    break;
                #endregion
                #region 行情
                case QuotationQueryREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<QuotationQueryREQ>(json);
                    break;
                case QuotationSubscribeREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<QuotationSubscribeREQ>(json);
                    break;

                #endregion
                #region 交易
                case TradeOrderREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<TradeOrderREQ>(json);
                    break;
                case TradeOrderSubscribeREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<TradeOrderSubscribeREQ>(json);
                    break;
                case TradeCancelAllOrderREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<TradeCancelAllOrderREQ>(json);
                    break;
                case TradeCancelOrderREQ.MSGCODE:
                    message = JsonConvert.DeserializeObject<TradeCancelOrderREQ>(json);
                    break;
                #endregion
                #region 账户
                case AccountInfoReq.MSGCODE:
                    message = JsonConvert.DeserializeObject<AccountInfoReq>(json);
                    break;
                case QRYStockPositionReq.MSGCODE:
                    message = JsonConvert.DeserializeObject<QRYStockPositionReq>(json);
                    break;
                case QRYOptionPositionReq.MSGCODE:
                    message = JsonConvert.DeserializeObject<QRYOptionPositionReq>(json);
                    break;
                #endregion
                default:
                    Console.WriteLine(string.Format("不能够识别的消息:{0}", json));
                    break;
            }
            return message;
        }
    }
}
