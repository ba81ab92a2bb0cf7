/*
 * A condition that passes the same label and the operator "<=" to ConditionBase.
 */
namespace Cubic.FutureUCPickedOrderWindow
{
    public class SecondCondition:ConditionBase
    {
        public SecondCondition() 
            :base("现价","<=")
        {
        }
    }
}
