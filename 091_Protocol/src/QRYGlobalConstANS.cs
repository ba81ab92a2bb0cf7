/*
 * Defines the answer message, code 19006, that returns a repeating group of global constant
 * entries, each with the constant, an interior id, a display name, a memo and a sort serial.
 * Static constructors fill each type's shared tag list once, and the item type also records which
 * of its tags are required. The message keeps the group in slot 5 of its static fields. Each item
 * keeps its five values in slots 0 to 4, matching the tag order.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYGlobalConstANS : BusinessMessage<QRYGlobalConstANS>
  {
    
    /// <summary>
    /// Answers the request code 19005. Here the constructor passes MSGCODE itself, so the number
    /// cannot drift from the constant.
    /// </summary>
    public const uint MSGCODE = 19006;
    
    static QRYGlobalConstANS() 
    {
       // Locking the shared list's SyncRoot and filling it only while empty guards against the
       // tags being appended twice.
       lock(((ICollection)Component<QRYGlobalConstANS>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYGlobalConstANS>.FieldTagNums.Count == 0)
          {
              Component<QRYGlobalConstANS>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              Component<QRYGlobalConstANS>.FieldTagNums.AddRange(new List<ushort>(){
              FieldNumbers.GROUPGlobalConst                
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYGlobalConstANS():base(MSGCODE){}

        protected override object NewObject()
        {
            return new QRYGlobalConstANS();
        }

    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class GROUPGlobalConst : Group<GROUPGlobalConst.GROUPGlobalConstItem>
    {
    
    public static readonly Tag TAGNUM = FieldNumbers.GROUPGlobalConst;
    
    /// <summary>
    /// Creating an item here forces the item's static constructor to run when the group type
    /// initialises, and that constructor fills both of the item's tag lists.
    /// </summary>
    private static GROUPGlobalConst.GROUPGlobalConstItem item = new GROUPGlobalConst.GROUPGlobalConstItem();
    
    /// <summary>
    /// Constructor
    /// </summary>
    public GROUPGlobalConst():base(GROUPGlobalConst.TAGNUM){}
       protected override object NewObject()
        {
            return new GROUPGlobalConst();
        }
    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class GROUPGlobalConstItem : GroupItem<GROUPGlobalConst.GROUPGlobalConstItem>
    {
    
        static GROUPGlobalConstItem() 
        {
           lock(((ICollection)Component<GROUPGlobalConst.GROUPGlobalConstItem>.FieldTagNums).SyncRoot)
           {
              if(Component<GROUPGlobalConst.GROUPGlobalConstItem>.FieldTagNums.Count == 0)
              {
              
                  Component<GROUPGlobalConst.GROUPGlobalConstItem>.FieldTagNums.AddRange(new List<ushort>(){
                      FieldNumbers.globalConst,
FieldNumbers.interiorId,
FieldNumbers.constDisplayName,
FieldNumbers.memo,
FieldNumbers.sortSerial
                  });
              }
              // Four of the five tags are marked required, and memo is left out, so an item
              // without a memo still satisfies this list. The required list is replaced with a new
              // one rather than appended to, and only while it is empty.
              if(Component<GROUPGlobalConst.GROUPGlobalConstItem>.StaticRequireFieldTagNums.Count == 0)
              {          
                        Component<GROUPGlobalConst.GROUPGlobalConstItem>.StaticRequireFieldTagNums= new List<ushort>(){
FieldNumbers.globalConst,
FieldNumbers.interiorId,
FieldNumbers.constDisplayName,
FieldNumbers.sortSerial
}; 
              }
           }
        }
        
        /// <summary>
        /// 全局常量
        /// </summary>
        [DataMember(Order=0, IsRequired=false, EmitDefaultValue = false)]
        public StringField globalConst
        {
            // Slot 0 corresponds to globalConst, the first tag registered above. Slot numbers and
            // tag order have to be changed together.
            get{return (StringField)StaticFields[0];}
            set {SetStaticFieldValue(0, value);}
        }
      
        /// <summary>
        /// 内部标识
        /// </summary>
        [DataMember(Order=1, IsRequired=false, EmitDefaultValue = false)]
        public StringField interiorId
        {
            get{return (StringField)StaticFields[1];}
            set {SetStaticFieldValue(1, value);}
        }
      
        /// <summary>
        /// 常量显示名称
        /// </summary>
        [DataMember(Order=2, IsRequired=false, EmitDefaultValue = false)]
        public StringField constDisplayName
        {
            get{return (StringField)StaticFields[2];}
            set {SetStaticFieldValue(2, value);}
        }
      
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Order=3, IsRequired=false, EmitDefaultValue = false)]
        public StringField memo
        {
            get{return (StringField)StaticFields[3];}
            set {SetStaticFieldValue(3, value);}
        }
      
        /// <summary>
        /// 排序标志
        /// </summary>
        [DataMember(Order=4, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field sortSerial
        {
            // Slot 4 is the last slot; sortSerial is an Int32Field, while the other four values
            // are strings.
            get{return (Int32Field)StaticFields[4];}
            set {SetStaticFieldValue(4, value);}
        }
      
    /// <summary>
    /// Constructor
    /// </summary>
    public GROUPGlobalConstItem():base(GROUPGlobalConst.TAGNUM){}
        protected override object NewObject()
        {
            return new GROUPGlobalConstItem();
        }
    }
    }
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = false)]  
        public QRYGlobalConstANS.GROUPGlobalConst GROUPGlobalConstGroup
        {
            // Slot 5 of the message's fields holds the group object, which is assigned directly
            // rather than through SetStaticFieldValue.
            get { return (QRYGlobalConstANS.GROUPGlobalConst)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }
  }
}
