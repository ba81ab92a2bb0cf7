/*
 * Defines answer message 80056 as a data contract that keeps its top-level values in numbered
 * slots of StaticFields, plus a nested repeating group, SymbolBasicInfo, whose items each carry 58
 * slots. The static constructors of the message and of the item type register, under a lock and
 * only into an empty list, the ordered field tags each type recognizes. The property slot numbers
 * follow that tag order. Each typed property reads its slot with a cast and writes through
 * SetStaticFieldValue, except the group property, which stores into slot 11 directly. The group
 * and every item pass the same SymbolBasicInfo tag to their base constructors, and the item type
 * also declares 26 of its tags as required.
 */
using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Collections;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol {
  // _____________________________________________________________________.
  //                                                                     //
  // Message Starts
  // _____________________________________________________________________.
  [DataContract( Namespace = "http://hts.example/Protocol" )]
  public sealed class MKTGetBasicInfoANS : BusinessMessage< MKTGetBasicInfoANS > {
#region Constructors
    /// <summary>
    /// Passes MSGCODE (80056) to the base constructor, so every instance built through this
    /// constructor carries that message code; the body adds nothing else.
    /// </summary>
    public MKTGetBasicInfoANS() : base( MSGCODE ) { }
    /// <summary>
    /// Overrides the base hook that produces a blank object, returning a new instance of this exact
    /// sealed type; nothing is copied from the current instance.
    /// </summary>
    protected override object NewObject() { return new MKTGetBasicInfoANS(); }
#endregion Constructors

    /// <summary>
    /// Runs before the type is first used and fills the tag list for this message. The lock is
    /// taken on SyncRoot, reached through a cast to ICollection, the interface that declares that
    /// property.
    /// </summary>
    static MKTGetBasicInfoANS() {
      lock( ( ( ICollection ) Component< MKTGetBasicInfoANS >.FieldTagNums ).SyncRoot ) {
        // The list is filled only while it is empty, so if the tags are already present nothing is
        // appended and no tag is registered twice.
        if( Component< MKTGetBasicInfoANS >.FieldTagNums.Count == 0 ) {
          // Base tags are appended first, so the list starts with whatever GetBaseFieldTags
          // returns, ahead of this message's own seven.
          Component< MKTGetBasicInfoANS >.FieldTagNums.AddRange( GetBaseFieldTags() );
          // The order of these seven tags matches the slot numbers used by the properties below:
          // QuotationSource is the first and reads slot 5, and SymbolBasicInfo is the last and
          // backs slot 11. Keep the two in step when adding or moving a field.
          Component< MKTGetBasicInfoANS >.FieldTagNums.AddRange(
            new List< UInt16 > {
              FieldNumbers.QuotationSource,
              FieldNumbers.MarketTime,
              FieldNumbers.MarketQuotationChartTimes,
              FieldNumbers.TradeDay,
              FieldNumbers.StockBasicInfoStaticVer,
              FieldNumbers.StockBasicInfoDynamicVer,
              FieldNumbers.SymbolBasicInfo
            }
          );
        }  //// end if
      }  //// end lock
    }  //// end static sructor

    /// <summary>
    /// Message code for this answer, handed to the base constructor; being const, its value is
    /// compiled into every assembly that references it.
    /// </summary>
    public const UInt32 MSGCODE = 80056;

#region Get/Set
    /// <summary>
    /// Order 5 in the data contract equals the StaticFields slot number, and EmitDefaultValue false
    /// leaves the member out of serialized output while it holds its type's default value.
    /// </summary>
    [DataMember( Order = 5, EmitDefaultValue = false )]
    public StringField QuotationSource {
      // The getter casts whatever object the slot holds, so a slot holding a different field type
      // raises an InvalidCastException when read.
      get {  return ( StringField ) this.StaticFields[ 5 ];  }
      // Writes go through SetStaticFieldValue with the same index the getter reads, so both
      // accessors stay on slot 5.
      set {  SetStaticFieldValue(  5,  value ); }
    }  //// End Property QuotationSource

    [DataMember( Order = 6, EmitDefaultValue = false )]
    public StringField MarketTime {
      get {  return ( StringField ) this.StaticFields[ 6 ];  }
      set {  SetStaticFieldValue(  6,  value ); }
    }  //// End Property MarketTime

    [DataMember( Order = 7, EmitDefaultValue = false )]
    public StringField MarketQuotationChartTimes {
      get {  return ( StringField ) this.StaticFields[ 7 ];  }
      set {  SetStaticFieldValue(  7,  value ); }
    }  //// End Property MarketQuotationChartTimes

    /// <summary>
    /// TradeDay and the two version fields are Int64Field values in slots 8 to 10, matching the
    /// fourth to sixth tags of this message's own list.
    /// </summary>
    [DataMember( Order = 8, EmitDefaultValue = false )]
    public Int64Field TradeDay {
      get {  return ( Int64Field ) this.StaticFields[ 8 ];  }
      set {  SetStaticFieldValue(  8,  value ); }
    }  //// End Property TradeDay

    [DataMember( Order = 9, EmitDefaultValue = false )]
    public Int64Field StockBasicInfoStaticVer {
      get {  return ( Int64Field ) this.StaticFields[ 9 ];  }
      set {  SetStaticFieldValue(  9,  value ); }
    }  //// End Property StockBasicInfoStaticVer

    [DataMember( Order = 10, EmitDefaultValue = false )]
    public Int64Field StockBasicInfoDynamicVer {
      get {  return ( Int64Field ) this.StaticFields[ 10 ];  }
      set {  SetStaticFieldValue(  10,  value ); }
    }  //// End Property StockBasicInfoDynamicVer

    /// <summary>
    /// The group property uses slot 11, the slot of the last registered tag, SymbolBasicInfo.
    /// </summary>
    [DataMember( Order = 11, EmitDefaultValue = false )]
    public MKTGetBasicInfoANS.SymbolBasicInfo SymbolBasicInfoGroup {
      get { return ( MKTGetBasicInfoANS.SymbolBasicInfo ) this.StaticFields[ 11 ]; }
      // Unlike the other setters, this one assigns the slot directly instead of calling
      // SetStaticFieldValue, so the group is stored without passing through that helper. The typed
      // parameter means only a SymbolBasicInfo or null lands in slot 11 through this path.
      set { this.StaticFields[ 11 ] = value; }
    }  //// End Property SymbolBasicInfoGroup
#endregion Get/Set

    // _____________________________________________________________________.
    //                                                                     //
    // MKTGetBasicInfoANS Group Starts
    // _____________________________________________________________________.
    [DataContract( Namespace = "http://hts.example/Protocol" )]
    public sealed class SymbolBasicInfo : Group< SymbolBasicInfo.SymbolBasicInfoItem > {
      /// <summary>
      /// Tag for this repeating group, converted from the same FieldNumbers value that ends the
      /// message's tag list; the group and each of its items pass it to their base constructors.
      /// </summary>
      public static readonly Tag TAGNUM = ( Tag ) FieldNumbers.SymbolBasicInfo;
      private static SymbolBasicInfo.SymbolBasicInfoItem item = new SymbolBasicInfo.SymbolBasicInfoItem();

      /// <summary>
      /// Every group instance is built with the shared TAGNUM, so all instances carry the same tag.
      /// </summary>
      public SymbolBasicInfo() : base( TAGNUM ) {}
      /// <summary>
      /// Returns a new empty group of this nested type, qualified through MKTGetBasicInfoANS
      /// because the class is nested there; nothing is copied.
      /// </summary>
      protected override object NewObject() { return new MKTGetBasicInfoANS.SymbolBasicInfo(); }

      // _____________________________________________________________________.
      //                                                                     //
      // SymbolBasicInfo Group Starts
      // _____________________________________________________________________.
      [DataContract( Namespace = "http://hts.example/Protocol" )]
      public sealed class SymbolBasicInfoItem : GroupItem< SymbolBasicInfo.SymbolBasicInfoItem > {
        /// <summary>
        /// Registers the item's 58 tags and then its required subset, both under one lock on the
        /// tag list's SyncRoot. Unlike the message, no base tags are added, so the first tag,
        /// ActionFlag, lines up with slot 0 and the last, MarketQuotationChartTimes, with slot 57.
        /// </summary>
        static SymbolBasicInfoItem() {
          lock( ( ( ICollection ) Component< SymbolBasicInfoItem >.FieldTagNums ).SyncRoot ) {
            if( Component< SymbolBasicInfoItem >.FieldTagNums.Count == 0 ) {
              // The order here is the slot order of the properties below. For example,
              // OrderPriceUnit is the eleventh tag and reads slot 10, and Decimal is the twelfth
              // and reads slot 11. MarketTime and MarketQuotationChartTimes close the list at
              // slots 56 and 57.
              Component< SymbolBasicInfoItem >.FieldTagNums.AddRange(
                new List< UInt16 > {
                  FieldNumbers.ActionFlag,
                  FieldNumbers.ExchID,
                  FieldNumbers.TradeTimeZone,
                  FieldNumbers.ExchIDEx,
                  FieldNumbers.StkID,
                  FieldNumbers.StkName,
                  FieldNumbers.StkType,
                  FieldNumbers.TradeType,
                  FieldNumbers.StkIndustryType,
                  FieldNumbers.BeginDate,
                  FieldNumbers.OrderPriceUnit,
                  FieldNumbers.Decimal,
                  FieldNumbers.TradeUnit,
                  FieldNumbers.TradeStatus,
                  FieldNumbers.SuspendedFlag,
                  FieldNumbers.LowBuyQtyLimit,
                  FieldNumbers.LowSellQtyLimit,
                  FieldNumbers.HighBuyQtyLimit,
                  FieldNumbers.HighSellQtyLimit,
                  FieldNumbers.TotalCirculatingShare,
                  FieldNumbers.AccuredInterest,
                  FieldNumbers.PrevTotalMktKnockQty,
                  FieldNumbers.PrevTotalMktKnockAmt,
                  FieldNumbers.TotalIssueQty,
                  FieldNumbers.convertQty,
                  FieldNumbers.MaxOrderPrice,
                  FieldNumbers.MinOrderPrice,
                  FieldNumbers.Closeprice,
                  FieldNumbers.OpenPrice,
                  FieldNumbers.EndDate,
                  FieldNumbers.AccountDate,
                  FieldNumbers.OpenPosition,
                  FieldNumbers.PreOpenPosition,
                  FieldNumbers.ContractTimes,
                  FieldNumbers.ContractSerialNo,
                  FieldNumbers.PreSettlementPrice,
                  FieldNumbers.SettlementPrice,
                  FieldNumbers.TotalQty,
                  FieldNumbers.F_productId,
                  FieldNumbers.F_MappingContractId,
                  FieldNumbers.StkDeliveryDays,
                  FieldNumbers.MaxLimitOrderQty,
                  FieldNumbers.MinLimitOrderQty,
                  FieldNumbers.MaxMarketOrderQty,
                  FieldNumbers.MinMarketOrderQty,
                  FieldNumbers.RepurchaseDay,
                  FieldNumbers.OptionCPFlag,
                  FieldNumbers.ExecPrice,
                  FieldNumbers.BasicStkId,
                  FieldNumbers.OptionType,
                  FieldNumbers.BigMarginFlag,
                  FieldNumbers.HV,
                  FieldNumbers.FundApplyRedemptionPrice,
                  FieldNumbers.MarketMarkerQty,
                  FieldNumbers.TransferType,
                  FieldNumbers.StkOrderStatus,
                  FieldNumbers.MarketTime,
                  FieldNumbers.MarketQuotationChartTimes
                }
              );
            }  //// end if
            // The required list is checked apart from the full list, so it is set even when the
            // full list was already populated, and it is left alone when it already holds entries.
            if( Component< SymbolBasicInfo.SymbolBasicInfoItem >.StaticRequireFieldTagNums.Count == 0 ) {
              // Replaces the list object instead of appending to it. Its 26 tags are a subset of
              // the 58 above, in the same relative order. Optional tags such as TradeTimeZone,
              // ExchIDEx, StkIndustryType and BeginDate are left out, while StkOrderStatus in slot
              // 55 is included.
              Component< SymbolBasicInfo.SymbolBasicInfoItem >.StaticRequireFieldTagNums =
                new List< UInt16 > {
                  FieldNumbers.ActionFlag,
                  FieldNumbers.ExchID,
                  FieldNumbers.StkID,
                  FieldNumbers.StkName,
                  FieldNumbers.StkType,
                  FieldNumbers.TradeType,
                  FieldNumbers.OrderPriceUnit,
                  FieldNumbers.Decimal,
                  FieldNumbers.TradeUnit,
                  FieldNumbers.TradeStatus,
                  FieldNumbers.SuspendedFlag,
                  FieldNumbers.LowBuyQtyLimit,
                  FieldNumbers.LowSellQtyLimit,
                  FieldNumbers.HighBuyQtyLimit,
                  FieldNumbers.HighSellQtyLimit,
                  FieldNumbers.TotalCirculatingShare,
                  FieldNumbers.AccuredInterest,
                  FieldNumbers.PrevTotalMktKnockQty,
                  FieldNumbers.PrevTotalMktKnockAmt,
                  FieldNumbers.TotalIssueQty,
                  FieldNumbers.convertQty,
                  FieldNumbers.MaxOrderPrice,
                  FieldNumbers.MinOrderPrice,
                  FieldNumbers.Closeprice,
                  FieldNumbers.OpenPrice,
                  FieldNumbers.StkOrderStatus
                };
            }  //// end if
          }  //// end lock
        }  //// end static sructor

        /// <summary>
        /// Slot 0 holds ActionFlag, the first registered tag and also the first required one; as in
        /// the message, each Order value equals the slot index.
        /// </summary>
        [DataMember( Order = 0, EmitDefaultValue = false )]
        public CharField ActionFlag {
          get {  return ( CharField ) this.StaticFields[ 0 ];  }
          set {  SetStaticFieldValue(  0,  value ); }
        }  //// End Property ActionFlag

        /// <summary>
        /// ExchID is a CharField in slot 1, while ExchIDEx in slot 3 is a StringField; only ExchID
        /// is in the required list.
        /// </summary>
        [DataMember( Order = 1, EmitDefaultValue = false )]
        public CharField ExchID {
          get {  return ( CharField ) this.StaticFields[ 1 ];  }
          set {  SetStaticFieldValue(  1,  value ); }
        }  //// End Property ExchID

        /// <summary>
        /// TradeTimeZone and ExchIDEx, in slots 2 and 3, are registered but not required, so an
        /// item may omit them.
        /// </summary>
        [DataMember( Order = 2, EmitDefaultValue = false )]
        public StringField TradeTimeZone {
          get {  return ( StringField ) this.StaticFields[ 2 ];  }
          set {  SetStaticFieldValue(  2,  value ); }
        }  //// End Property TradeTimeZone

        [DataMember( Order = 3, EmitDefaultValue = false )]
        public StringField ExchIDEx {
          get {  return ( StringField ) this.StaticFields[ 3 ];  }
          set {  SetStaticFieldValue(  3,  value ); }
        }  //// End Property ExchIDEx

        [DataMember( Order = 4, EmitDefaultValue = false )]
        public StringField StkID {
          get {  return ( StringField ) this.StaticFields[ 4 ];  }
          set {  SetStaticFieldValue(  4,  value ); }
        }  //// End Property StkID

        [DataMember( Order = 5, EmitDefaultValue = false )]
        public StringField StkName {
          get {  return ( StringField ) this.StaticFields[ 5 ];  }
          set {  SetStaticFieldValue(  5,  value ); }
        }  //// End Property StkName

        [DataMember( Order = 6, EmitDefaultValue = false )]
        public StringField StkType {
          get {  return ( StringField ) this.StaticFields[ 6 ];  }
          set {  SetStaticFieldValue(  6,  value ); }
        }  //// End Property StkType

        [DataMember( Order = 7, EmitDefaultValue = false )]
        public StringField TradeType {
          get {  return ( StringField ) this.StaticFields[ 7 ];  }
          set {  SetStaticFieldValue(  7,  value ); }
        }  //// End Property TradeType

        [DataMember( Order = 8, EmitDefaultValue = false )]
        public StringField StkIndustryType {
          get {  return ( StringField ) this.StaticFields[ 8 ];  }
          set {  SetStaticFieldValue(  8,  value ); }
        }  //// End Property StkIndustryType

        /// <summary>
        /// BeginDate and EndDate are Int64Field values in slots 9 and 29, and neither is in the
        /// required list.
        /// </summary>
        [DataMember( Order = 9, EmitDefaultValue = false )]
        public Int64Field BeginDate {
          get {  return ( Int64Field ) this.StaticFields[ 9 ];  }
          set {  SetStaticFieldValue(  9,  value ); }
        }  //// End Property BeginDate

        /// <summary>
        /// OrderPriceUnit and Decimal, in slots 10 and 11, are both required; the item stores them
        /// as separate fields and does no arithmetic with them.
        /// </summary>
        [DataMember( Order = 10, EmitDefaultValue = false )]
        public DoubleField OrderPriceUnit {
          get {  return ( DoubleField ) this.StaticFields[ 10 ];  }
          set {  SetStaticFieldValue(  10,  value ); }
        }  //// End Property OrderPriceUnit

        [DataMember( Order = 11, EmitDefaultValue = false )]
        public Int32Field Decimal {
          get {  return ( Int32Field ) this.StaticFields[ 11 ];  }
          set {  SetStaticFieldValue(  11,  value ); }
        }  //// End Property Decimal

        [DataMember( Order = 12, EmitDefaultValue = false )]
        public Int32Field TradeUnit {
          get {  return ( Int32Field ) this.StaticFields[ 12 ];  }
          set {  SetStaticFieldValue(  12,  value ); }
        }  //// End Property TradeUnit

        [DataMember( Order = 13, EmitDefaultValue = false )]
        public CharField TradeStatus {
          get {  return ( CharField ) this.StaticFields[ 13 ];  }
          set {  SetStaticFieldValue(  13,  value ); }
        }  //// End Property TradeStatus

        [DataMember( Order = 14, EmitDefaultValue = false )]
        public CharField SuspendedFlag {
          get {  return ( CharField ) this.StaticFields[ 14 ];  }
          set {  SetStaticFieldValue(  14,  value ); }
        }  //// End Property SuspendedFlag

        /// <summary>
        /// The four quantity limits in slots 15 to 18 are Int64Field values, and all four are
        /// required.
        /// </summary>
        [DataMember( Order = 15, EmitDefaultValue = false )]
        public Int64Field LowBuyQtyLimit {
          get {  return ( Int64Field ) this.StaticFields[ 15 ];  }
          set {  SetStaticFieldValue(  15,  value ); }
        }  //// End Property LowBuyQtyLimit

        [DataMember( Order = 16, EmitDefaultValue = false )]
        public Int64Field LowSellQtyLimit {
          get {  return ( Int64Field ) this.StaticFields[ 16 ];  }
          set {  SetStaticFieldValue(  16,  value ); }
        }  //// End Property LowSellQtyLimit

        [DataMember( Order = 17, EmitDefaultValue = false )]
        public Int64Field HighBuyQtyLimit {
          get {  return ( Int64Field ) this.StaticFields[ 17 ];  }
          set {  SetStaticFieldValue(  17,  value ); }
        }  //// End Property HighBuyQtyLimit

        [DataMember( Order = 18, EmitDefaultValue = false )]
        public Int64Field HighSellQtyLimit {
          get {  return ( Int64Field ) this.StaticFields[ 18 ];  }
          set {  SetStaticFieldValue(  18,  value ); }
        }  //// End Property HighSellQtyLimit

        [DataMember( Order = 19, EmitDefaultValue = false )]
        public Int64Field TotalCirculatingShare {
          get {  return ( Int64Field ) this.StaticFields[ 19 ];  }
          set {  SetStaticFieldValue(  19,  value ); }
        }  //// End Property TotalCirculatingShare

        [DataMember( Order = 20, EmitDefaultValue = false )]
        public DoubleField AccuredInterest {
          get {  return ( DoubleField ) this.StaticFields[ 20 ];  }
          set {  SetStaticFieldValue(  20,  value ); }
        }  //// End Property AccuredInterest

        [DataMember( Order = 21, EmitDefaultValue = false )]
        public Int64Field PrevTotalMktKnockQty {
          get {  return ( Int64Field ) this.StaticFields[ 21 ];  }
          set {  SetStaticFieldValue(  21,  value ); }
        }  //// End Property PrevTotalMktKnockQty

        [DataMember( Order = 22, EmitDefaultValue = false )]
        public DoubleField PrevTotalMktKnockAmt {
          get {  return ( DoubleField ) this.StaticFields[ 22 ];  }
          set {  SetStaticFieldValue(  22,  value ); }
        }  //// End Property PrevTotalMktKnockAmt

        [DataMember( Order = 23, EmitDefaultValue = false )]
        public Int64Field TotalIssueQty {
          get {  return ( Int64Field ) this.StaticFields[ 23 ];  }
          set {  SetStaticFieldValue(  23,  value ); }
        }  //// End Property TotalIssueQty

        /// <summary>
        /// convertQty is an Int32Field in slot 24 and is required; because DataMember sets no Name,
        /// the lower-case property name is used as the member name.
        /// </summary>
        [DataMember( Order = 24, EmitDefaultValue = false )]
        public Int32Field convertQty {
          get {  return ( Int32Field ) this.StaticFields[ 24 ];  }
          set {  SetStaticFieldValue(  24,  value ); }
        }  //// End Property convertQty

        [DataMember( Order = 25, EmitDefaultValue = false )]
        public DoubleField MaxOrderPrice {
          get {  return ( DoubleField ) this.StaticFields[ 25 ];  }
          set {  SetStaticFieldValue(  25,  value ); }
        }  //// End Property MaxOrderPrice

        [DataMember( Order = 26, EmitDefaultValue = false )]
        public DoubleField MinOrderPrice {
          get {  return ( DoubleField ) this.StaticFields[ 26 ];  }
          set {  SetStaticFieldValue(  26,  value ); }
        }  //// End Property MinOrderPrice

        [DataMember( Order = 27, EmitDefaultValue = false )]
        public DoubleField Closeprice {
          get {  return ( DoubleField ) this.StaticFields[ 27 ];  }
          set {  SetStaticFieldValue(  27,  value ); }
        }  //// End Property Closeprice

        [DataMember( Order = 28, EmitDefaultValue = false )]
        public DoubleField OpenPrice {
          get {  return ( DoubleField ) this.StaticFields[ 28 ];  }
          set {  SetStaticFieldValue(  28,  value ); }
        }  //// End Property OpenPrice

        /// <summary>
        /// Every field from EndDate in slot 29 through TransferType in slot 54 is optional, because
        /// none of them appears in the required list.
        /// </summary>
        [DataMember( Order = 29, EmitDefaultValue = false )]
        public Int64Field EndDate {
          get {  return ( Int64Field ) this.StaticFields[ 29 ];  }
          set {  SetStaticFieldValue(  29,  value ); }
        }  //// End Property EndDate

        [DataMember( Order = 30, EmitDefaultValue = false )]
        public Int64Field AccountDate {
          get {  return ( Int64Field ) this.StaticFields[ 30 ];  }
          set {  SetStaticFieldValue(  30,  value ); }
        }  //// End Property AccountDate

        [DataMember( Order = 31, EmitDefaultValue = false )]
        public Int64Field OpenPosition {
          get {  return ( Int64Field ) this.StaticFields[ 31 ];  }
          set {  SetStaticFieldValue(  31,  value ); }
        }  //// End Property OpenPosition

        [DataMember( Order = 32, EmitDefaultValue = false )]
        public Int64Field PreOpenPosition {
          get {  return ( Int64Field ) this.StaticFields[ 32 ];  }
          set {  SetStaticFieldValue(  32,  value ); }
        }  //// End Property PreOpenPosition

        [DataMember( Order = 33, EmitDefaultValue = false )]
        public Int32Field ContractTimes {
          get {  return ( Int32Field ) this.StaticFields[ 33 ];  }
          set {  SetStaticFieldValue(  33,  value ); }
        }  //// End Property ContractTimes

        [DataMember( Order = 34, EmitDefaultValue = false )]
        public Int32Field ContractSerialNo {
          get {  return ( Int32Field ) this.StaticFields[ 34 ];  }
          set {  SetStaticFieldValue(  34,  value ); }
        }  //// End Property ContractSerialNo

        [DataMember( Order = 35, EmitDefaultValue = false )]
        public DoubleField PreSettlementPrice {
          get {  return ( DoubleField ) this.StaticFields[ 35 ];  }
          set {  SetStaticFieldValue(  35,  value ); }
        }  //// End Property PreSettlementPrice

        [DataMember( Order = 36, EmitDefaultValue = false )]
        public DoubleField SettlementPrice {
          get {  return ( DoubleField ) this.StaticFields[ 36 ];  }
          set {  SetStaticFieldValue(  36,  value ); }
        }  //// End Property SettlementPrice

        /// <summary>
        /// TotalQty is an Int32Field, narrower than the Int64Field quantities such as TotalIssueQty
        /// in slot 23.
        /// </summary>
        [DataMember( Order = 37, EmitDefaultValue = false )]
        public Int32Field TotalQty {
          get {  return ( Int32Field ) this.StaticFields[ 37 ];  }
          set {  SetStaticFieldValue(  37,  value ); }
        }  //// End Property TotalQty

        [DataMember( Order = 38, EmitDefaultValue = false )]
        public StringField F_productId {
          get {  return ( StringField ) this.StaticFields[ 38 ];  }
          set {  SetStaticFieldValue(  38,  value ); }
        }  //// End Property F_productId

        [DataMember( Order = 39, EmitDefaultValue = false )]
        public StringField F_MappingContractId {
          get {  return ( StringField ) this.StaticFields[ 39 ];  }
          set {  SetStaticFieldValue(  39,  value ); }
        }  //// End Property F_MappingContractId

        /// <summary>
        /// StkDeliveryDays is one of three Int16Field members; the others are RepurchaseDay in slot
        /// 45 and BigMarginFlag in slot 50.
        /// </summary>
        [DataMember( Order = 40, EmitDefaultValue = false )]
        public Int16Field StkDeliveryDays {
          get {  return ( Int16Field ) this.StaticFields[ 40 ];  }
          set {  SetStaticFieldValue(  40,  value ); }
        }  //// End Property StkDeliveryDays

        [DataMember( Order = 41, EmitDefaultValue = false )]
        public Int32Field MaxLimitOrderQty {
          get {  return ( Int32Field ) this.StaticFields[ 41 ];  }
          set {  SetStaticFieldValue(  41,  value ); }
        }  //// End Property MaxLimitOrderQty

        [DataMember( Order = 42, EmitDefaultValue = false )]
        public Int32Field MinLimitOrderQty {
          get {  return ( Int32Field ) this.StaticFields[ 42 ];  }
          set {  SetStaticFieldValue(  42,  value ); }
        }  //// End Property MinLimitOrderQty

        [DataMember( Order = 43, EmitDefaultValue = false )]
        public Int32Field MaxMarketOrderQty {
          get {  return ( Int32Field ) this.StaticFields[ 43 ];  }
          set {  SetStaticFieldValue(  43,  value ); }
        }  //// End Property MaxMarketOrderQty

        [DataMember( Order = 44, EmitDefaultValue = false )]
        public Int32Field MinMarketOrderQty {
          get {  return ( Int32Field ) this.StaticFields[ 44 ];  }
          set {  SetStaticFieldValue(  44,  value ); }
        }  //// End Property MinMarketOrderQty

        [DataMember( Order = 45, EmitDefaultValue = false )]
        public Int16Field RepurchaseDay {
          get {  return ( Int16Field ) this.StaticFields[ 45 ];  }
          set {  SetStaticFieldValue(  45,  value ); }
        }  //// End Property RepurchaseDay

        [DataMember( Order = 46, EmitDefaultValue = false )]
        public CharField OptionCPFlag {
          get {  return ( CharField ) this.StaticFields[ 46 ];  }
          set {  SetStaticFieldValue(  46,  value ); }
        }  //// End Property OptionCPFlag

        [DataMember( Order = 47, EmitDefaultValue = false )]
        public DoubleField ExecPrice {
          get {  return ( DoubleField ) this.StaticFields[ 47 ];  }
          set {  SetStaticFieldValue(  47,  value ); }
        }  //// End Property ExecPrice

        [DataMember( Order = 48, EmitDefaultValue = false )]
        public StringField BasicStkId {
          get {  return ( StringField ) this.StaticFields[ 48 ];  }
          set {  SetStaticFieldValue(  48,  value ); }
        }  //// End Property BasicStkId

        [DataMember( Order = 49, EmitDefaultValue = false )]
        public CharField OptionType {
          get {  return ( CharField ) this.StaticFields[ 49 ];  }
          set {  SetStaticFieldValue(  49,  value ); }
        }  //// End Property OptionType

        [DataMember( Order = 50, EmitDefaultValue = false )]
        public Int16Field BigMarginFlag {
          get {  return ( Int16Field ) this.StaticFields[ 50 ];  }
          set {  SetStaticFieldValue(  50,  value ); }
        }  //// End Property BigMarginFlag

        [DataMember( Order = 51, EmitDefaultValue = false )]
        public DoubleField HV {
          get {  return ( DoubleField ) this.StaticFields[ 51 ];  }
          set {  SetStaticFieldValue(  51,  value ); }
        }  //// End Property HV

        [DataMember( Order = 52, EmitDefaultValue = false )]
        public DoubleField FundApplyRedemptionPrice {
          get {  return ( DoubleField ) this.StaticFields[ 52 ];  }
          set {  SetStaticFieldValue(  52,  value ); }
        }  //// End Property FundApplyRedemptionPrice

        [DataMember( Order = 53, EmitDefaultValue = false )]
        public Int32Field MarketMarkerQty {
          get {  return ( Int32Field ) this.StaticFields[ 53 ];  }
          set {  SetStaticFieldValue(  53,  value ); }
        }  //// End Property MarketMarkerQty

        [DataMember( Order = 54, EmitDefaultValue = false )]
        public StringField TransferType {
          get {  return ( StringField ) this.StaticFields[ 54 ];  }
          set {  SetStaticFieldValue(  54,  value ); }
        }  //// End Property TransferType

        /// <summary>
        /// StkOrderStatus in slot 55 is the only required field after OpenPrice in slot 28.
        /// </summary>
        [DataMember( Order = 55, EmitDefaultValue = false )]
        public CharField StkOrderStatus {
          get {  return ( CharField ) this.StaticFields[ 55 ];  }
          set {  SetStaticFieldValue(  55,  value ); }
        }  //// End Property StkOrderStatus

        /// <summary>
        /// MarketTime and MarketQuotationChartTimes use slots 56 and 57 of each item. These are
        /// separate from the message's slots 6 and 7 with the same names, so a value set on one is
        /// not seen through the other.
        /// </summary>
        [DataMember( Order = 56, EmitDefaultValue = false )]
        public StringField MarketTime {
          get {  return ( StringField ) this.StaticFields[ 56 ];  }
          set {  SetStaticFieldValue(  56,  value ); }
        }  //// End Property MarketTime

        [DataMember( Order = 57, EmitDefaultValue = false )]
        public StringField MarketQuotationChartTimes {
          get {  return ( StringField ) this.StaticFields[ 57 ];  }
          set {  SetStaticFieldValue(  57,  value ); }
        }  //// End Property MarketQuotationChartTimes
#region Constructors
        /// <summary>
        /// Items pass the group's TAGNUM rather than a tag of their own, so each item is built with
        /// the SymbolBasicInfo tag.
        /// </summary>
        public SymbolBasicInfoItem() : base( MKTGetBasicInfoANS.SymbolBasicInfo.TAGNUM ) { }
        /// <summary>
        /// Returns a new empty item of this type for the base class's object-creation hook; no slot
        /// values are copied from the current item.
        /// </summary>
        protected override object NewObject() { return new SymbolBasicInfo.SymbolBasicInfoItem(); }
#endregion Constructors
      }  //// End SymbolBasicInfoItem
    }  //// End SymbolBasicInfo
  }  //// End MKTGetBasicInfoANS
}
