 /*
  * Defines the reply with code 40020, which declares no fields of its own, so its tag list holds
  * only the tags from GetBaseFieldTags. The static constructor fills that list once, and the
  * constructor ties each new object to the code.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class ChangePeriodOrderStatusANS : BusinessMessage <ChangePeriodOrderStatusANS>
    {
        public new const UInt32 MSGCODE = 40020;



        static ChangePeriodOrderStatusANS()
        {
            // Locking the list's SyncRoot keeps two threads from filling it at the same time.
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                // If the list already has entries, nothing is added, so tags cannot end up twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                    });
                }
            }
        }

        public ChangePeriodOrderStatusANS()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new ChangePeriodOrderStatusANS 
        /// </summary>
        protected override object NewObject()
        {
            return new ChangePeriodOrderStatusANS();
        }

    }
}
