/*
 * Script access to a property or method of a host object that implements ISciptObject, resolved by
 * reflection when the tree is built. The target comes either from a variable slot (the Symbol
 * constructor) or from another expression's result (the IExpression constructor), which allows
 * chained member access. With no argument list the member is a property; otherwise the first
 * public instance method whose parameter count and script types fit is chosen, allowing for
 * leading parameters the engine fills in itself. Execute reads or writes the property, or invokes
 * the method, and the explicit operators wrap the reference as typed lines for per-bar evaluation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Formula
{
    /// <summary>
    /// Marks a host method whose leading ParamsCount parameters are filled by the engine rather
    /// than by the script.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMethodAttribute : Attribute
    {
        public int ParamsCount
        {
            get;
            set;
        }
        public ContextMethodAttribute()
        {
            // The default of 2 matches the two values Execute injects: the bar number, then the
            // stock id.
            this.ParamsCount = 2;
        }
    }
    class ScriptObjectReference : ExpressionBase
    {
        /// <summary>
        /// Set only by the Symbol constructor; Execute uses it, with Level and Index, to fetch the
        /// target object when there is no Expression.
        /// </summary>
        string ObjectName;
        public IExpression Expression;
        string MemberName;
        PropertyInfo PropertyInfo;
        MethodInfo MethodInfo;
        /// <summary>
        /// Holds the attribute of the method finally chosen, since the matching loop stops as soon
        /// as a method fits.
        /// </summary>
        ContextMethodAttribute ContextMethod;
        List<IExpression> ParamList;
        int Level;
        int Index = -1;
        /// <summary>
        /// When set, Execute writes this expression's value to the property instead of reading it.
        /// </summary>
        IExpression AssignExpression;
        public ScriptObjectReference(Formula.Symbol symbol, string memberName, List<IExpression> paramList, IExpression assignExpression = null)
        {
            // The symbol must be a script variable declared as Object whose CLR class implements
            // ISciptObject; anything else throws at build time.
            if (symbol.Type != FormulaSymbolType.Variable || symbol.DataType != DataType.Object || symbol.ClassType == null || !typeof(Formula.ISciptObject).IsAssignableFrom(symbol.ClassType))
            {
                throw new Exception("对象类型不正确，不是ISciptObject类型");
            }

            if (paramList == null)
            {
                // Member names are matched case-insensitively against public instance properties,
                // and the first hit is used.
                this.PropertyInfo = symbol.ClassType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name.ToLower() == memberName.ToLower()).FirstOrDefault();
                if (this.PropertyInfo == null)
                {
                    throw new Exception(string.Format("对象{0}不存在属性{1}", symbol.Name, memberName));
                }
                //检查数据类型是否在上下文
                DataType = DataTypeConverter.ConvertFrom(this.PropertyInfo.PropertyType);
                // A property type that DataTypeConverter maps to UnDef or None cannot be used by
                // scripts and throws.
                if (DataType == DataType.UnDef || DataType == DataType.None)
                {
                    throw new Exception(string.Format("对象{0}的属性{1}对应的数据类型有误，不受脚本支持", symbol.Name, memberName));
                }

                // Recording the CLR type of an Object result lets a further member access be
                // chained onto this one.
                if (DataType == DataType.Object)
                    this.ObjectClassType = this.PropertyInfo.PropertyType;
            }
            else
            {
                // All public instance methods with a case-insensitive name match are candidates,
                // in the order reflection returns them.
                var methodList = symbol.ClassType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name.ToLower() == memberName.ToLower()).ToList();
                if (methodList.Count == 0)
                {
                    throw new Exception(string.Format("对象{0}不存在方法{1}", symbol.Name, memberName));
                }
                //找到一个合适的方法
                foreach (var method in methodList)
                {
                    var paras = method.GetParameters();
                    var methodParamsCount = paras.Length;
                    // Parameters with defaults are optional, so the script may leave them out and
                    // Execute fills them with Type.Missing.
                    int requiredParams = paras.Count(x => x.IsOptional == false);
                    ContextMethod = method.GetCustomAttributes(typeof(ContextMethodAttribute), false).FirstOrDefault() as ContextMethodAttribute;
                    var contextInjected = ContextMethod == null ? 0 : ContextMethod.ParamsCount;
                    //检查参数个数 不算上下文上自动注入的参数
                    if (methodParamsCount >= paramList.Count + contextInjected && (paramList.Count + contextInjected) >= requiredParams)
                    {
                        //检查参数类型
                        var match = true;
                        for (var i = 0; i < paramList.Count; i++)
                        {
                            // Script argument i is compared with method parameter i plus the
                            // injected count, skipping the engine-filled leading parameters; in
                            // the example above, argument 0 is checked against a.
                            if (DataTypeConverter.ConvertFrom(paras[i + contextInjected].ParameterType) != paramList[i].DataType)
                            {
                                match = false;
                                break;
                            }
                        }
                        if (match)
                        {
                            MethodInfo = method;
                            //检查数据类型是否在上下文
                            DataType = DataTypeConverter.ConvertFrom(method.ReturnType);
                            // Unlike properties, a None return type is accepted here, so methods
                            // returning no value can be called.
                            if (DataType == DataType.UnDef)
                            {
                                throw new Exception(string.Format("对象{0}的方法{1}返回数据类型有误，不受脚本支持", symbol.Name, memberName));
                            }
                            if (DataType == DataType.Object)
                            {
                                this.ObjectClassType = MethodInfo.ReturnType;
                            }

                            // The first method that fits wins; later overloads are not considered
                            // even if they match equally well.
                            break;
                        }
                    }
                }

                // A missing match throws at build time, so Execute can rely on MethodInfo whenever
                // ParamList is not null.
                if (MethodInfo == null)
                {
                    throw new Exception(string.Format("对象{0}不存在参数匹配的方法{1}", symbol.Name, memberName));
                }
            }

            Level = symbol.VariableLevel;
            this.Index = symbol.VariableIndex;
            ObjectName = symbol.Name;
            MemberName = memberName.ToLower();
            AssignExpression = assignExpression;
            ParamList = paramList;
            // An assignment must produce exactly the member's script data type, for example a
            // Numeric property needs a Numeric right-hand side.
            if (AssignExpression != null && DataType != AssignExpression.DataType)
            {
                throw new Exception("变量与赋值语句的数据类型不匹配");
            }

        }
        public ScriptObjectReference(IExpression expression, string memberName, List<IExpression> paramList, IExpression assignExpression = null)
        {
            if (expression != null)
            {
                // The expression must produce an object whose declared class implements
                // ISciptObject for its members to be looked up.
                if (expression.DataType != DataType.Object || expression.ObjectClassType == null || !typeof(Formula.ISciptObject).IsAssignableFrom(expression.ObjectClassType))
                {
                    throw new Exception("表达式返回类型不正确，不是ISciptObject类型");
                }
            }

            if (paramList == null)
            {
                this.PropertyInfo = expression.ObjectClassType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name.ToLower() == memberName.ToLower()).FirstOrDefault();
                if (this.PropertyInfo == null)
                {
                    throw new Exception(string.Format("类型{0}不存在属性{1}", expression.ObjectClassType.Name, memberName));
                }
                //检查数据类型是否在上下文
                DataType = DataTypeConverter.ConvertFrom(this.PropertyInfo.PropertyType);
                if (DataType == DataType.UnDef || DataType == DataType.None)
                {
                    throw new Exception(string.Format("类型{0}的属性{1}对应的数据类型有误，不受脚本支持", expression.ObjectClassType.Name, memberName));
                }
                if (DataType == DataType.Object)
                    this.ObjectClassType = this.PropertyInfo.PropertyType;
            }
            else
            {
                var methodList = expression.ObjectClassType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name.ToLower() == memberName.ToLower()).ToList();
                if (methodList.Count == 0)
                {
                    throw new Exception(string.Format("类型{0}不存在方法{1}", expression.ObjectClassType.Name, memberName));
                }
                //找到一个合适的方法
                foreach (var method in methodList)
                {
                    var paras = method.GetParameters();
                    var methodParamsCount = paras.Length;
                    int requiredParams = paras.Count(x => x.IsOptional == false);
                    ContextMethod = method.GetCustomAttributes(typeof(ContextMethodAttribute), false).FirstOrDefault() as ContextMethodAttribute;
                    var contextInjected = ContextMethod == null ? 0 : ContextMethod.ParamsCount;
                    //检查参数个数 不算上下文上自动注入的参数
                    if (methodParamsCount >= paramList.Count + contextInjected && (paramList.Count + contextInjected) >= requiredParams)
                    {
                        //检查参数类型
                        var match = true;
                        for (var i = 0; i < paramList.Count; i++)
                        {
                            if (DataTypeConverter.ConvertFrom(paras[i + contextInjected].ParameterType) != paramList[i].DataType)
                            {
                                match = false;
                                break;
                            }
                        }
                        if (match)
                        {
                            MethodInfo = method;
                            //检查数据类型是否在上下文
                            DataType = DataTypeConverter.ConvertFrom(method.ReturnType);
                            if (DataType == DataType.UnDef)
                            {
                                throw new Exception(string.Format("类型{0}的方法{1}返回的数据类型有误，不受脚本支持", expression.ObjectClassType.Name, memberName));
                            }
                            if (DataType == DataType.Object)
                            {
                                this.ObjectClassType = MethodInfo.ReturnType;
                            }
                            break;
                        }
                    }
                }

                if (MethodInfo == null)
                {
                    throw new Exception(string.Format("类型{0}不存在参数匹配的方法{1}", expression.ObjectClassType.Name, memberName));
                }
            }

            // This constructor leaves ObjectName empty, so Execute always takes the target from
            // the expression.
            Expression = expression;
            MemberName = memberName.ToLower();
            AssignExpression = assignExpression;
            ParamList = paramList;
            if (AssignExpression != null && DataType != AssignExpression.DataType)
            {
                throw new Exception("变量与赋值语句的数据类型不匹配");
            }
        }
        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            // An expression result that is not an ISciptObject becomes null through the as-cast.
            var obj = Expression != null ? Expression.Execute(variables, barNum, stkId) as ISciptObject : null;
            if (Expression == null && !string.IsNullOrEmpty(ObjectName))
            {
                var v = variables[this.Level, this.Index, ObjectName];
                // A slot value that is not an ISciptObject, null included, is returned as is
                // without touching any member.
                if (!(v is ISciptObject))
                {
                    return v;
                }
                obj = v as ISciptObject;
            }

            // A null target makes the whole access evaluate to null rather than throw.
            if (obj == null)
                return null;

            if (AssignExpression == null)
            {
                if (this.PropertyInfo != null)
                {
                    return PropertyInfo.GetValue(obj, null);
                }
                else if (MethodInfo != null)
                {

                    var paraList = new List<object>();
                    // Only the bar number and stock id are injected, and only when the attribute's
                    // count is exactly 2; other counts shift argument matching but inject nothing
                    // here.
                    if (ContextMethod != null && ContextMethod.ParamsCount == 2)
                    {
                        paraList.Add(barNum);
                        paraList.Add(stkId);
                    }

                    foreach (var p in this.ParamList)
                    {
                        paraList.Add(p.Execute(variables, barNum, stkId));
                    }

                    // Unfilled trailing optional parameters get Type.Missing so that reflection
                    // uses their declared defaults.
                    for (var i = paraList.Count; i < MethodInfo.GetParameters().Length; i++)
                    {
                        paraList.Add(Type.Missing);
                    }
                    return MethodInfo.Invoke(obj, paraList.ToArray());
                }
            }
            else if (this.PropertyInfo != null)
            {
                // Assignment only applies to properties, and the assigned value is also the
                // result; an assignment built on a method call evaluates to null.
                var value = AssignExpression.Execute(variables, barNum, stkId);
                PropertyInfo.SetValue(obj, value, null);
                return value;
            }


            return null;
        }


        /// <summary>
        /// Returns null when the reference is not Numeric; the produced line re-runs the member
        /// access on each bar.
        /// </summary>
        public static explicit operator NumericLine(ScriptObjectReference vr)
        {
            if (vr.DataType != DataType.Numeric)
                return null;

            return new NumericLine()
            {
                Row = vr.Row,
                Col = vr.Col,
                GetDataFunc = new CacheLine<double>.GetDataDelegate((barNum, stkid, variables) =>
                {
                    try
                    {
                        var result = vr.Execute(variables, barNum, stkid);
                        return result == null ? double.NaN : Convert.ToDouble(result);
                    }
                    catch (Exception)
                    {
                        return double.NaN;
                    }
                })
            };
        }

        public static explicit operator StringLine(ScriptObjectReference vr)
        {
            if (vr.DataType != DataType.String)
                return null;

            return new StringLine()
            {
                Row = vr.Row,
                Col = vr.Col,
                GetDataFunc = new CacheLine<string>.GetDataDelegate((barNum, stkid, variables) =>
                {
                    try
                    {
                        // A non-string result becomes null through the as-cast.
                        return vr.Execute(variables, barNum, stkid) as string;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                })
            };
        }

        public static explicit operator BooleanLine(ScriptObjectReference vr)
        {
            if (vr.DataType != DataType.Boolean)
                return null;

            return new BooleanLine()
            {
                Row = vr.Row,
                Col = vr.Col,
                GetDataFunc = new CacheLine<bool>.GetDataDelegate((barNum, stkid, variables) =>
                {
                    try
                    {
                        // A null or non-bool result makes this cast throw, which the catch turns
                        // into false.
                        return (bool)vr.Execute(variables, barNum, stkid);
                    }
                    catch
                    {
                        return false;
                    }

                })
            };
        }

        public static explicit operator ObjectLine(ScriptObjectReference vr)
        {
            if (vr.DataType != DataType.Object)
                return null;

            return new ObjectLine()
            {
                Row = vr.Row,
                Col = vr.Col,
                GetDataFunc = new CacheLine<object>.GetDataDelegate((barNum, stkid, variables) =>
                {
                    try
                    {
                        return vr.Execute(variables, barNum, stkid);
                    }
                    catch (Exception)
                    {
                        return null;
                    }

                })
            };
        }
    }

}
