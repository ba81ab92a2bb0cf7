/*
 * Represents a symbol that carries the fields of one protocol transfer order. Each property setter
 * stores its value and raises PropertyChanged with its own name. The two update methods copy the
 * same nine fields, one from a query answer item and one from a subscription answer. The
 * subscription key uses the same padded layout of market, message, code and auth code as
 * ComboSymbol.
 */
using System;
using Cubic.Connection;
using Protocol;

namespace Cubic.Quotation
{
    public class TransferSymbol : CNSymbol
    {
        #region Properties

        private string appointNo;

        public string AppointNo
        {
            get { return appointNo; }
            // The setters are internal, so only this assembly changes the fields; each assignment
            // notifies even when the value is the same.
            internal set
            {
                appointNo = value;
                OnPropertyChanged("AppointNo");
            }
        }

        private string stkID;

        public string StkID
        {
            get { return stkID; }
            internal set
            {
                stkID = value;
                OnPropertyChanged("StkID");
            }
        }

        private string statusCode;

        public string StatusCode
        {
            get { return statusCode; }
            internal set
            {
                statusCode = value;
                OnPropertyChanged("StatusCode");
            }
        }

        private string deskId;

        /// <summary>
        /// 交易桌编号
        /// </summary>
        public string DeskId
        {
            get { return deskId; }
            internal set
            {
                deskId = value;
                OnPropertyChanged("DeskId");
            }
        }

        private double orderPrice;

        public double OrderPrice
        {
            get { return orderPrice; }
            internal set
            {
                orderPrice = value;
                OnPropertyChanged("OrderPrice");
            }
        }

        private long orderQty;

        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty
        {
            get { return orderQty; }
            internal set
            {
                orderQty = value;
                OnPropertyChanged("OrderQty");
            }
        }

        private long orderTime;

        /// <summary>
        /// Kept as the raw long from the answer, with no conversion to a date.
        /// </summary>
        public long OrderTime
        {
            get { return orderTime; }
            internal set
            {
                orderTime = value;
                OnPropertyChanged("OrderTime");
            }
        }

        private string orderType;

        public string OrderType
        {
            get { return orderType; }
            internal set
            {
                orderType = value;
                OnPropertyChanged("OrderType");
            }
        }

        private string memo;

        public string Memo
        {
            get { return memo; }
            internal set
            {
                memo = value;
                OnPropertyChanged("Memo");
            }
        }

        #endregion

        /// <summary>
        /// name defaults to null and is passed to the base unchanged.
        /// </summary>
        internal TransferSymbol(CNMarketBase market, string serverCode, string name = null)
            : base(market, serverCode, name)
        {
           
        }

        /// <summary>
        /// 更新静态信息
        /// </summary>
        /// <param name="item">行情资料项</param>
        public void UpdateStaticTransferInfo(MKTGetProtocolTransferInfoANS.ProtocolTransferInfo.ProtocolTransferInfoItem item)
        {
            // The nine assignments raise nine PropertyChanged notifications, one per field; a null
            // item throws on the first access.
            AppointNo = item.AppointNo;
            DeskId = item.DeskId;
            Memo = item.memo;
            OrderPrice = item.OrderPrice;
            OrderQty = item.OrderQty;
            OrderTime = item.OrderTime;
            OrderType = item.OrderType;
            StatusCode = item.StatusCode;
            StkID = item.StkID;
        }

        /// <summary>
        /// 更新动态信息
        /// </summary>
        /// <param name="item">行情资料项</param>
        public void UpdateDynamicBasicInfo(MKTSubscribeProtocolTransferInfoANS item)
        {
            // Same fields and order as UpdateStaticTransferInfo, taken from the subscription
            // answer instead.
            AppointNo = item.AppointNo;
            DeskId = item.DeskId;
            Memo = item.memo;
            OrderPrice = item.OrderPrice;
            OrderQty = item.OrderQty;
            OrderTime = item.OrderTime;
            OrderType = item.OrderType;
            StatusCode = item.StatusCode;
            StkID = item.StkID;
        }

        protected override string GetSubscribeKey(string subscribemessage)
        {
            // A null or blank message throws ArgumentException, with the parameter name as its
            // message.
            if (string.IsNullOrWhiteSpace(subscribemessage))
            {
                throw new ArgumentException("subscribemessage");
            }

            // For example, market "TR", message "12" and code "600000" give "TR:12:####600000:",
            // followed by the auth code left-padded with '#' to 20.
            return Market.Code + ":" + subscribemessage.PadLeft(2, '0')
                        + ":" + QuotationCode.PadLeft(10, '#')
                        + ":" + QuotationCenter.QuotCenter.AuthCode.PadLeft(20, '#');
        }
    }
}
