/*
 * Builds the registry of Pairs message types and their repeating groups. The static constructor
 * first initializes the base Protocol manager. It then creates one instance, whose constructor
 * registers declared fields and every message and group listed in InitMessages, and hands that
 * instance to Register. Initialize is empty, so calling it only triggers that static constructor,
 * which runs once per application domain.
 */
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    public class MessageManager : QUABETRO.MessageManager
    {

        #region 自动生成区（注意：代码生成时会清空掉此处的任何内容）
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void InitComponents()
        {
        }
        private void InitFields()
        {
            RegisterDeclaredFields();
        } 
		/// <summary>
		/// 初始化PairsMessages中定义的所有自定义ICA消息
		/// </summary>        
		public static void Initialize()
        { 
        } 
        /// <summary>
        /// A static constructor runs at most once, before the first static member access such as
        /// Initialize. Base protocol registration goes first, so this manager's Register call comes
        /// after it.
        /// </summary>
        static MessageManager()
        {
            Protocol.MessageManager.Initialize();
            new MessageManager().Register();
        }
        
        /// <summary>
        /// Protected, so instances come only from the static constructor or from subclasses.
        /// InitFields runs before InitMessages, so declared fields are registered before any
        /// message or group.
        /// </summary>
        protected MessageManager()
        {
            this.InitFields();
            this.InitComponents();
            
			this.InitMessages();
        }
		#endregion

        /// <summary>
        /// Codes 10031xxx cover order request/answer and 10036xxx cover queries; requests take odd
        /// codes and their answers the next even code.
        /// </summary>
        private void InitMessages()
        {
            // Each RegisterMessage maps a MSGCODE to its message type. Each RegisterDictionary
            // that follows maps a group tag from FieldNumbers, with a name equal to that tag's
            // member name, to a prototype instance of the group. A new message needs a
            // RegisterMessage call, plus one RegisterDictionary call for each group it contains,
            // nested groups included.
            this.RegisterMessage(PairsTradeOrderREQ.MSGCODE, typeof(PairsTradeOrderREQ));
            this.RegisterDictionary(FieldNumbers.PairsTradeOrderDetails, "PairsTradeOrderDetails", new PairsTradeOrderREQ.PairsTradeOrderDetails());
            this.RegisterMessage(PairsTradeOrderANS.MSGCODE, typeof(PairsTradeOrderANS));
            this.RegisterDictionary(FieldNumbers.ParisTradeOrderANSDetails, "ParisTradeOrderANSDetails", new PairsTradeOrderANS.ParisTradeOrderANSDetails());
            this.RegisterMessage(QRYPairsTradeInfoREQ.MSGCODE, typeof(QRYPairsTradeInfoREQ));
            this.RegisterMessage(QRYPairsTradeInfoANS.MSGCODE, typeof(QRYPairsTradeInfoANS));
            this.RegisterDictionary(FieldNumbers.PairsTradeInfos, "PairsTradeInfos", new QRYPairsTradeInfoANS.PairsTradeInfos());
            // Groups nested inside a group item, such as PairsTradeShareHoldings inside
            // PairsTradeInfosItem, are registered under their own tags at the same level as the
            // outer group.
            this.RegisterDictionary(FieldNumbers.PairsTradeShareHoldings, "PairsTradeShareHoldings", new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeShareHoldings());
            this.RegisterDictionary(FieldNumbers.PairsTradeBatchSerialNos, "PairsTradeBatchSerialNos", new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos());
            this.RegisterDictionary(FieldNumbers.PairsTradePairsGroups, "PairsTradePairsGroups", new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradePairsGroups());
            this.RegisterMessage(QRYSetPairsSettingREQ.MSGCODE, typeof(QRYSetPairsSettingREQ));
            this.RegisterDictionary(FieldNumbers.SettingDetailInfos, "SettingDetailInfos", new QRYSetPairsSettingREQ.SettingDetailInfos());
            this.RegisterMessage(QRYSetPairsSettingANS.MSGCODE, typeof(QRYSetPairsSettingANS));
            this.RegisterMessage(QRYPairsSettingREQ.MSGCODE, typeof(QRYPairsSettingREQ));
            this.RegisterMessage(QRYPairsSettingANS.MSGCODE, typeof(QRYPairsSettingANS));
            this.RegisterDictionary(FieldNumbers.PairsSettingInfos, "PairsSettingInfos", new QRYPairsSettingANS.PairsSettingInfos());
            this.RegisterDictionary(FieldNumbers.QRYSettingDetailInfos, "QRYSettingDetailInfos", new QRYPairsSettingANS.PairsSettingInfos.PairsSettingInfosItem.QRYSettingDetailInfos());
            this.RegisterMessage(QRYSetPairsAccountGroupREQ.MSGCODE, typeof(QRYSetPairsAccountGroupREQ));
            this.RegisterMessage(QRYSetPairsAccountGroupANS.MSGCODE, typeof(QRYSetPairsAccountGroupANS));
            this.RegisterMessage(QRYPairsAccountGroupREQ.MSGCODE, typeof(QRYPairsAccountGroupREQ));
            this.RegisterMessage(QRYPairsAccountGroupANS.MSGCODE, typeof(QRYPairsAccountGroupANS));
            this.RegisterDictionary(FieldNumbers.PairsAccountGroups, "PairsAccountGroups", new QRYPairsAccountGroupANS.PairsAccountGroups());
            this.RegisterMessage(QRYHisPairsSpreadREQ.MSGCODE, typeof(QRYHisPairsSpreadREQ));
            // Requests can carry groups too: QRYHisPairsSpreadREQ registers two, with tags 33312
            // and 33313.
            this.RegisterDictionary(FieldNumbers.PairsTradeShouldQtyGroup1, "PairsTradeShouldQtyGroup1", new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup1());
            this.RegisterDictionary(FieldNumbers.PairsTradeShouldQtyGroup2, "PairsTradeShouldQtyGroup2", new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup2());
            this.RegisterMessage(QRYHisPairsSpreadANS.MSGCODE, typeof(QRYHisPairsSpreadANS));
            this.RegisterDictionary(FieldNumbers.PairsSpreadGroup, "PairsSpreadGroup", new QRYHisPairsSpreadANS.PairsSpreadGroup());
        }
    }
}
