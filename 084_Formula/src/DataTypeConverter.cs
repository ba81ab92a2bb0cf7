/*
 * Maps between .NET types, the script's DataType values and boxed runtime values. ConvertFrom
 * classifies a CLR type, and GetDefaultValue gives the starting value for a type. Convert reshapes
 * a value by round-tripping it through its string form.
 */
using System;

namespace Formula
{
    /// <summary>数据类型转换器
    /// </summary>
    public static class DataTypeConverter
    {
        /// <summary>获取数据类型的默认值
        /// </summary>
        /// <param name="dt">数据类型</param>
        public static object GetDefaultValue(DataType dt)
        {
            switch (dt)
            {
                case DataType.Boolean:
                    return false;
                case DataType.Numeric:
                    // Numeric defaults are boxed doubles, the same type that Convert produces for
                    // Numeric.
                    return 0.0;
                case DataType.Object:
                    return null;
                case DataType.String:
                    return string.Empty;
            }

            // DataType.None, and any value not listed above, falls through to null.
            return null;
        }

        /// <summary>根据Dotnet类型，转换到数据类型
        /// </summary>
        /// <param name="type">Dotnet类型</param>
        public static DataType ConvertFrom(Type type)
        {
            // Only double, int and long count as numeric; float, decimal, short and other numeric
            // types end up as None unless they match a later test.
            if (type == typeof(double) || type == typeof(int) ||
                        type == typeof(long))
            {
                return DataType.Numeric;
            }
            if (type == typeof(string))
            {
                return DataType.String;
            }
            if (type == typeof(bool))
            {
                return DataType.Boolean;
            }
            else if (typeof(ISciptObject).IsAssignableFrom(type))
            {
                return DataType.Object;
            }
            else
            {
                return DataType.None;
            }
        }

        /// <summary>转换指定的值为目标类型
        /// </summary>
        /// <param name="value">值表达式</param>
        /// <param name="toType">目标类型</param>
        /// <returns>转换后的值</returns>
        public static object Convert(object value, DataType toType)
        {
            if (value == null)
            {
                return null;
            }

            switch (toType)
            {
                case DataType.Numeric:
                    // Parses the text form, so 42 becomes 42.0, while the boolean true gives the
                    // text True and double.Parse throws FormatException.
                    return double.Parse(value.ToString());
                case DataType.String:
                    return value.ToString();
                case DataType.Boolean:
                    // bool.Parse accepts True or False in any letter case; text such as 1 throws
                    // FormatException.
                    return bool.Parse(value.ToString());
            }

            return null;
        }
    }
}
