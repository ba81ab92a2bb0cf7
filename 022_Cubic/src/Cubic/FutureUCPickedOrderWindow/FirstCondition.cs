/*
 * A condition that passes a label and the operator ">=" to ConditionBase.
 */
namespace Cubic.FutureUCPickedOrderWindow
{
    public class FirstCondition:ConditionBase
    {

        public FirstCondition()
            : base("现价",">=")
        {
        }
    }
}
