/*
 * Describes a market quotation message with code 80076, built as three levels: the message, a
 * repeating group of per-symbol quotation items, and inside each item a repeating group of K-data
 * rows. Each level's static constructor fills, once and under a lock, an ordered list of the tag
 * numbers it carries. The two item levels also fill a list of the tags they mark as required.
 * Properties are typed views over StaticFields slots, and each slot index equals the member's
 * DataMember Order. Scalar values are written through SetStaticFieldValue, while nested groups are
 * stored straight into their slot. NewObject overrides give the base types a fresh, empty instance
 * of each concrete type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// The explicit namespace fixes the XML namespace that DataContractSerializer writes for this
    /// type, so renaming the class or moving it to another CLR namespace does not change the
    /// serialized contract; the three nested types use the same namespace.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]   
    public sealed class MKTGetQuotationANS : BusinessMessage<MKTGetQuotationANS>
    {
        /// <summary>
        /// Runs once, before the first instance is created or before any static member other than a
        /// constant is touched; reading MSGCODE alone does not run it, because const values are
        /// compiled into the caller.
        /// </summary>
        static MKTGetQuotationANS()
        {
            // Locking the list's SyncRoot serializes this fill with any other code that takes the
            // same lock before touching FieldTagNums, so such code never sees the list half filled
            // by this block.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                // The empty check means tags are added at most once: if FieldTagNums already holds
                // entries, nothing is appended, so no tag is listed twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first and this message's own tags are appended after them, so
                    // where QuotationSource and SymbolQuotation land in the list depends on how
                    // many tags GetBaseFieldTags returns.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // QuotationSource comes before SymbolQuotation here, in the same order as
                    // their slots 5 and 6 and their DataMember Order values; keep all three in
                    // step when adding a tag.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                         FieldNumbers.QuotationSource        //*行情市场Mark 
                        ,FieldNumbers.SymbolQuotation         //*10档买卖Mark                 
                    });
                }
            }
        }

        /// <summary>
        /// Passes the fixed message code to the base, so every instance is built as message 80076;
        /// no field values are set here.
        /// </summary>
        public MKTGetQuotationANS() : base(MSGCODE) { }
        /// <summary>
        /// As a public const, 80076 is copied into any caller that reads it at compile time, so
        /// changing it also needs those callers rebuilt.
        /// </summary>
        public const uint MSGCODE = 80076;

        /// <summary>
        /// With EmitDefaultValue = false, DataContractSerializer leaves this member out when it is
        /// null, so an unset source is not written; Order = 5 places it after lower-ordered members
        /// in the output.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            // Casts slot 5 to StringField; if the slot holds a different field type, the cast
            // throws InvalidCastException.
            get { return (StringField)StaticFields[5]; }
            // Scalar writes go through SetStaticFieldValue with the same index the getter reads,
            // the route every scalar property in this file takes.
            set { SetStaticFieldValue(5, value);  }
        }    //*行情市场Mark 

        /// <summary>
        /// Holds the repeating group of per-symbol items; slot 6 is the highest slot this message
        /// level uses.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public SymbolQuotation SymbolQuotationGroup
        {
            get { return (SymbolQuotation)StaticFields[6]; }
            // Unlike the scalar setters, this puts the group object straight into slot 6 without
            // calling SetStaticFieldValue, so whatever that method does for scalar fields is not
            // applied to the group.
            set { StaticFields[6] = value; }
        }



        /// <summary>
        /// Repeating group tagged FieldNumbers.SymbolQuotation whose entries are
        /// SymbolQuotationItem, the type given as Group's generic argument.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class SymbolQuotation : Group<SymbolQuotation.SymbolQuotationItem>
        {
            /// <summary>
            /// Hands TAGNUM to the base; because reading this static field needs the type
            /// initialized, the static item field below is created no later than the first group.
            /// </summary>
            public SymbolQuotation() : base(TAGNUM) { }
            /// <summary>
            /// Returns a new empty group of this concrete type; no items from the current instance
            /// carry over.
            /// </summary>
            protected override object NewObject()
            {
                return new SymbolQuotation();
            }
            /// <summary>
            /// Must stay declared above item: static fields initialize in text order, and the item
            /// constructor reads SymbolQuotation.TAGNUM, so if item came first that read would
            /// happen before TAGNUM is assigned.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SymbolQuotation;
            /// <summary>
            /// Building this instance runs SymbolQuotationItem's static constructor, so the item
            /// tag lists are filled during SymbolQuotation's static initialization instead of
            /// waiting for the first item created elsewhere.
            /// </summary>
            static SymbolQuotationItem item = new SymbolQuotationItem();



            /// <summary>
            /// One symbol's quotation in 42 slots, numbered 0 to 41, with the nested KDataDetail
            /// group in the last slot.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class SymbolQuotationItem : GroupItem<SymbolQuotationItem>
            {
                /// <summary>
                /// Fills two lists once: FieldTagNums, the ordered tags this item carries, and
                /// StaticRequireFieldTagNums, the subset marked required; both are built under the
                /// same lock on FieldTagNums.SyncRoot.
                /// </summary>
                static SymbolQuotationItem()
                {
                    // Same lock pattern as the message level, taken here on this item's own
                    // FieldTagNums.
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        // No base tags are added at this level, so each tag's position in the list
                        // equals the slot its property uses: ExchID is first and slot 0,
                        // TradingPhaseStatus is 41st and slot 40, KDataDetail is 42nd and slot 41.
                        if (FieldTagNums.Count == 0)
                        {

                            // This order and the slot numbers of the properties below match one
                            // for one; inserting a tag in the middle needs every later property
                            // renumbered to keep that match.
                            FieldTagNums.AddRange(new List<ushort>()
                            {
                                FieldNumbers.ExchID                   ,   //*          2位市场名称Mark            
                                FieldNumbers.StkID                     ,  //*          证券代码Mark               

                                 FieldNumbers.OccurTime                ,   //*          最近揭示时间Mark             
                                 FieldNumbers.KnockPrice                ,  //*          成交价格Mark                
                                 FieldNumbers.KnockQty                  ,  //*          成交最新数量Mark             
                                 FieldNumbers.DiffPrice                 ,  //*          升跌Mark                 
                                 FieldNumbers.DiffRate               ,     //*          升跌幅度（%）Mark           
                                 FieldNumbers.IOPV                      ,  //*          基金IOPV实时参考净值估值Mark     
       
                                  FieldNumbers.TotalBuyQty               ,  //*          委托买入总量Mark             
                                 FieldNumbers.BuyAvgPrice                ,  //*          加权平均委买价格Mark          
                                 FieldNumbers.TotalSellQty              ,  //*          委托卖出总量Mark             
                                 FieldNumbers.SellAvgPrice            ,     //*          加权平均委卖价格Mark 
       
                                  FieldNumbers.TradesCount               ,  //*          当日成交笔数Mark             
                                   FieldNumbers.ExchTotalKnockQty         ,  //*          总成交量Mark               
                                 FieldNumbers.KnockAmt                   ,  //*          成交总金额Mark              


                                 FieldNumbers.ExchTotalKnockAmt         ,  //*          总成交额，包括大宗交易和盘后定价交易     
                                  FieldNumbers.TotalBuyDiffQty            ,  //*          当日累计买入成交笔数Mark         
                                   FieldNumbers.TotalSellDiffQty            ,  //*          当日累计卖出成交笔数Mark         
                                FieldNumbers.BuyPrice                 ,   //*          买入价格（出）Mark           
                                FieldNumbers.SellPrice                ,   //*          卖出价格（进）Mark           
                                FieldNumbers.VolumeDiff               ,    //*          量比   
         
                                FieldNumbers.InnerVolume            ,    //* 内盘        
                                FieldNumbers.OuterVolume            ,   //* 外盘    
                                FieldNumbers.NotDefineVolume        ,   //* 未定义    
                                FieldNumbers.TradeProperties     ,      //*          成交性质Mark  
         
        
                                FieldNumbers.VolumeRate                 , 
                                FieldNumbers.HighPrice                 , //*          最高价Mark                
                                FieldNumbers.Lowprice                 , //*          最低价Mark 
                                FieldNumbers.TickSequenceNo,
                                FieldNumbers.OpenPosition               ,
                                FieldNumbers.PositDiff,

                                 FieldNumbers.knockAvgPrice, //*成交均价

                                FieldNumbers.BuyAutoCostPrice,                   //*  均价   买入

                                FieldNumbers.SellAutoCostPrice,                     //*     均价  卖出

                                FieldNumbers.StkName                 ,    //*          证券英文名称Mark
                                FieldNumbers.OpenPrice,
                                FieldNumbers.Closeprice                , //*          昨收盘价Mark 
                                FieldNumbers.TotalIssueQty,
                            FieldNumbers.TotalCirculatingShare,
                            FieldNumbers.PERatio,
                            FieldNumbers.TradingPhaseStatus       , //*          行情状态Mark 
        
                             FieldNumbers.KDataDetail
                            });
                        }

                        // Only set when empty, so a required list that already holds tags is kept;
                        // this assigns a new List rather than appending to the existing one.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                            // 36 of the 42 tags are required; the six left out are
                            // TotalSellDiffQty, OpenPosition, PositDiff, BuyAutoCostPrice,
                            // SellAutoCostPrice and the KDataDetail group, and the rest keep the
                            // order of the main list.
                            StaticRequireFieldTagNums = new List<ushort>()
                            {
                                FieldNumbers.ExchID                   ,   //*          2位市场名称Mark            
                                FieldNumbers.StkID                     ,  //*          证券代码Mark               

                                FieldNumbers.OccurTime                ,   //*          最近揭示时间Mark             
                                 FieldNumbers.KnockPrice                ,  //*          成交价格Mark                
                                 FieldNumbers.KnockQty                  ,  //*          成交最新数量Mark             
                                 FieldNumbers.DiffPrice                 ,  //*          升跌Mark                 
                                 FieldNumbers.DiffRate               ,     //*          升跌幅度（%）Mark           
                                 FieldNumbers.IOPV                      ,  //*          基金IOPV实时参考净值估值Mark     
       
                                 FieldNumbers.TotalBuyQty               ,  //*          委托买入总量Mark             
                                 FieldNumbers.BuyAvgPrice                ,  //*          加权平均委买价格Mark          
                                 FieldNumbers.TotalSellQty              ,  //*          委托卖出总量Mark             
                                 FieldNumbers.SellAvgPrice            ,     //*          加权平均委卖价格Mark 
       
                                 FieldNumbers.TradesCount               ,  //*          当日成交笔数Mark             
                                 FieldNumbers.ExchTotalKnockQty         ,  //*          总成交量Mark               
                                 FieldNumbers.KnockAmt                   ,  //*          成交总金额Mark              


                                FieldNumbers.ExchTotalKnockAmt         ,  //*          总成交额，包括大宗交易和盘后定价交易     
                                  FieldNumbers.TotalBuyDiffQty            ,  //*          当日累计买入成交笔数Mark         
                                   FieldNumbers.BuyPrice                 ,   //*          买入价格（出）Mark           
                                FieldNumbers.SellPrice                ,   //*          卖出价格（进）Mark           
                                FieldNumbers.VolumeDiff               ,    //*          量比   
         
                                FieldNumbers.InnerVolume            ,    //* 内盘        
                                FieldNumbers.OuterVolume            ,   //* 外盘    
                                FieldNumbers.NotDefineVolume        ,   //* 未定义    
                                FieldNumbers.TradeProperties     ,      //*          成交性质Mark  
         
        
                                FieldNumbers.VolumeRate                 , 
                                FieldNumbers.HighPrice                 , //*          最高价Mark                
                                FieldNumbers.Lowprice                 , //*          最低价Mark 
                                FieldNumbers.TickSequenceNo,

                                FieldNumbers.knockAvgPrice, //*成交均价

                                FieldNumbers.StkName                 ,    //*          证券英文名称Mark
                                FieldNumbers.OpenPrice,
                                FieldNumbers.Closeprice                , //*          昨收盘价Mark           

                                FieldNumbers.TotalIssueQty,
                                FieldNumbers.TotalCirculatingShare,
                                FieldNumbers.PERatio,
                                FieldNumbers.TradingPhaseStatus       , //*          行情状态Mark 
                            };
                        }
                    }


                }


                /// <summary>
                /// Every property in this item follows one pattern: DataMember Order equals the
                /// StaticFields index, the getter casts the slot to the declared field type, and
                /// the setter passes the value with that same index to SetStaticFieldValue;
                /// changing a field's type means the cast and the declared type must change
                /// together.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value);  }
                }    //*          2位市场名称Mark 

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value);  }
                }    //*          证券代码Mark  


                /// <summary>
                /// The time is carried as an Int64Field rather than a date type, so callers convert
                /// it themselves.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field  OccurTime
                {
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value);  }
                } //*          最近揭示时间Mark      


                [DataMember(EmitDefaultValue = false, Order = 3)]
                public DoubleField KnockPrice
                {
                    get { return (DoubleField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value);  }
                } //*          成交价格Mark 

                /// <summary>
                /// Quantities such as KnockQty, TotalBuyQty and TotalSellQty are Int64Field, while
                /// prices and rates around them are DoubleField.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public Int64Field   KnockQty
                {
                    get { return (Int64Field)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value);  }
                } //*          成交最新数量Mark 

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField  DiffPrice
                {
                    get { return (DoubleField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value);  }
                } //*          升跌Mark 

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField  DiffRate
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value);  }
                } //*          升跌幅度（%）Mark 

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField  IOPV
                {
                    get { return (DoubleField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value);  }
                } //*          基金IOPV实时参考净值估值Mark

                [DataMember(EmitDefaultValue = false, Order = 8)]
                public Int64Field   TotalBuyQty
                {
                    get { return (Int64Field)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value);  }
                } //*          委托买入总量Mark 

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public DoubleField BuyAvgPrice
                {
                    get { return (DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value);  }
                } //*          加权平均委买价格Mark 

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int64Field   TotalSellQty
                {
                    get { return (Int64Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value);  }
                } //*          委托卖出总量Mark 

                [DataMember(EmitDefaultValue = false, Order = 11)]
                public DoubleField SellAvgPrice
                {
                    get { return (DoubleField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value);  }
                } //*          加权平均委卖价格Mark 

                /// <summary>
                /// TradesCount is an Int32Field, unlike the Int64Field quantities around it, so
                /// reading this slot through an Int64Field cast throws InvalidCastException.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public Int32Field  TradesCount
                {
                    get { return (Int32Field)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value);  }
                } //*          当日成交笔数Mark 

                [DataMember(EmitDefaultValue = false, Order = 13)]
                public Int64Field   ExchTotalKnockQty
                {
                    get { return (Int64Field)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value);  }
                } //*          总成交量Mark 

                [DataMember(EmitDefaultValue = false, Order = 14)]
                public DoubleField  KnockAmt
                {
                    get { return (DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value);  }
                } //*          成交总金额Mark 

                /// <summary>
                /// Kept in its own slot, 15, next to KnockAmt in slot 14; both are DoubleField and
                /// both are in the required list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 15)]
                public DoubleField  ExchTotalKnockAmt
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value);  }
                } //*          总成交额，包括大宗交易和盘后定价交易

                [DataMember(EmitDefaultValue = false, Order = 16)]
                public Int64Field   TotalBuyDiffQty
                {
                    get { return (Int64Field)StaticFields[16]; }
                    set { SetStaticFieldValue(16,value);  }
                } //*          当日累计买入成交笔数Mark 

                /// <summary>
                /// Carried and serialized when set, but absent from the required list, unlike
                /// TotalBuyDiffQty in the slot before it.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 17)]
                public Int64Field   TotalSellDiffQty
                {
                    get { return (Int64Field)StaticFields[17]; }
                    set { SetStaticFieldValue(17, value);  }
                } //*          当日累计卖出成交笔数Mark 

                [DataMember(EmitDefaultValue = false, Order = 18)]
                public DoubleField  BuyPrice
                {
                    get { return (DoubleField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, value);  }
                } //*          买入价格（出）Mark 

                [DataMember(EmitDefaultValue = false, Order = 19)]
                public DoubleField  SellPrice
                {
                    get { return (DoubleField)StaticFields[19]; }
                    set { SetStaticFieldValue(19, value);  }
                } //*          卖出价格（进）Mark 

                [DataMember(EmitDefaultValue = false, Order = 20)]
                public Int64Field   VolumeDiff
                {
                    get { return (Int64Field)StaticFields[20]; }
                    set { SetStaticFieldValue(20, value);  }
                } //*          量比Mark 

                [DataMember(EmitDefaultValue = false, Order = 21)]
                public Int64Field   InnerVolume
                {
                    get { return (Int64Field)StaticFields[21]; }
                    set { SetStaticFieldValue(21, value);  }
                } //*          内盘Mark 

                [DataMember(EmitDefaultValue = false, Order = 22)]
                public Int64Field   OuterVolume
                {
                    get { return (Int64Field)StaticFields[22]; }
                    set { SetStaticFieldValue(22, value);  }
                } //*          外盘Mark 

                [DataMember(EmitDefaultValue = false, Order = 23)]
                public Int64Field   NotDefineVolume
                {
                    get { return (Int64Field)StaticFields[23]; }
                    set { SetStaticFieldValue(23, value);  }
                } //*          未定义Mark

                /// <summary>
                /// Stored as a StringField, while TradingPhaseStatus further down is a CharField.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 24)]
                public StringField  TradeProperties
                {
                    get { return (StringField)StaticFields[24]; }
                    set { SetStaticFieldValue(24, value);  }
                } //*          成交性质Mark 

              
                [DataMember(EmitDefaultValue = false, Order = 25)]
                public DoubleField VolumeRate
                {
                    get { return (DoubleField)StaticFields[25]; }
                    set { SetStaticFieldValue(25, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 26)]
                public DoubleField HighPrice
                {
                    get { return (DoubleField)StaticFields[26]; }
                    set { SetStaticFieldValue(26, value);  }
                } //*          最高价Mark 

                [DataMember(EmitDefaultValue = false, Order = 27)]
                public DoubleField  Lowprice
                {
                    get { return (DoubleField)StaticFields[27]; }
                    set { SetStaticFieldValue(27, value);  }
                } //*          最低价Mark 

                /// <summary>
                /// Apart from TradesCount, this is the only Int32Field in the item.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 28)]
                public Int32Field   TickSequenceNo
                {
                    get { return (Int32Field)StaticFields[28]; }
                    set { SetStaticFieldValue(28, value);  }
                }

                /// <summary>
                /// OpenPosition and PositDiff, slots 29 and 30, are in the tag list but not in the
                /// required list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 29)]
                public Int64Field   OpenPosition
                {
                    get { return (Int64Field)StaticFields[29]; }
                    set { SetStaticFieldValue(29, value);  }
                } //*持仓

                [DataMember(EmitDefaultValue = false, Order = 30)]
                public Int64Field PositDiff
                {
                    get { return (Int64Field)StaticFields[30]; }
                    set { SetStaticFieldValue(30, value);  }
                } //*持仓 增减

                [DataMember(EmitDefaultValue = false, Order = 31)]
                public DoubleField knockAvgPrice
                {
                    get { return (DoubleField)StaticFields[31]; }
                    set { SetStaticFieldValue(31, value);  }
                } //*              均价

                  /// <summary>
                  /// BuyAutoCostPrice and SellAutoCostPrice, slots 32 and 33, are optional the same
                  /// way; the required list goes from knockAvgPrice straight to StkName.
                  /// </summary>
                  [DataMember(EmitDefaultValue = false, Order = 32)]
                public DoubleField BuyAutoCostPrice
                {
                    get { return (DoubleField)StaticFields[32]; }
                    set { SetStaticFieldValue(32, value);  }
                } //*              均价

                  [DataMember(EmitDefaultValue = false, Order = 33)]
                public DoubleField SellAutoCostPrice
                {
                    get { return (DoubleField)StaticFields[33]; }
                    set { SetStaticFieldValue(33, value);  }
                } //*              均价



                [DataMember(EmitDefaultValue = false, Order = 34)]
                public StringField StkName
                {
                    get { return (StringField)StaticFields[34]; }
                    set { SetStaticFieldValue(34, value);  }
                } //*6 证券英文名称Mark 

                [DataMember(EmitDefaultValue = false, Order = 35)]
                public DoubleField OpenPrice
                {
                    get { return (DoubleField)StaticFields[35]; }
                    set { SetStaticFieldValue(35, value);  }
                }

                [DataMember(EmitDefaultValue = false, Order = 36)]
                public DoubleField Closeprice
                {
                    get { return (DoubleField)StaticFields[36]; }
                    set { SetStaticFieldValue(36, value);  }
                } //*7 昨收盘价Mark 


                [DataMember(EmitDefaultValue = false, Order = 37)]
                public Int64Field TotalIssueQty
                {
                    get { return (Int64Field)StaticFields[37]; }
                    set { SetStaticFieldValue(37, value); }
                } //*          发行总量（股）

                [DataMember(EmitDefaultValue = false, Order = 38)]
                public Int64Field TotalCirculatingShare
                {
                    get { return (Int64Field)StaticFields[38]; }
                    set { SetStaticFieldValue(38, value); }
                } //* 流通A股（股）

                [DataMember(EmitDefaultValue = false, Order = 39)]
                public DoubleField PERatio
                {
                    get { return (DoubleField)StaticFields[39]; }
                    set { SetStaticFieldValue(39, value); }
                } //*          市盈率


                [DataMember(EmitDefaultValue = false, Order = 40)]
                public CharField TradingPhaseStatus
                {
                    get { return (CharField)StaticFields[40]; }
                    set { SetStaticFieldValue(40, value);  }
                } //*          行情状态Mark 


                /// <summary>
                /// Nested rows for this symbol; as with SymbolQuotationGroup on the message, the
                /// setter stores the group directly in slot 41 instead of calling
                /// SetStaticFieldValue, and this group is not in the required list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 41)]
                public KDataDetail KDataDetailGroup
                {
                    get { return (KDataDetail)StaticFields[41]; }
                    set { StaticFields[41] = value; }
                }

                /// <summary>
                /// An item is built with its parent group's tag, SymbolQuotation.TAGNUM, not a tag
                /// of its own; reading that field also ensures SymbolQuotation's static fields are
                /// initialized first.
                /// </summary>
                public SymbolQuotationItem() : base(SymbolQuotation.TAGNUM) { }

                /// <summary>
                /// Returns a new empty item of this type; values from the current item are not
                /// carried over.
                /// </summary>
                protected override object NewObject()
                {
                    return new SymbolQuotationItem();
                }


                /// <summary>
                /// Repeating group tagged FieldNumbers.KDataDetail, nested inside each quotation
                /// item and built on the same pattern as SymbolQuotation.
                /// </summary>
                [DataContract(Namespace = "http://hts.example/Protocol")]
                public sealed class KDataDetail : Group<KDataDetail.KDataDetailItem>
                {
                    /// <summary>
                    /// Hands this group's own TAGNUM to the base, which also ensures the static
                    /// item field below has been created.
                    /// </summary>
                    public KDataDetail() : base(TAGNUM) { }
                    protected override object NewObject()
                    {
                        return new KDataDetail();
                    }
                    /// <summary>
                    /// Same ordering rule as in SymbolQuotation: keep this above item, since the
                    /// item constructor reads KDataDetail.TAGNUM during this type's static
                    /// initialization.
                    /// </summary>
                    public static readonly Tag TAGNUM = FieldNumbers.KDataDetail;
                    /// <summary>
                    /// Creating this instance runs KDataDetailItem's static constructor, so its two
                    /// tag lists are in place as soon as KDataDetail is initialized.
                    /// </summary>
                    static KDataDetailItem item = new KDataDetailItem();



                    /// <summary>
                    /// One K-data row of ten slots, 0 to 9, with no nested group.
                    /// </summary>
                    [DataContract(Namespace = "http://hts.example/Protocol")]
                    public sealed class KDataDetailItem : GroupItem<KDataDetailItem>
                    {
                        /// <summary>
                        /// Same once-only, locked fill as the outer item, applied to this type's
                        /// own two lists.
                        /// </summary>
                        static KDataDetailItem()
                        {
                            lock (((ICollection)FieldTagNums).SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {

                                    // Ten tags whose positions match slots 0 through 9, from
                                    // SequenceNo at slot 0 to IOPV at slot 9; nothing is added
                                    // before them.
                                    FieldTagNums.AddRange(new List<ushort>()
                            {
                                FieldNumbers.SequenceNo                   ,
                                FieldNumbers.KnockTime                     ,

                                FieldNumbers.Closeprice                ,

                           FieldNumbers.HighPrice                 , //*          最高价Mark                
                                FieldNumbers.Lowprice                 , //*          最低价Mark     
                                FieldNumbers.OpenPrice,


                                FieldNumbers.TotalVolume,


                                FieldNumbers.TotalKnockAmt,
                                
                                FieldNumbers.knockAvgPrice, //*成交均价

                                FieldNumbers.IOPV  


                            });
                                }

                                // Only set when empty, and it replaces the list reference rather
                                // than appending.
                                if (StaticRequireFieldTagNums.Count == 0)
                                {
                                    // Nine of the ten tags are required; knockAvgPrice is the one
                                    // left out.
                                    StaticRequireFieldTagNums = new List<ushort>()
                            {
                                FieldNumbers.SequenceNo                   ,
                                FieldNumbers.KnockTime                     ,

                                 FieldNumbers.Closeprice                ,
                                
                        
                         FieldNumbers.HighPrice                 , //*          最高价Mark                
                                FieldNumbers.Lowprice                 , //*          最低价Mark     
                                FieldNumbers.OpenPrice,

                                FieldNumbers.TotalVolume,

                                FieldNumbers.TotalKnockAmt,



                                FieldNumbers.IOPV  
                            };
                                }
                            }


                        }


                        /// <summary>
                        /// SequenceNo is an Int32Field and KnockTime an Int64Field; of the
                        /// remaining eight slots, only TotalVolume is an integer field and the rest
                        /// are DoubleField.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 0)]
                        public Int32Field SequenceNo
                        {
                            get { return (Int32Field)StaticFields[0]; }
                            set { SetStaticFieldValue(0, value);  }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 1)]
                        public Int64Field KnockTime
                        {
                            get { return (Int64Field)StaticFields[1]; }
                            set { SetStaticFieldValue(1, value);  }
                        }


                        /// <summary>
                        /// Closeprice, HighPrice, Lowprice and OpenPrice take slots 2 to 5 in that
                        /// order, unlike the outer item, where OpenPrice comes before Closeprice.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 2)]
                        public DoubleField Closeprice
                        {
                            get { return (DoubleField)StaticFields[2]; }
                            set { SetStaticFieldValue(2, value);  }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 3)]
                        public DoubleField HighPrice
                        {
                            get { return (DoubleField)StaticFields[3]; }
                            set { SetStaticFieldValue(3, value);  }
                        } //*          最高价Mark 

                        [DataMember(EmitDefaultValue = false, Order = 4)]
                        public DoubleField Lowprice
                        {
                            get { return (DoubleField)StaticFields[4]; }
                            set { SetStaticFieldValue(4, value);  }
                        } //*          最低价Mark 

                        [DataMember(EmitDefaultValue = false, Order = 5)]
                        public DoubleField OpenPrice
                        {
                            get { return (DoubleField)StaticFields[5]; }
                            set { SetStaticFieldValue(5, value);  }
                        }



                        /// <summary>
                        /// TotalVolume is the only Int64Field among the row's values; TotalKnockAmt
                        /// after it is a DoubleField.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 6)]
                        public Int64Field TotalVolume
                        {
                            get { return (Int64Field)StaticFields[6]; }
                            set { SetStaticFieldValue(6, value);  }
                        } //*          总成交量Mark 

                        [DataMember(EmitDefaultValue = false, Order = 7)]
                        public DoubleField TotalKnockAmt
                        {
                            get { return (DoubleField)StaticFields[7]; }
                            set { SetStaticFieldValue(7, value);  }
                        } //*          成交总金额Mark 


                        /// <summary>
                        /// The only optional slot in the row; every other slot is in the required
                        /// list.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 8)]
                        public DoubleField knockAvgPrice
                        {
                            get { return (DoubleField)StaticFields[8]; }
                            set { SetStaticFieldValue(8, value);  }
                        } //*              均价


                        [DataMember(EmitDefaultValue = false, Order = 9)]
                        public DoubleField IOPV
                        {
                            get { return (DoubleField)StaticFields[9]; }
                            set { SetStaticFieldValue(9, value);  }
                        } //*          基金IOPV实时参考净值估值Mark

                        /// <summary>
                        /// Built with the parent group's tag, KDataDetail.TAGNUM, the same way
                        /// SymbolQuotationItem uses SymbolQuotation.TAGNUM.
                        /// </summary>
                        public KDataDetailItem() : base(KDataDetail.TAGNUM) { }

                        /// <summary>
                        /// Returns a new empty row of this type with no values copied from the
                        /// current one.
                        /// </summary>
                        protected override object NewObject()
                        {
                            return new KDataDetailItem();
                        }
                    }
                }
            }           
        }

        /// <summary>
        /// Returns a new, empty message of this concrete type; it gets message code 80076 from the
        /// constructor but none of this instance's field values.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetQuotationANS();
        }
    }

}
