/*
 * Defines the request message, code 19009, that asks for the product authorisation codes answered
 * by code 19010; it carries only the base tags.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYProductAuthCodeREQ : BusinessMessage<QRYProductAuthCodeREQ>
  {
    
    public const uint MSGCODE = 19009;
    
    static QRYProductAuthCodeREQ() 
    {
       lock(((ICollection)Component<QRYProductAuthCodeREQ>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYProductAuthCodeREQ>.FieldTagNums.Count == 0)
          {
              Component<QRYProductAuthCodeREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              // The list added here is empty, so AddRange changes nothing and the request's tags
              // are exactly those from GetBaseFieldTags.
              Component<QRYProductAuthCodeREQ>.FieldTagNums.AddRange(new List<ushort>(){
                              
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYProductAuthCodeREQ():base(19009){}

        protected override object NewObject()
        {
            return new QRYProductAuthCodeREQ();
        }
  }
}
