/*
 * Read-only view of trigger values for one group. The symbol is fetched live from the global
 * trigger manager on every read.
 */
using System;


namespace Cubic.Wizard
{
   public class CurrentContext
    {
        private String group = "";
        public CurrentContext(string group)
        {
             // Null is normalized to an empty group name.
             if(String.IsNullOrEmpty( group))
            {
                this.group = "";
            }
             else
            {
                this.group = group;       
            }

        }

       /// <summary>
       /// 当前的代码
       /// </summary>
       public string  SymbolID 
       { 
           get
           {
               var temp = TriggerManager.GlobalTriggerManager.GetTriggerValue("SymbolID", group);
               if(temp!=null)
               {
                   return temp.ToString();
               }
               // A missing trigger value reads as an empty string, never as null.
               return "";
           }
       }

       public int HoldQty
       {
           get
           {
               // A constant value; it does not depend on the group.
               return 100000;
           }
       }

    }
}
