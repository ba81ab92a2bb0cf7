/*
 * Defines the answer message, code 19010, that returns a repeating group of product authorisation
 * entries. Each entry has an auth code, product id, name and type, trial begin and end dates with
 * an expiry flag, and purchase begin and end dates with an expiry flag. Each type fills its shared
 * tag list once in a static constructor, and the group's static item field makes the item type
 * initialise along with the group. The message keeps the group in slot 5, and item values sit in
 * slots 0 to 9 in tag order.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYProductAuthCodeANS : BusinessMessage<QRYProductAuthCodeANS>
  {
    
    /// <summary>
    /// Pairs with the request code 19009. The constructor repeats 19010 as a literal, so changing
    /// the code means changing both.
    /// </summary>
    public const uint MSGCODE = 19010;
    
    static QRYProductAuthCodeANS() 
    {
       lock(((ICollection)Component<QRYProductAuthCodeANS>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYProductAuthCodeANS>.FieldTagNums.Count == 0)
          {
              Component<QRYProductAuthCodeANS>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              // Only the group tag is added after the base tags; all ten product values travel
              // inside the group's items.
              Component<QRYProductAuthCodeANS>.FieldTagNums.AddRange(new List<ushort>(){
              FieldNumbers.ProductAuthCode                
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYProductAuthCodeANS():base(19010){}

        protected override object NewObject()
        {
            return new QRYProductAuthCodeANS();
        }

    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class ProductAuthCode : Group<ProductAuthCode.ProductAuthCodeItem>
    {
    
    public static readonly Tag TAGNUM = FieldNumbers.ProductAuthCode;
    
    /// <summary>
    /// Instantiating an item when the group type initialises triggers the item's static
    /// constructor, and with it the item's tag registration.
    /// </summary>
    private static ProductAuthCode.ProductAuthCodeItem item = new ProductAuthCode.ProductAuthCodeItem();
    
    /// <summary>
    /// Constructor
    /// </summary>
    public ProductAuthCode():base(ProductAuthCode.TAGNUM){}
       protected override object NewObject()
        {
            return new ProductAuthCode();
        }
    [DataContract(Namespace="http://messages.example/Protocol")]  
    public sealed class ProductAuthCodeItem : GroupItem<ProductAuthCode.ProductAuthCodeItem>
    {
    
        static ProductAuthCodeItem() 
        {
           // The lock and empty check keep the tag list from being appended twice. Unlike the
           // global constant item, this constructor sets no required-tag list.
           lock(((ICollection)Component<ProductAuthCode.ProductAuthCodeItem>.FieldTagNums).SyncRoot)
           {
              if(Component<ProductAuthCode.ProductAuthCodeItem>.FieldTagNums.Count == 0)
              {
              
                  // The ten tags are listed in the same order as slots 0 to 9 below. As a result
                  // ProductId is slot 1 here, not slot 0 as in the product info item.
                  Component<ProductAuthCode.ProductAuthCodeItem>.FieldTagNums.AddRange(new List<ushort>(){
                      FieldNumbers.AuthCode,
FieldNumbers.ProductId,
FieldNumbers.ProductName,
FieldNumbers.ProductType,
FieldNumbers.TrailBegindate,
FieldNumbers.TrailEndDate,
FieldNumbers.TrailExpireFlag,
FieldNumbers.PurchaseBegindate,
FieldNumbers.PurchaseEndDate,
FieldNumbers.PurchaseExpireFlag
                  });
              }
           }
        }
        
        /// <summary>
        /// 认证码
        /// </summary>
        [DataMember(Order=0, IsRequired=false, EmitDefaultValue = false)]
        public StringField AuthCode
        {
            get{return (StringField)StaticFields[0];}
            set {SetStaticFieldValue(0, value);}
        }
      
        /// <summary>
        /// 产品标识
        /// </summary>
        [DataMember(Order=1, IsRequired=false, EmitDefaultValue = false)]
        public StringField ProductId
        {
            get{return (StringField)StaticFields[1];}
            set {SetStaticFieldValue(1, value);}
        }
      
        /// <summary>
        /// 产品名称
        /// </summary>
        [DataMember(Order=2, IsRequired=false, EmitDefaultValue = false)]
        public StringField ProductName
        {
            get{return (StringField)StaticFields[2];}
            set {SetStaticFieldValue(2, value);}
        }
      
        /// <summary>
        /// 产品类型
        /// </summary>
        [DataMember(Order=3, IsRequired=false, EmitDefaultValue = false)]
        public CharField ProductType
        {
            // ProductType is a CharField in slot 3, whereas in the product info item the same tag
            // sits in slot 6.
            get{return (CharField)StaticFields[3];}
            set {SetStaticFieldValue(3, value);}
        }
      
        /// <summary>
        /// 试用开始日期
        /// </summary>
        [DataMember(Order=4, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field TrailBegindate
        {
            // The begin and end dates for trial and purchase use Int32Field, while the two expiry
            // flags in slots 6 and 9 use Int16Field.
            get{return (Int32Field)StaticFields[4];}
            set {SetStaticFieldValue(4, value);}
        }
      
        /// <summary>
        /// 试用截止日期
        /// </summary>
        [DataMember(Order=5, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field TrailEndDate
        {
            get{return (Int32Field)StaticFields[5];}
            set {SetStaticFieldValue(5, value);}
        }
      
        /// <summary>
        /// 试用过期标志
        /// </summary>
        [DataMember(Order=6, IsRequired=false, EmitDefaultValue = false)]
        public Int16Field TrailExpireFlag
        {
            get{return (Int16Field)StaticFields[6];}
            set {SetStaticFieldValue(6, value);}
        }
      
        /// <summary>
        /// 购买生效开始日期
        /// </summary>
        [DataMember(Order=7, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field PurchaseBegindate
        {
            get{return (Int32Field)StaticFields[7];}
            set {SetStaticFieldValue(7, value);}
        }
      
        /// <summary>
        /// 购买生效截止日期
        /// </summary>
        [DataMember(Order=8, IsRequired=false, EmitDefaultValue = false)]
        public Int32Field PurchaseEndDate
        {
            get{return (Int32Field)StaticFields[8];}
            set {SetStaticFieldValue(8, value);}
        }
      
        /// <summary>
        /// 购买过期标志
        /// </summary>
        [DataMember(Order=9, IsRequired=false, EmitDefaultValue = false)]
        public Int16Field PurchaseExpireFlag
        {
            get{return (Int16Field)StaticFields[9];}
            set {SetStaticFieldValue(9, value);}
        }
      
    /// <summary>
    /// Constructor
    /// </summary>
    public ProductAuthCodeItem():base(ProductAuthCode.TAGNUM){}
        /// <summary>
        /// Returns a new empty item of this exact type for the generic base to use.
        /// </summary>
        protected override object NewObject()
        {
            return new ProductAuthCodeItem();
        }
    }
    }
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = false)]  
        public QRYProductAuthCodeANS.ProductAuthCode ProductAuthCodeGroup
        {
            // The group sits in slot 5 of the message's fields and is stored directly, without
            // SetStaticFieldValue.
            get { return (QRYProductAuthCodeANS.ProductAuthCode)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }
  }
}
