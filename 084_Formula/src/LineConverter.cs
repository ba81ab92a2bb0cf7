/*
 * Turns a parsed expression into a concrete line for a slot of a given type. Lines pass through
 * unchanged, and variable and script-object references are cast to the line type named by their
 * DataType. Null references become an ObjectLine, and a numeric line offered where a boolean one
 * is wanted is converted.
 */
using System;

namespace Formula
{
    /// <summary>序列转换器
    /// </summary>
    class LineConverter
    {
        public static LineBase ConvertFrom(IExpression expression, Type toType = null)
        {
            LineBase result = null;

            if (expression == null)
            {
                // A missing expression gives null, whatever toType asks for.
                return null;
            }
            if (expression is LineBase)
            {
                result = (LineBase)expression;
            }

            if (expression is VariableReference)
            {
                // A DataType of None matches no case, leaving result as set by the LineBase check
                // above.
                switch (expression.DataType)
                {
                    case DataType.Boolean:
                        result = (BooleanLine)(VariableReference)expression;
                        break;
                    case DataType.Numeric:
                        result = (NumericLine)(VariableReference)expression;
                        break;
                    case DataType.String:
                        result = (StringLine)(VariableReference)expression;
                        break;
                    case DataType.Object:
                        result = (ObjectLine)(VariableReference)expression;
                        break;
                }
            }
            else if (expression is ScriptObjectReference)
            {
                switch (expression.DataType)
                {
                    case DataType.Boolean:
                        result = (BooleanLine)(ScriptObjectReference)expression;
                        break;
                    case DataType.Numeric:
                        result = (NumericLine)(ScriptObjectReference)expression;
                        break;
                    case DataType.String:
                        result = (StringLine)(ScriptObjectReference)expression;
                        break;
                    case DataType.Object:
                        result = (ObjectLine)(ScriptObjectReference)expression;
                        break;
                }
            }
            else if (expression is NullReference)
            {
                // A null literal can fill only an untyped or ObjectLine slot; for any other
                // requested type it yields null.
                if (toType == null || toType == typeof(ObjectLine))
                {
                    result = (ObjectLine)(NullReference)expression;
                }
                else
                {
                    result = null;
                }
            }

            try
            {
                // The only type coercion is from a numeric line (or a subclass such as a parameter)
                // to boolean; any other mismatch returns the result unchanged.
                if (toType != null && result != null)
                {
                    // Results that already fit, such as a BooleanLine subclass for a BooleanLine
                    // slot, skip the conversion.
                    if (!toType.IsAssignableFrom(result.GetType()))
                    {
                        if (toType == typeof(BooleanLine) && result is NumericLine)
                        {
                            result = (BooleanLine)(NumericLine)result;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }


            // If the boolean conversion throws, the exception is discarded and the numeric line is
            // returned as it was.
            return result;
        }
    }
}
