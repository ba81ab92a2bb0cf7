/*
 * Defines the request message, code 19005, that asks for the global constants answered by code
 * 19006; it declares nothing beyond the base tags.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Protocol;

  [DataContract(Namespace="http://messages.example/Protocol")]  
  public sealed class QRYGlobalConstREQ : BusinessMessage<QRYGlobalConstREQ>
  {
    
    public const uint MSGCODE = 19005;
    
    static QRYGlobalConstREQ() 
    {
       lock(((ICollection)Component<QRYGlobalConstREQ>.FieldTagNums).SyncRoot)
       {
          if(Component<QRYGlobalConstREQ>.FieldTagNums.Count == 0)
          {
              Component<QRYGlobalConstREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
          
              // Adding an empty list leaves the tag list holding only what GetBaseFieldTags
              // returned.
              Component<QRYGlobalConstREQ>.FieldTagNums.AddRange(new List<ushort>(){
                              
              });
                
          }
       }
       
    }
    
    /// <summary>
    /// Constructor
    /// </summary>
    public QRYGlobalConstREQ():base(MSGCODE){}

        protected override object NewObject()
        {
            return new QRYGlobalConstREQ();
        }
  }
}
