/*
 * ApplicationException subclass; its single constructor just passes the message to the base class.
 */
using System;

namespace Performance
{
    public class CategoryNotExistsInSystemException : ApplicationException
    {
        public CategoryNotExistsInSystemException(string message)
            : base(message)
        {
        }
    }
}
