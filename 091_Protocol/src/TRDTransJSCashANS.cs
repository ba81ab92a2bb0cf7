 /*
  * Defines the reply with code 47092. It declares no fields of its own, so its tag list holds only
  * the tags from GetBaseFieldTags. The static constructor fills that list once under a lock, and
  * the constructor ties each new object to the code.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class TRDTransJSCashANS : BusinessMessage <TRDTransJSCashANS>
    {
        public new const UInt32 MSGCODE = 47092;



        static TRDTransJSCashANS()
        {
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Adding an empty list leaves the tag list with the base tags alone.
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                    });
                }
            }
        }

        public TRDTransJSCashANS()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new TRDTransJSCashANS 
        /// </summary>
        protected override object NewObject()
        {
            return new TRDTransJSCashANS();
        }

    }
}
