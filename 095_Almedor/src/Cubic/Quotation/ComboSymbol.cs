/*
 * Represents a combo basket symbol. The constructor sets open order price bounds, two decimals and
 * no direct buy/sell orders. Basic information arrives only through UpdateComboBaseInfo from the
 * basket query, which applies the static and dynamic parts under UpdateLock. Each quote update
 * calls the base first and then sets the buy/sell auto cost prices and the first bid and ask from
 * the item. The subscription key joins market code, message, quotation code and auth code as
 * padded fields.
 */
using System;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Protocol;

namespace Cubic.Quotation
{
    public class ComboSymbol : CNSymbol
    {
        private string trackIndexID;
        /// <summary>
        /// 组合指数代码
        /// </summary>
        public string TrackIndexID
        {
            get
            {
                return trackIndexID;
            }
            // Only UpdateStaticBasketBasicInfo sets it, and every set raises PropertyChanged even
            // when the value is unchanged.
            private set
            {
                trackIndexID = value;
                OnPropertyChanged("TrackIndexID");
            }
        }

        private double buyAutoCostPrice;
        /// <summary>
        /// 买入参考价格
        /// </summary>
        public double BuyAutoCostPrice
        {
            get
            {
                return buyAutoCostPrice;
            }
            // Set from each quote update; every assignment raises PropertyChanged, even when the
            // value is unchanged.
            set
            {
                buyAutoCostPrice = value;
                OnPropertyChanged("BuyAutoCostPrice");
            }
        }

        private double sellAutoCostPrice;
        /// <summary>
        /// 卖出参考价格
        /// </summary>
        public double SellAutoCostPrice
        {
            get
            {
                return sellAutoCostPrice;
            }
            set
            {
                sellAutoCostPrice = value;
                OnPropertyChanged("SellAutoCostPrice");
            }
        }

        #region protected methods

        internal ComboSymbol(ComboMarket market, string serverCode, string name)
            : base(market, serverCode, name)
        {
            // The bounds stay open, from 0 to double.MaxValue, until basket dynamic info replaces
            // them.
            this.MaxOrderPrice = double.MaxValue;
            this.MinOrderPrice = 0;
            this.Decimal = 2;
            this.IsCanOrderBS = false;
            SymbolType = SymbolType.IGroup;
        }

        public override double GetPreviousPrice()
        {
            // A combo's previous price is its close price.
            return ClosePrice;
        }
        #endregion


        #region internal methods

        internal bool UpdateComboBaseInfo(QRYBasketBasicInfoANS.ComboBasicInfo.ComboBasicInfoItem item)
        {
            // A null item returns false and leaves the symbol unchanged.
            if (item == null)
            {
                return false;
            }
            // Both parts are applied under one lock, so another update holding UpdateLock can't
            // interleave with them.
            lock (UpdateLock)
            {
                UpdateStaticBasketBasicInfo(item);
                UpdateDynamicBasketBasicInfo(item);
            }
            // The symbol is marked initialized only after both parts are applied.
            IsInitBasicInformation = true;
            return true;
        }

        #endregion
        /// <summary>
        /// Subscribed static basic info is ignored; static data comes only from the basket query.
        /// </summary>
        protected override void UpdateStaticBasicInfo(MKTSubscribeBasicInfoANS item)
        {
            //无需实现
        }

        private void UpdateStaticBasketBasicInfo(QRYBasketBasicInfoANS.ComboBasicInfo.ComboBasicInfoItem item)
        {
            ExchID = (char)item.ExchID;

            // An ordinal name change clears the abbreviated names first, so they aren't kept for
            // the new name.
            if (!string.Equals(Name, (string)item.StkName, StringComparison.Ordinal))
            {
                AbbrNames.Clear();
            }
            Name = (string)item.StkName;
            // Code comes from the item's UserOwnerID, not from the StkID used to look the symbol
            // up.
            Code = (string)item.UserOwnerID;
            //组合特有信息
            this.TrackIndexID = (string)item.TrackIndexID;
            this.ContractTimes = item.ContractTimes;
            try
            {
                // A bad begin date is logged and leaves BegingDate as it was; the other static
                // fields are already applied.
                BegingDate = DateTimeHelper.ToDate((int)(long)item.BeginDate);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "上市日期BegingDate转换失败");
            }
        }

        protected override void UpdateDynamicBasicInfo(MKTSubscribeBasicInfoANS item)
        {
            // Sets the same four price fields as the basket dynamic info.
            MaxOrderPrice = item.MaxOrderPrice;
            MinOrderPrice = item.MinOrderPrice;
            ClosePrice = item.Closeprice;
            OpenPrice = item.OpenPrice;
        }

        private void UpdateDynamicBasketBasicInfo(QRYBasketBasicInfoANS.ComboBasicInfo.ComboBasicInfoItem item)
        {
            MaxOrderPrice = item.MaxOrderPrice;
            MinOrderPrice = item.MinOrderPrice;
            ClosePrice = item.Closeprice;
            OpenPrice = item.OpenPrice;
        }

        protected override void UpdateTick(MKTSubscribeQuotationANS item)
        {
            // The base update runs first, then these four fields are set from the item.
            base.UpdateTick(item);
            BuyAutoCostPrice = (double)item.BuyAutoCostPrice;
            SellAutoCostPrice = (double)item.SellAutoCostPrice;
            BuyPrice1 = (double)item.BuyPrice1;
            SellPrice1 = (double)item.SellPrice1;
        }
        protected override void UpdateTick(MKTGetQuotationANS.SymbolQuotation.SymbolQuotationItem item)//增加股票类型
        {
            base.UpdateTick(item);
            BuyAutoCostPrice = (double)item.BuyAutoCostPrice;
            SellAutoCostPrice = (double)item.SellAutoCostPrice;
            BuyPrice1 = (double)item.BuyPrice;
            SellPrice1 = (double)item.SellPrice;
        }

        protected override void UpdateTick(MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem item)
        {
            base.UpdateTick(item);
            BuyAutoCostPrice = (double)item.BuyAutoCostPrice;
            SellAutoCostPrice = (double)item.SellAutoCostPrice;
            BuyPrice1 = (double)item.BuyPrice;
            SellPrice1 = (double)item.SellPrice;
        }
        protected override string GetSubscribeKey(string subscribemessage)
        {
            // A null or blank message throws ArgumentException, with the parameter name as its
            // message.
            if (string.IsNullOrWhiteSpace(subscribemessage))
            {
                throw new ArgumentException("subscribemessage");
            }

            // For example, market "CB", message "5" and quotation code "ABC" give
            // "CB:05:#######ABC:", followed by the auth code left-padded with '#' to 20. PadLeft
            // never cuts values that are already longer.
            return Market.Code + ":" + subscribemessage.PadLeft(2, '0')
                        + ":" + QuotationCode.PadLeft(10, '#')
                        + ":" + QuotationCenter.QuotCenter.AuthCode.PadLeft(20, '#');
        }

    }
}
