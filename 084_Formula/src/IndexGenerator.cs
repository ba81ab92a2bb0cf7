/*
 * Builds the lines and expressions of an index formula for a Parser by handing each request to the
 * Index it wraps. Property symbols become lines the first time they are asked for, and the line is
 * stored on the symbol for reuse. Calls to system functions are resolved by reflection, trying the
 * function class's constructors against the converted arguments. Lines being defined are marked as
 * cached before the Index registers them. The other IGenerator members, such as scripts, user
 * functions, statements and variables, throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
	[DataContext("DataContext", typeof(FormulaDataContext))]
	class IndexGenerator : ContextBoundObject, IGenerator
	{
		Parser Parser { get; set; }
		public Index Index { get; protected set; }

		public IndexGenerator(Parser parser, Index index)
		{
			this.Parser = parser;
			this.Index = index;
		}

		public object GetObject(Symbol symbol)
		{
			object result = null;

			// An object already stored on the symbol is returned as is, so CreateLine runs only
			// while the symbol has none.
			if (symbol != null && symbol.Object != null)
			{
				result = symbol.Object;
			}
			else if (symbol != null)
			{
				if (symbol.Type == FormulaSymbolType.Property)
				{
					LineBase l = this.Index.CreateLine(symbol.ClassType);
					// When CreateLine returns null nothing is stored, so the result is null and a
					// later call tries again.
					if (l != null)
					{
						symbol.Object = l;
						result = l;
					}
				}
			}

			return result;

		}

		//定义指标参数
		public IExpression DefineIndexParameter(Symbol symbol, double defValue)
		{
			return this.Index.CreateParameter(symbol.Name, defValue);
		}

		public LineBase DefineVariableLine(LineBase l)
		{
			// Cacheable lines are flagged before registration; DefineLine below does the same.
			if (l is ICacheLine)
				(l as ICacheLine).IsCached = true;

			return this.Index.DefineVariableLine(l);
		}

		public LineBase DefineLine(LineBase l)
		{
			if (l is ICacheLine)
				(l as ICacheLine).IsCached = true;

			return this.Index.DefineLine(l);
		}

		/// <summary>
		/// 创建表达式
		/// </summary>
		public IExpression Calculate(IExpression l1, IExpression l2, string opt)
		{
			return this.Index.Calculate(l1, l2, opt);
		}

		/// <summary>
		/// 计算函数
		/// </summary>
		public IExpression CallFunction(Symbol symbol, List<IExpression> paramList)
		{
			if (symbol == null)
				return null;

			if (symbol.Type == FormulaSymbolType.SystemFunction)
			{
				var cs = symbol.ClassType.GetConstructors();

				// Constructors are tried in the order reflection returns them, and the first one
				// whose parameter count matches and whose arguments all convert and construct
				// wins.
				foreach (var method in cs)
				{
					try
					{
						var ps = method.GetParameters().ToList();

						if (ps.Count == paramList.Count)
						{
							List<object> valueArray = new List<object>();

							for (int i = 0; i < paramList.Count; i++)
							{
								// Each argument is converted to the type of the parameter in the
								// same position.
								valueArray.Add(LineConverter.ConvertFrom(paramList[i], ps[i].ParameterType));
							}

							// If the class is not a LineBase, the as cast yields null.
							return Activator.CreateInstance(symbol.ClassType, valueArray.ToArray()) as LineBase;
						}
					}
					catch (Exception)
					{
					}
				}

				// Reached when no constructor has a matching count or every attempt threw, since
				// those exceptions are swallowed; the message reports a parameter type or count
				// mismatch.
				throw new Exception(string.Format("参数类型或者个数不匹配"));
			}

			// Symbols that are not system functions produce no expression.
			return null;
		}

		public void IncludeExtendScript(string path)
		{
			throw new NotSupportedException();
		}

		public void ImportExtendAssembly(string path)
		{
			throw new NotSupportedException();
		}

		public FunctionDefine DefineUserFunction(string name, DataType returnType, ExecutionScope parentScope)
		{
			throw new NotSupportedException();
		}

		public ScriptParameter DefineScriptParameter(string name, string title, string type, object defValue, List<object> enumValues, string description)
		{
			throw new NotSupportedException();
		}

		public IExpression DefineVariable(string name, IExpression expression)
		{
			throw new NotSupportedException();
		}

		public IExpression DefineAssignStatement(Symbol symbol, IExpression expression)
		{
			throw new NotSupportedException();
		}

		public ParameterDefine DefineParameter(string name, DataType dataType, IExpression expression)
		{
			throw new NotSupportedException();
		}

		VariableDefine IGenerator.DefineVariable(string name, DataType dataType, Type classType, IExpression expression)
		{
			throw new NotSupportedException();
		}

		AssignStatement IGenerator.DefineAssignStatement(Symbol symbol, IExpression expression)
		{
			throw new NotSupportedException();
		}

		public IfStatement DefineIfStatement(IExpression condition, IExpression expression)
		{
			throw new NotSupportedException();
		}

		public WhileStatement DefineWhileStatement(IExpression condition, IExpression expression)
		{
			throw new NotSupportedException();
		}

		public ForStatement DefineForStatement(IExpression initilize, IExpression condition, IExpression iteration, IExpression executions)
		{
			throw new NotSupportedException();
		}

		public void DefineProperty(string name, object value)
		{
			throw new NotSupportedException();
		}

		public void ParameterSetting(string name, object value)
		{
			throw new NotSupportedException();
		}
	}
}
