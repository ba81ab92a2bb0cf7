using QUABETRO;
using System;
using Protocol;

namespace FSArbMessages
{
    /// <summary>
    /// 
    /// FSArb 交提模块消息
    /// 
    /// </summary>
    public class MessageManager : QUABETRO.MessageManager
    {
        /// <summary>
        /// Runs once per AppDomain. The base protocol messages are registered before this module's
        /// own codes, so the shared field numbers exist first.
        /// </summary>
        static MessageManager()
        {
            Protocol.MessageManager.Initialize();
            // The instance is used only for its constructor's registrations and is then dropped.
            new MessageManager().Register();
        }

        /// <summary>
        /// Left empty on purpose. Calling it is enough to force the static constructor to run
        /// before first use.
        /// </summary>
        public static void Initialize()
        {
            //do nothing
        }

        /// <summary>
        /// Protected so that only the static constructor and subclasses create instances. Fields
        /// and components are set up before the messages that refer to them.
        /// </summary>
        protected MessageManager()
        {
            InitFields();

            InitComponents();
            
            InitMessages();
        }

        private void InitComponents()
        {
            
        }

        private void InitFields()
        {
            RegisterDeclaredFields();
        }

        /// <summary>
        /// Each message code must map to exactly one type, and each group field number to a
        /// prototype of its group class. The parser builds groups from these prototypes when
        /// decoding.
        /// </summary>
        private void InitMessages()
        {
            #region FSArbMessages
            #region 10020001 SETFSArbAccountREQ SETFSArbAccount请求

            RegisterMessage(SETFSArbAccountREQ.MSGCODE, typeof(SETFSArbAccountREQ));
            // A group number is registered together with the message that carries it. A group used
            // by several messages needs only one registration.
            RegisterDictionary(FieldNumbers.FSArbAccount, "FSArbAccount", new SETFSArbAccountREQ.FSArbAccount());
            #endregion

            #region 10020002 SETFSArbAccountANS SETFSArbAccount应答

            RegisterMessage(SETFSArbAccountANS.MSGCODE, typeof(SETFSArbAccountANS));
            #endregion

            #region 10020003 QRYFSArbAccountREQ QRYFSArbAccount请求

            RegisterMessage(QRYFSArbAccountREQ.MSGCODE, typeof(QRYFSArbAccountREQ));
            #endregion

            #region 10020004 QRYFSArbAccountANS QRYFSArbAccount应答

            RegisterMessage(QRYFSArbAccountANS.MSGCODE, typeof(QRYFSArbAccountANS));
            RegisterDictionary(FieldNumbers.QueryFSArbAccount, "QueryFSArbAccount", new QRYFSArbAccountANS.QueryFSArbAccount());
            #endregion

            #region 10021001 FSArbTRDOrderREQ FSArbTRDOrder下单请求

            RegisterMessage(FSArbTRDOrderREQ.MSGCODE, typeof(FSArbTRDOrderREQ));
            // An order request carries two groups, so both of their numbers must be registered
            // here.
            RegisterDictionary(FieldNumbers.FSArbOrderDetails, "FSArbOrderDetails", new FSArbTRDOrderREQ.FSArbOrderDetails());
            RegisterDictionary(FieldNumbers.FSStockShouldQtyGroup, "FSStockShouldQtyGroup", new FSArbTRDOrderREQ.FSStockShouldQtyGroup());
            #endregion

            #region 10021002 FSArbTRDTradeOrderANS FSArbTRDTrade下单应答

            RegisterMessage(FSArbTRDTradeOrderANS.MSGCODE, typeof(FSArbTRDTradeOrderANS));
            RegisterDictionary(FieldNumbers.FSArbTradeOrderANSDetails, "FSArbTradeOrderANSDetails", new FSArbTRDTradeOrderANS.FSArbTradeOrderANSDetails());
            #endregion

            #region 10021003 FSArbTRDAdjustQtyREQ FSArbTRDAdjustQty 调整数量请求

            RegisterMessage(FSArbTRDAdjustQtyREQ.MSGCODE, typeof(FSArbTRDAdjustQtyREQ));
            RegisterDictionary(FieldNumbers.FSArbAdjustQtyDetails, "FSArbAdjustQtyDetails", new FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails());
            #endregion

            #region 10021004 FSArbTRDAdjustQtyANS FSArbTRDAdjustQty 调整数量应答

            RegisterMessage(FSArbTRDAdjustQtyANS.MSGCODE, typeof(FSArbTRDAdjustQtyANS));
            RegisterDictionary(FieldNumbers.FSArbAdjustQtyANSDetails, "FSArbAdjustQtyANSDetails", new FSArbTRDAdjustQtyANS.FSArbAdjustQtyANSDetails());
            #endregion

            #region 10021005 FSArbStopREQ FSArb 终止交提请求

            RegisterMessage(FSArbStopREQ.MSGCODE, typeof(FSArbStopREQ));
            #endregion

            #region 10021006 FSArbStopANS FSArb 终止交提应答

            RegisterMessage(FSArbStopANS.MSGCODE, typeof(FSArbStopANS));
            #endregion

            #region 10021007 FSArbMergeArbitrageREQ FSArb 合并套利组合申请请求

            RegisterMessage(FSArbMergeArbitrageREQ.MSGCODE, typeof(FSArbMergeArbitrageREQ));
            #endregion

            #region 10021008 FSArbMergeArbitrageANS FSArb 合并套利组合申请应答

            RegisterMessage(FSArbMergeArbitrageANS.MSGCODE, typeof(FSArbMergeArbitrageANS));
            #endregion

            #region 10026001 QRYFSArbInfoREQ FSArb 交提信息请求

            RegisterMessage(QRYFSArbInfoREQ.MSGCODE, typeof(QRYFSArbInfoREQ));
            #endregion

            #region 10026002 QRYFSArbInfoANS FSArb 交提信息应答

            RegisterMessage(QRYFSArbInfoANS.MSGCODE, typeof(QRYFSArbInfoANS));
            // The info answer has four groups, and each one needs its own dictionary entry.
            RegisterDictionary(FieldNumbers.FSArbitragingInfos, "FSArbitragingInfos", new QRYFSArbInfoANS.FSArbitragingInfos());
            RegisterDictionary(FieldNumbers.FSArbStockHoldingInfos, "FSArbStockHoldingInfos", new QRYFSArbInfoANS.FSArbStockHoldingInfos());
            RegisterDictionary(FieldNumbers.FSArbFutureHoldingInfos, "FSArbFutureHoldingInfos", new QRYFSArbInfoANS.FSArbFutureHoldingInfos());
            RegisterDictionary(FieldNumbers.FSArbBatchSerialNoGroup, "FSArbBatchSerialNoGroup", new QRYFSArbInfoANS.FSArbBatchSerialNoGroup());
            #endregion
            #endregion
        }
    }

    #region FieldNumbers
    /// <summary>
    /// 定义域编号常量，范围由具体的协议决定
    /// </summary>
    public abstract class FieldNumbers : Protocol.FieldNumbers
    {
        /// <summary>
        /// Protected so the class serves only as a holder for constants. The group numbers here run
        /// from 33201 to 33211 and must not collide with Protocol.FieldNumbers.
        /// </summary>
        protected FieldNumbers()
        {
        }
        #region FSArbMessages
        #region 国内外交提账户组
        /// <summary>
        /// 国内外交提账户组
        /// </summary>
        public static readonly UInt16 FSArbAccount = 33201;
        #endregion

        #region 查询国内外交提账户组
        /// <summary>
        /// 查询国内外交提账户组
        /// </summary>
        public static readonly UInt16 QueryFSArbAccount = 33202;
        #endregion

        #region 交提下单组
        /// <summary>
        /// 交提下单组
        /// </summary>
        public static readonly UInt16 FSArbOrderDetails = 33203;
        #endregion

        #region 交提下单应答组
        /// <summary>
        /// 交提下单应答组
        /// </summary>
        public static readonly UInt16 FSArbTradeOrderANSDetails = 33204;
        #endregion

        #region 交提信息组
        /// <summary>
        /// 交提信息组
        /// </summary>
        public static readonly UInt16 FSArbitragingInfos = 33205;
        #endregion

        #region 股票持仓信息组
        /// <summary>
        /// 股票持仓信息组
        /// </summary>
        public static readonly UInt16 FSArbStockHoldingInfos = 33206;
        #endregion

        #region 期货持仓信息组
        /// <summary>
        /// 期货持仓信息组
        /// </summary>
        public static readonly UInt16 FSArbFutureHoldingInfos = 33207;
        #endregion

        #region 交提里的组合股票份额组
        /// <summary>
        /// 交提里的组合股票份额组
        /// </summary>
        public static readonly UInt16 FSStockShouldQtyGroup = 33208;
        #endregion

        #region 批次-交提流水号组
        /// <summary>
        /// 批次-交提流水号组
        /// </summary>
        public static readonly UInt16 FSArbBatchSerialNoGroup = 33209;
        #endregion

        #region 交提调整数量组
        /// <summary>
        /// 交提调整数量组
        /// </summary>
        public static readonly UInt16 FSArbAdjustQtyDetails = 33210;
        #endregion

        #region 交提调整数量应答组
        /// <summary>
        /// 交提调整数量应答组
        /// </summary>
        public static readonly UInt16 FSArbAdjustQtyANSDetails = 33211;
        #endregion
        #endregion
    }
    #endregion

}
