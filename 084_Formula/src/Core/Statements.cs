using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    /// <summary>
    /// A node of a parsed script.
    /// </summary>
    abstract class ExpressionBase : IExpression
    {
        public int Row { get; set; }
        public int Col { get; set; }
        public DataType DataType { get; set; }
        public Type ObjectClassType { get; set; }

        public abstract object Execute(Variables variables, int barNum, string stkId = "");

        public virtual IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            return Enumerable.Empty<ISpecialStatement>();
        }
    }

    /// <summary>
    /// A statement that stops the statements after it: return, break, continue. Executing one
    /// gives a statement that the enclosing loop or function acts on.
    /// </summary>
    interface ISpecialStatement : IExpression
    {
    }

    class ReturnStatement : ExpressionBase, ISpecialStatement
    {
        IExpression Expression;

        public object ReturnValue { get; private set; }

        /// <summary>
        /// Whether every path through the function reaches a return.
        /// </summary>
        public bool IsReachable { get; set; }

        public ReturnStatement(IExpression expression)
        {
            Expression = expression;
            IsReachable = true;
            DataType = expression == null ? DataType.None : expression.DataType;
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return new ReturnStatement(null) { ReturnValue = Expression == null ? null : Expression.Execute(variables, barNum, stkId) };
        }

        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            yield return this;
        }
    }

    class BreakStatement : ExpressionBase, ISpecialStatement
    {
        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return this;
        }

        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            yield return this;
        }
    }

    class ContinueStatement : ExpressionBase, ISpecialStatement
    {
        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return this;
        }

        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            yield return this;
        }
    }

    /// <summary>
    /// The literal null.
    /// </summary>
    class NullReference : ExpressionBase
    {
        public NullReference()
        {
            DataType = DataType.Object;
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return null;
        }

        public static explicit operator ObjectLine(NullReference nr)
        {
            return new ObjectLine() { Row = nr.Row, Col = nr.Col };
        }

        public static explicit operator StringLine(NullReference nr)
        {
            return new StringLine() { Row = nr.Row, Col = nr.Col };
        }
    }

    /// <summary>
    /// A block of statements. The root block runs in the variables it is given; a nested block
    /// runs in a new frame under them.
    /// </summary>
    class ExecutionScope : ExpressionBase
    {
        public ExecutionScope Parent { get; private set; }
        public Variables Variables { get; private set; }
        public List<ScriptParameter> Parameters { get; set; }
        public List<IExpression> Executions { get; private set; }

        public ExecutionScope(ExecutionScope parent)
        {
            Parent = parent;
            Executions = new List<IExpression>();
            Parameters = new List<ScriptParameter>();
            if (parent == null)
                Variables = new Variables(null);
        }

        public object Execute(Variables variables)
        {
            return Run(variables, -1, "");
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return Run(Parent == null ? variables : new Variables(variables), barNum, stkId);
        }

        /// <summary>
        /// Runs the statements in order until one gives a return, break or continue, and gives it.
        /// </summary>
        internal object Run(Variables variables, int barNum, string stkId)
        {
            foreach (var exp in Executions)
            {
                var value = exp.Execute(variables, barNum, stkId);
                if (value is ISpecialStatement)
                    return value;
            }
            return null;
        }

        public override IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements()
        {
            return Executions.SelectMany(x => x.EnumerateChildSpecialStatements());
        }
    }

    /// <summary>
    /// A user function of a trade script. A call runs the body in a new frame under the variables
    /// of the scope it was defined in, with the arguments as its first variables.
    /// </summary>
    class FunctionDefine : ExpressionBase
    {
        public string Name { get; private set; }
        public ExecutionScope ParentScope { get; private set; }
        public ExecutionScope Body { get; private set; }
        public List<ParameterDefine> DefinedParameters { get; private set; }
        public int UsedCount { get; set; }

        public FunctionDefine(string name, DataType returnType, ExecutionScope parentScope)
        {
            Name = name;
            DataType = returnType;
            ParentScope = parentScope;
            Body = new ExecutionScope(parentScope);
            DefinedParameters = new List<ParameterDefine>();
        }

        public Variables Variables
        {
            get { return ParentScope.Variables; }
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return Body.Run(variables, barNum, stkId);
        }
    }

    /// <summary>
    /// A parameter of a user function.
    /// </summary>
    class ParameterDefine : ExpressionBase
    {
        public string Name { get; private set; }
        public IExpression Expression { get; private set; }

        public ParameterDefine(string name, DataType dataType, IExpression expression)
        {
            Name = name;
            DataType = dataType;
            Expression = expression;
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return null;
        }
    }

    /// <summary>
    /// Declares a variable in the running frame, or sets it when the frame has it already. The
    /// value is an expression (its value now), a script parameter (its Value), or an index
    /// parameter or named line (kept as the line, read at each use).
    /// </summary>
    class VariableDefine : ExpressionBase
    {
        public string Name { get; private set; }
        object Value;

        public VariableDefine(string name, DataType dataType, Type classType, object value)
        {
            Name = name;
            DataType = dataType;
            ObjectClassType = classType;
            Value = value;
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            object value;
            if (Value is ScriptParameter)
                value = (Value as ScriptParameter).Value;
            else if (Value is IndexParameter || Value is LineBase && ((LineBase)Value).Name != null)
                value = Value;
            else if (Value is IExpression)
                value = (Value as IExpression).Execute(variables, barNum, stkId);
            else
                value = Value ?? DataTypeConverter.GetDefaultValue(DataType);

            var name = Name.Trim().ToLower();
            var variable = variables.Values.FirstOrDefault(x => x.Name.ToLower() == name);
            if (variable != null)
                variable.Value = value;
            else
                variables.Add(Name, value);
            return value;
        }
    }
}
