// Stands in for BLToolkit.Validation's attributes (BLToolkit is not served): the marks the models
// carry; nothing in the client runs BLToolkit's validator.
using System;

namespace BLToolkit.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MaxLengthAttribute : Attribute
    {
        public MaxLengthAttribute(int value) { Value = value; }
        public int Value { get; private set; }
    }
}
