/*
 * Defines the request message, code 19007, that asks for the product list answered by code 19008;
 * it adds no fields of its own.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYCubicProductInfoREQ : BusinessMessage<QRYCubicProductInfoREQ>
  {
    
    public const uint MSGCODE = 19007;
    
    static QRYCubicProductInfoREQ() 
    {
       lock(((ICollection)Component<QRYCubicProductInfoREQ>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYCubicProductInfoREQ>.FieldTagNums.Count == 0)
          {
              Component<QRYCubicProductInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              // The list is empty, so this AddRange changes nothing and the request carries only
              // the tags from GetBaseFieldTags.
              Component<QRYCubicProductInfoREQ>.FieldTagNums.AddRange(new List<ushort>(){
                              
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYCubicProductInfoREQ():base(19007){}

        /// <summary>
        /// Returns a new empty request of this exact type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCubicProductInfoREQ();
        }
  }
}
