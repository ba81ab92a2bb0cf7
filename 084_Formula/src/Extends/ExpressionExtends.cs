using System;

namespace Formula.Extends
{
    static class ExpressionExtends
    {
        /// <summary>
        /// The expression as a line of the given type (LineConverter.ConvertFrom).
        /// </summary>
        internal static LineBase ConvertFrom(this IExpression expression, Type toType)
        {
            return LineConverter.ConvertFrom(expression, toType);
        }
    }
}
