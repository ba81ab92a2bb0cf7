/*
 * Holds one clause of a condition order as plain mutable fields: a property name, a comparison
 * relation, a comparison value of any type and a relation string. The manager reads only
 * PropertyName, and a clause named "Time" makes the item be re-evaluated once a second.
 */
namespace Cubic.Trade.BaseBusiness.ConditionOrder
{
    public class ConditionDetail
    {
        private string propertyName;

        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        private string compareRelation;

        public string CompareRelation
        {
            get { return compareRelation; }
            set { compareRelation = value; }
        }

        private object compareValue;

        public object CompareValue
        {
            get { return compareValue; }
            set { compareValue = value; }
        }

        private string relation;

        public string Relation
        {
            get { return relation; }
            set { relation = value; }
        }
    }
}
