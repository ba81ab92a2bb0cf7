/*
 * Defines the answer message, code 19008, that returns a repeating group of product records, each
 * with an id, name, export folder name, memo, trial flag, trial day count and product type. The
 * message, the group and the item each register their field tags once, in a static constructor,
 * into a tag list shared by all instances of that type. The message keeps the group in slot 5 of
 * its static fields. Each item keeps its seven values in slots 0 to 6, in the same order as its
 * registered tags.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYCubicProductInfoANS : BusinessMessage<QRYCubicProductInfoANS>
  {
    
    /// <summary>
    /// Pairs with the request code 19007. The constructor below passes 19008 as a literal rather
    /// than MSGCODE, so a change to the code must be made in both places.
    /// </summary>
    public const uint MSGCODE = 19008;
    
    static QRYCubicProductInfoANS() 
    {
       // The tag list belongs to Component<QRYCubicProductInfoANS> and is shared by every
       // instance. Locking its SyncRoot and filling it only while Count is 0 keeps the tags from
       // being appended twice.
       lock(((ICollection)Component<QRYCubicProductInfoANS>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYCubicProductInfoANS>.FieldTagNums.Count == 0)
          {
              // Base tags go in first and this message's own group tag is appended after them, so
              // the group tag follows the inherited ones in the list.
              Component<QRYCubicProductInfoANS>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              Component<QRYCubicProductInfoANS>.FieldTagNums.AddRange(new List<ushort>(){
              FieldNumbers.CubicProductInfo                
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYCubicProductInfoANS():base(19008){}

        protected override object NewObject()
        {
            return new QRYCubicProductInfoANS();
        }

    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class CubicProductInfo : Group<CubicProductInfo.CubicProductInfoItem>
    {
    
    public static readonly Tag TAGNUM = FieldNumbers.CubicProductInfo;
    
    /// <summary>
    /// Building one item when the group type initialises runs the item's static constructor, so the
    /// item tag list is filled before any group is used.
    /// </summary>
    private static CubicProductInfo.CubicProductInfoItem item = new CubicProductInfo.CubicProductInfoItem();
    
    /// <summary>
    /// Constructor
    /// </summary>
    public CubicProductInfo():base(CubicProductInfo.TAGNUM){}
       protected override object NewObject()
        {
            return new CubicProductInfo();
        }
    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class CubicProductInfoItem : GroupItem<CubicProductInfo.CubicProductInfoItem>
    {
    
        /// <summary>
        /// Fills the item tag list once, using the same lock and empty check. The order of the
        /// seven tags matches slots 0 to 6 used by the properties below.
        /// </summary>
        static CubicProductInfoItem() 
        {
           lock(((ICollection)Component<CubicProductInfo.CubicProductInfoItem>.FieldTagNums).SyncRoot)
           {
              if(Component<CubicProductInfo.CubicProductInfoItem>.FieldTagNums.Count == 0)
              {
              
                  Component<CubicProductInfo.CubicProductInfoItem>.FieldTagNums.AddRange(new List<ushort>(){
                      FieldNumbers.ProductId,
FieldNumbers.ProductName,
FieldNumbers.ExportFolderName,
FieldNumbers.memo,
FieldNumbers.AllowTrailFlag,
FieldNumbers.TrailDays,
FieldNumbers.ProductType
                  });
              }
           }
        }
        
        /// <summary>
        /// 产品标识
        /// </summary>
        [DataMember(Order=0, IsRequired=false, EmitDefaultValue = false)]
        public StringField ProductId
        {
            // Slot 0 lines up with ProductId's position as the first registered tag. The cast
            // throws if the slot holds a field of another type.
            get{return (StringField)StaticFields[0];}
            set {SetStaticFieldValue(0, value);}
        }
      
        /// <summary>
        /// 产品名称
        /// </summary>
        [DataMember(Order=1, IsRequired=false, EmitDefaultValue = false)]
        public StringField ProductName
        {
            get{return (StringField)StaticFields[1];}
            set {SetStaticFieldValue(1, value);}
        }
      
        /// <summary>
        /// 导出文件夹名称
        /// </summary>
        [DataMember(Order=2, IsRequired=false, EmitDefaultValue = false)]
        public StringField ExportFolderName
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
        /// 可试用标志
        /// </summary>
        [DataMember(Order=4, IsRequired=false, EmitDefaultValue = false)]
        public Int16Field AllowTrailFlag
        {
            get{return (Int16Field)StaticFields[4];}
            set {SetStaticFieldValue(4, value);}
        }
      
        /// <summary>
        /// 试用天数
        /// </summary>
        [DataMember(Order=5, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field TrailDays
        {
            get{return (Int32Field)StaticFields[5];}
            set {SetStaticFieldValue(5, value);}
        }
      
        /// <summary>
        /// 产品类型
        /// </summary>
        [DataMember(Order=6, IsRequired=false, EmitDefaultValue = false)]
        public CharField ProductType
        {
            get{return (CharField)StaticFields[6];}
            set {SetStaticFieldValue(6, value);}
        }
      
    /// <summary>
    /// Constructor
    /// </summary>
    public CubicProductInfoItem():base(CubicProductInfo.TAGNUM){}
        /// <summary>
        /// Returns a new empty item of this exact type when the generic base asks for one.
        /// </summary>
        protected override object NewObject()
        {
            return new CubicProductInfoItem();
        }
    }
    }
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = false)]  
        public QRYCubicProductInfoANS.CubicProductInfo CubicProductInfoGroup
        {
            // Slot 5 of the message's fields holds the whole group, and the setter stores it
            // directly instead of going through SetStaticFieldValue as the item properties do.
            get { return (QRYCubicProductInfoANS.CubicProductInfo)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }
  }
}
