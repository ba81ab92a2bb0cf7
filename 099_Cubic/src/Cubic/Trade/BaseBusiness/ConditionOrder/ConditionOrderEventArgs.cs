/*
 * Reports a handled condition order to OnSentOrderEvent subscribers: its condition code, the
 * converted order input (null if the item had none) and the confirmation outcome. All are set
 * once, internally.
 */
using System;
using Cubic.Trade.ViewInterface;

namespace Cubic.Trade.BaseBusiness.ConditionOrder
{
   public class ConditionOrderEventArgs:EventArgs
    {
       public int ConditionCode
       {
           get;
           private set;
       }
       public OrderInput Input
       {
           get;
           private set;
       }
       public ConfirmResult OrderResult
       {
           get;
           private set;
       }

       internal ConditionOrderEventArgs(int conditioncode, OrderInput input, ConfirmResult orderResult)
       {
           ConditionCode = conditioncode;
           Input = input;
           OrderResult = orderResult;
       }
    }
}
