/*
 * Runtime nodes of the script tree: variable reads, assignment, user function calls, if chains,
 * and while and for loops, all evaluated through Execute(variables, barNum, stkId). Scopes form a
 * chain of Variables: loops and calls build a child table whose parent is the caller's, so a slot
 * addressed by level and index can reach outer variables. Early exit is signalled by returning a
 * BreakStatement or ReturnStatement object, which loops stop on and CallStatement unwraps into its
 * value. A variable reference can also be cast into a typed line whose per-bar delegate re-runs
 * the reference and turns any exception into a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    /// <summary>
    /// 变量引用
    /// </summary>
    class VariableReference : ExpressionBase
    {
        /// <summary>
        /// Level and Index address the variable's slot directly; Execute passes Name to the indexer
        /// as well, but the lookup uses only Level and Index.
        /// </summary>
        string Name;
        int Level;
        int Index = -1;
        public VariableReference(string varName, int level, int index, DataType dataType, Type classType)
        {
            this.Name = varName;
            this.Level = level;
            this.Index = index;
            this.DataType = dataType;
            this.ObjectClassType = classType;
        }

        /// <summary>
        /// Returns null instead of throwing when the reference is not Numeric, so callers must
        /// check the result; the line built here evaluates the reference lazily on every bar
        /// request.
        /// </summary>
        public static explicit operator NumericLine(VariableReference vr)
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
                        return Convert.ToDouble(vr.Execute(variables, barNum, stkid));
                    }
                    catch (Exception)
                    {
                        return double.NaN;
                    }
                })
            };
        }

        public static explicit operator StringLine(VariableReference vr)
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
                        // A value that is not a string becomes null through the as-cast; only
                        // exceptions thrown by Execute reach the catch.
                        return vr.Execute(variables, barNum, stkid) as string;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                })
            };
        }

        public static explicit operator BooleanLine(VariableReference vr)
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
                        // A null or non-bool value makes this cast throw, which the catch turns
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

        public static explicit operator ObjectLine(VariableReference vr)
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

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            // The slot must already exist at this level and index; a stored value that is itself
            // an expression is executed on each read, so its result is not cached.
            var value = variables[this.Level, this.Index, this.Name];
            if (value is IExpression)
                value = (value as IExpression).Execute(variables, barNum, stkId);

            return value;
        }
    }
    /// <summary>
    /// 赋值语句
    /// </summary>
    class AssignStatement : ExpressionBase
    {
        string VariableName;
        int Level;
        int Index;

        IExpression Expression;
        Symbol Symbol;
        public AssignStatement(Symbol symbol, IExpression expression)
        {
            this.Symbol = symbol;
            // The slot position is taken from the symbol once, so the variable must keep that
            // level and index in every scope the statement runs in.
            this.Level = symbol.VariableLevel;
            this.Index = symbol.VariableIndex;
            this.VariableName = symbol.Name;
            this.Expression = expression;
            this.DataType = expression.DataType;
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            // The slot is fetched before the right-hand side runs, and the new value is written
            // into that same Variable object.
            var variable = variables.GetVariable(this.Level, this.Index, this.VariableName);
            var value = Expression.Execute(variables, barNum, stkId);
            variable.Value = value;
            //变量定义来源于参数
            if (Symbol.Type == FormulaSymbolType.Parameter)
            {
                if (Symbol.Object is IndexParameter)
                    (Symbol.Object as IndexParameter).SetValue((double)value);
                else if (Symbol.Object is ScriptParameter)
                    (Symbol.Object as ScriptParameter).Value = value;
            }
            // The assigned value is also the statement's result, so an assignment can be used as
            // an expression.
            return value;
        }
    }
    /// <summary>
    /// 调用自定义函数
    /// </summary>
    class CallStatement : ExpressionBase
    {
        FunctionDefine Function;
        List<IExpression> RealParameters = new List<IExpression>();
        /// <summary>
        /// All checks happen at build time: an unknown function, a wrong argument count or a type
        /// mismatch throws here, before any execution.
        /// </summary>
        public CallStatement(FunctionDefine function, List<IExpression> parameters, bool inScript = true)
        {
            if (function == null)
            {
                throw new Exception("函数未定义");
            }
            this.Function = function;
            if (parameters != null)
            {
                // A null argument list is treated as empty, which only passes the count check for
                // a function with no parameters.
                RealParameters = parameters;
            }
            this.DataType = function.DataType;
            //检查调用参数定义
            if (this.RealParameters.Count != Function.DefinedParameters.Count)
            {
                throw new Exception("参数个数不匹配");
            }

            for (var i = 0; i < Function.DefinedParameters.Count; i++)
            {
                var realPara = RealParameters[i];
                var para = Function.DefinedParameters[i];
                // Types are compared by script DataType only, position by position; with two
                // declared parameters, a Numeric argument in slot 2 where String is declared
                // throws a message naming the 2nd argument.
                if (realPara.DataType != para.DataType)
                {
                    throw new Exception(string.Format("第{0}个参数数据类型不匹配", i + 1));
                }
            }
            // Only calls made from the script count toward UsedCount; calls created with inScript
            // false leave it unchanged.
            if (inScript)
                Function.UsedCount++;
        }

        public override object Execute(Variables parentVariable, int barNum, string stkId = "")
        {
            // Each call gets a fresh table under the function's own Variables, not under the
            // caller's, so the body sees its definition scope plus the arguments.
            var variables = new Variables(this.Function.Variables);
            for (var i = 0; i < Function.DefinedParameters.Count; i++)
            {
                // Arguments are evaluated in the caller's scope and added in declaration order, so
                // argument i lands at index i of the new table.
                variables.Add(Function.DefinedParameters[i].Name, this.RealParameters[i].Execute(parentVariable, barNum, stkId));
            }
            var retValue = Function.Execute(variables, barNum, stkId);
            // Only an explicit ReturnStatement yields a value; a body that finishes without one
            // makes the call evaluate to null.
            if (retValue is ReturnStatement)
                return (retValue as ReturnStatement).ReturnValue;
            else
                return null;
        }
    }
    /// <summary>
    /// If语句
    /// </summary>
    class IfStatement : ExpressionBase
    {
        IExpression Condition;
        IExpression TrueExecution;
        /// <summary>
        /// Else-if and else branches are chained through this link; SetElseIfStatement attaches the
        /// next one after construction.
        /// </summary>
        IfStatement ElseIfStatement;
        public IfStatement(IExpression condition, IExpression trueExecuteScope)
        {
            Condition = condition;
            TrueExecution = trueExecuteScope;
        }
        public void SetElseIfStatement(IfStatement ifExecution)
        {
            ElseIfStatement = ifExecution;
        }
        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            var result = Condition.Execute(variables, barNum, stkId);

            // A true bool or any non-zero double takes the true branch; for example 0.5 is true
            // and 0.0 is false, while other types such as a boxed int or a string always count as
            // false.
            if (result is bool && (bool)result || result is double && (double)result != 0.0)
            {
                return TrueExecution.Execute(variables, barNum, stkId);
            }
            else if (ElseIfStatement != null)
            {
                // The chained statement evaluates its own condition, so an else-if chain tests
                // conditions in order until one passes.
                return ElseIfStatement.Execute(variables, barNum, stkId);
            }
            else
                return null;
        }

        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            var trueSpecials = new List<ISpecialStatement>(TrueExecution.EnumerateChildSpecialStatements());
            var falseSpecials = new List<ISpecialStatement>();
            if (ElseIfStatement != null)
                falseSpecials.AddRange(ElseIfStatement.EnumerateChildSpecialStatements());

            // A return counts as reachable only if both the true branch and the else chain contain
            // one marked reachable; an if with no else therefore yields false here.
            bool reachable = trueSpecials.Count(x => x is ReturnStatement && (x as ReturnStatement).IsReachable) > 0 && falseSpecials.Count(x => x is ReturnStatement && (x as ReturnStatement).IsReachable) > 0;

            // Exception: with no else and a constant non-zero numeric condition the true branch
            // always runs, so its returns are treated as reachable.
            if (ElseIfStatement == null && this.Condition is ConstNumericLine && (this.Condition as ConstNumericLine).Value != 0)
            {
                reachable = true;
            }

            // IsReachable is overwritten on every collected return, and since this is an iterator
            // the marking happens only as the caller enumerates the results.
            foreach (var iss in trueSpecials)
            {
                if (iss is ReturnStatement)
                    (iss as ReturnStatement).IsReachable = reachable;
                yield return iss;
            }

            foreach (var iss in falseSpecials)
            {
                if (iss is ReturnStatement)
                    (iss as ReturnStatement).IsReachable = reachable;
                yield return iss;
            }
        }
    }

    /// <summary>
    /// While循环语句
    /// </summary>
    class WhileStatement : ExpressionBase
    {
        IExpression Execution;
        IExpression Condition;
        public WhileStatement(IExpression condition, IExpression execution)
        {
            Condition = condition;
            Execution = execution;
        }
        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            // The condition is evaluated against the enclosing table, never the loop's local one.
            var result = Condition.Execute(variables, barNum, stkId);
            object value = null;
            //一个新的局部变量表 每一次循环进来都新建一个新的局部变量表
            var localVariables = new Variables(variables);
            while ((result is double && (double)result != 0.0) || (result is bool && (bool)result == true))
            {
                localVariables.Clear();
                value = Execution.Execute(localVariables, barNum, stkId);
                if (value is BreakStatement)
                    break;
                // The ReturnStatement object itself is passed up, not its value, so an enclosing
                // loop or CallStatement can recognise it.
                if (value is ReturnStatement)
                    return value;

                //检查条件
                result = Condition.Execute(variables, barNum, stkId);
            }

            // A loop that ends normally or through a break always yields null.
            return null;
        }
        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            // Break and continue belong to this loop and are filtered out, so only other special
            // statements, such as returns, reach the enclosing function.
            foreach (var exp in this.Execution.EnumerateChildSpecialStatements())
            {
                if (exp is BreakStatement)
                    continue;
                if (exp is ContinueStatement)
                    continue;
                yield return exp;
            }
        }
    }
    /// <summary>
    /// For循环语句
    /// </summary>
    class ForStatement : ExpressionBase
    {
        IExpression Initialize;
        IExpression Condition;
        IExpression Iteration;
        IExpression Execution;
        public ForStatement(IExpression initilize, IExpression condition, IExpression iteration, IExpression execution)
        {
            Initialize = initilize;
            Condition = condition;
            Iteration = iteration;
            Execution = execution;
        }
        public override object Execute(Variables parentVariable, int barNum, string stkId = "")
        {
            // The initializer, condition and iteration share this scope, so a counter declared in
            // the initializer lives across passes but not after the loop.
            var variables = new Variables(parentVariable);

            if (Initialize != null)
                Initialize.Execute(variables, barNum, stkId);

            // A missing condition counts as true, so without a break or return the loop does not
            // end.
            var result = Condition == null ? true : Condition.Execute(variables, barNum, stkId);
            object value = null;

            while ((result is bool && (bool)result == true) || (result is double && (double)result != 0.0))
            {
                //一个新的局部变量表，用于局部变量赋值
                var localVariables = new Variables(variables);

                value = Execution.Execute(localVariables, barNum, stkId);
                if (value is BreakStatement)
                    break;
                if (value is ReturnStatement)
                    return value;


                //迭代语句执行
                if (Iteration != null)
                    Iteration.Execute(variables, barNum, stkId);

                //检查条件
                result = Condition == null ? true : Condition.Execute(variables, barNum, stkId);
            }
            return null;
        }
    }
}
