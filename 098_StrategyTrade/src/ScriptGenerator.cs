/*
 * Builds the executable pieces of a script while the formula parser compiles it. The parser calls
 * these methods as it reads the script text. Most of them pass the work to the shared Script
 * instance (properties, parameters, user functions, lines, binary operations), and the rest
 * construct statement nodes directly. Symbols are resolved lazily in GetObject, which caches the
 * created object on the symbol. Function calls are built by matching the argument list against
 * constructors of the symbol's class. Problems are reported through the parser with position -1,
 * -1 instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Formula;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using StrategyTrade;
using Formula.Extends;

namespace StrategyTrade
{
    /// <summary>
    /// Declared as a context-bound object so that the class-level DataContext attribute, which
    /// names FormulaDataContext, applies to its instances.
    /// </summary>
    [DataContext("DataContext", typeof(FormulaDataContext))]
    class ScriptGenerator : ContextBoundObject, IGenerator
    {
        /// <summary>
        /// Both the parser and the script must be supplied here, because every method below relies
        /// on one or both of them.
        /// </summary>
        public ScriptGenerator(Parser parser, Script script)
        {
            this.Parser = parser;
            this.Script = script;
        }

        /// <summary>
        /// Declared script properties go straight to the script, which decides how to store or
        /// apply them.
        /// </summary>
        public void DefineProperty(string name, object value)
        {
            this.Script.OnPropertyDefined(name, value);
        }

        /// <summary>
        /// Parameter-setting directives are forwarded unchanged, and the script decides how they
        /// take effect.
        /// </summary>
        public void ParameterSetting(string name, object value)
        {
            this.Script.OnParameterSetting(name, value);
        }

        private Script Script { get; set; }

        private Parser Parser { get; set; }

        /// <summary>
        /// Resolves a symbol to the object that generated code uses and caches it in symbol.Object,
        /// so a second call returns the same instance. Index symbols get an inner index from the
        /// script, property symbols get a script property, and line or variable symbols get a
        /// VariableReference. Any other symbol type yields null and leaves the cache empty, so the
        /// lookup is tried again on the next call.
        /// </summary>
        public object GetObject(Symbol symbol)
        {
            object o = null;

            if (symbol.Object != null)
            {
                o = symbol.Object;
            }
            else if (symbol != null)
            {
                if (symbol.Type == FormulaSymbolType.Index)
                {
                    symbol.Object = this.Script.CreateInnerIndex(symbol.ClassType, symbol.Name);

                    o = symbol.Object;
                }
                else
                {
                    IExpression item = null;

                    if (symbol.Type == FormulaSymbolType.Property)
                    {
                        item = this.Script.CreateProperty(symbol.ClassType);
                    }
                    else if (symbol.Type == FormulaSymbolType.Line || symbol.Type == FormulaSymbolType.Variable)
                    {
                        // The reference carries the symbol's name, scope level, slot index and
                        // types; no value is read at this point.
                        item = new VariableReference(symbol.Name,  symbol.VariableLevel,
                                    symbol.VariableIndex, symbol.DataType, symbol.ClassType);
                    }

                    if (item != null)
                    {
                        symbol.Object = item;
                        o = item;
                    }
                }
            }

            return o;
        }

        public void IncludeExtendScript(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return;

            // Path.GetFullPath resolves a relative path against the current working directory; a
            // blank path returned earlier without any effect.
            path = Path.GetFullPath(path);
            if (File.Exists(path))
            {

            }
        }

        /// <summary>
        /// Loads the assembly at path and looks through its exported types for the first one
        /// assignable to SymbolsManager. That type's symbols are added to the parser's global
        /// symbol table, and the break means no later matching type is used. A missing file, or any
        /// exception during loading, construction or registration, becomes a parser error instead
        /// of propagating.
        /// </summary>
        public void ImportExtendAssembly(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return;

            path = Path.GetFullPath(path);
            if (File.Exists(path))
            {
                try
                {

                    var ass = Assembly.LoadFile(path);
                    var stype = typeof(SymbolsManager);
                    foreach (var type in ass.GetExportedTypes())
                    {
                        if (stype.IsAssignableFrom(type))
                        {
                            // Activator needs a public parameterless constructor; if there is none
                            // it throws, and the catch below reports the failure.
                            var sm = Activator.CreateInstance(type) as SymbolsManager;
                            sm.RegisterSymbols();
                            foreach (var symbol in sm.Symbols.Values)
                            {
                                Parser.Symbols.AddGlobalSymbol(symbol);
                            }
                            break;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // The message reports an exception while importing an extension library,
                    // followed by the exception text.
                    Parser.Error(string.Format("尝试导入扩展库异常：{0}", exp.Message), -1, -1);
                }
            }
            else
            {
                Parser.Error(string.Format("找不到文件：{0}", path), -1, -1);
            }
        }

        public IExpression Calculate(IExpression l1, IExpression l2, string opt)
        {
            return this.Script.Calculate(l1, l2, opt);
        }

        /// <summary>
        /// Besides creating the parameter in the script, this appends a VariableDefine bound to it
        /// in the parser's current execution scope, so the script body can refer to the parameter
        /// by name like a variable.
        /// </summary>
        public ScriptParameter DefineScriptParameter(string name, string title, string type, object defValue, List<object> enumValues, string description)
        {
            var parameter = this.Script.DefineScriptParameter(name, title, type, defValue, enumValues, description);
            Parser.Symbols.ExecutionScope.Executions.Add(new VariableDefine(name, parameter.DataType, null, parameter));
            return parameter;
        }

        public FunctionDefine DefineUserFunction(string name, DataType returnType, ExecutionScope parentScope)
        {
            return this.Script.DefineUserFunction(name, returnType, parentScope);
        }

        /// <summary>
        /// These Define methods only construct nodes and return them; none of them registers the
        /// node in a scope, which is left to the caller.
        /// </summary>
        public ParameterDefine DefineParameter(string name, DataType dataType, IExpression expression)
        {
            return new ParameterDefine(name, dataType, expression);
        }

        public VariableDefine DefineVariable(string name, DataType dataType, Type classType, IExpression expression)
        {
            return new VariableDefine(name, dataType, classType, expression);
        }

        public AssignStatement DefineAssignStatement(Symbol symbol, IExpression expression)
        {
            return new AssignStatement(symbol, expression);
        }

        public IfStatement DefineIfStatement(IExpression condition, IExpression expression)
        {
            return new IfStatement(condition, expression);
        }
        public WhileStatement DefineWhileStatement(IExpression condition, IExpression expression)
        {
            return new WhileStatement(condition, expression);
        }

        public ForStatement DefineForStatement(IExpression initilize, IExpression condition, IExpression iteration, IExpression executions)
        {
            return new ForStatement(initilize, condition, iteration, executions);
        }



        /// <summary>
        /// Builds a call node. For system functions and methods, it tries each public constructor
        /// of the symbol's class and uses the first one that takes at least as many parameters as
        /// were passed. Each argument is converted to its parameter type, and missing trailing
        /// parameters take their declared defaults. For example, with two arguments and a
        /// constructor (a, b, c = 5), c receives 5. User functions become a CallStatement, while a
        /// null symbol or any other symbol type returns null.
        /// </summary>
        public IExpression CallFunction(Symbol symbol, List<IExpression> paramList)
        {
            try
            {
                if (symbol == null) return null;
                else if (symbol.Type == FormulaSymbolType.SystemFunction || symbol.Type == FormulaSymbolType.Method)
                {
                    foreach (var ctor in symbol.ClassType.GetConstructors())
                    {
                        try
                        {
                            var pif = ctor.GetParameters().ToList();
                            // Only the argument count is checked up front. A type mismatch shows
                            // up as an exception from ConvertFrom or CreateInstance, which the
                            // inner catch swallows before moving on to the next constructor.
                            if (paramList.Count <= pif.Count)
                            {
                                var def = new List<object>();
                                for (var i = 0; i < pif.Count; i++)
                                {
                                    if (i < paramList.Count)
                                    {
                                        // Arguments are matched to parameters by position only,
                                        // never by name.
                                        def.Add(paramList[i].ConvertFrom(pif[i].ParameterType));
                                    }
                                    else def.Add(pif[i].DefaultValue);
                                }
                                // The as-cast means an instance that is not a LineBase comes back
                                // as null rather than raising an error.
                                return Activator.CreateInstance(symbol.ClassType, def.ToArray()) as LineBase;
                            }
                        }
                        catch (Exception) { }
                    }

                    // This is reached only when no constructor accepted the arguments; the message
                    // says the parameter types or count do not match.
                    Parser.Error(string.Format("函数{0}调用有误，参数类型或者个数不匹配", symbol.Name), -1, -1);
                    return null;
                }
                else if (symbol.Type == FormulaSymbolType.UserFunction)
                {
                    // GetObject never creates anything for user-function symbols, so a
                    // FunctionDefine must already be cached on the symbol.
                    if (GetObject(symbol) is FunctionDefine fd)
                    {
                        return new CallStatement(fd, paramList, true);
                    }
                    else
                    {
                        Parser.Error(string.Format("函数{0}定义有误", symbol.Name), -1, -1);
                        return null;
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                // Catches failures outside the per-constructor handler, such as a null ClassType
                // or paramList, and reports them with the exception message.
                Parser.Error(string.Format("{0}函数使用有误，原因：{1}", symbol.Name, exp.Message), -1, -1);
                return null;
            }
        }

        /// <summary>
        /// Follows the same pattern as DefineScriptParameter: the script creates the index
        /// parameter, and it is exposed as a variable in the current execution scope under the
        /// symbol's name and data type.
        /// </summary>
        public IExpression DefineIndexParameter(Symbol symbol, double defValue)
        {
            var ip = this.Script.DefineIndexParameter(symbol, defValue);
            Parser.Symbols.ExecutionScope.Executions.Add(new VariableDefine(symbol.Name, symbol.DataType, null, ip));
            return ip;
        }

        /// <summary>
        /// Variable lines and ordinary lines both go through the same Script.DefineLine call, with
        /// no distinction made here.
        /// </summary>
        public LineBase DefineVariableLine(LineBase l)
        {
            return this.Script.DefineLine(l);
        }

        public LineBase DefineLine(LineBase l)
        {
            return this.Script.DefineLine(l);
        }
    }
}
