/*
 * ApplicationException subclass with one constructor that hands the message straight to its base.
 */
using System;

namespace Performance
{
    public class CategoryNotRegisteredInContainerException : ApplicationException
    {
        public CategoryNotRegisteredInContainerException(string message)
            : base(message)
        {
        }
    }
}
