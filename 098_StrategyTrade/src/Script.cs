/*
 * Compiles and runs a trading script. SetScript builds a Parser with a ScriptGenerator that holds
 * this object, parses the text and, on success, runs the shared ExecutionScope once to initialize
 * it. The internal Define and Create methods record user functions, script parameters, lines and
 * indexes, and Calculate combines typed line objects for each operator. Parameter values are kept
 * both in the Parameters list and in the ExecutionScope variables, and each setter states which of
 * the two it updates. Lines, indexes and referenced objects are held with AddRef and released when
 * this script's own reference count falls to zero, which also detaches the data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Formula;
using Formula.Extends;
using Log4cb;

namespace StrategyTrade
{
    [DataContext("DataContext", typeof(FormulaDataContext))]
    internal class Script : ContextBoundObject, IDisposeObjectBase, IDisposable
    {
        public string Copyright { get; protected set; }
        public string Link { get; protected set; }
        public string Version { get; protected set; }
        public string Description { get; protected set; }

        #region proporties
        public FormulaDataContext DataContext { get; set; }

        /// <summary>
        /// Stays null until SetScript runs, so the methods that use it first check for null.
        /// </summary>
        internal Parser Parser { get; private set; }

        public string ScriptText { get; private set; }

        /// <summary>
        /// Created with a null parent in the constructor and kept for the object's lifetime; every
        /// SetScript call gives its new Parser this same scope.
        /// </summary>
        internal ExecutionScope ExecutionScope { get; private set; }

        /// <summary>
        /// Keys are trimmed, lower-cased function names, which makes lookups in CallFunction
        /// case-insensitive.
        /// </summary>
        internal Dictionary<string, FunctionDefine> Functions { get; private set; }

        /// <summary>
        /// DefineScriptParameter appends to this list; Initialize copies its current entries into
        /// the execution scope.
        /// </summary>
        public List<ScriptParameter> Parameters { get; protected set; }
        #endregion

        #region events
        /// <summary>
        /// Raised only after a script parses without failure and its initialization run has
        /// finished.
        /// </summary>
        public event ScriptCodeChangedHandler ScriptChanged;

        public event ScriptPropertyDefined PropertyDefined;

        /// <summary>
        /// Receives parameter settings through OnParameterSetting; when no handler is attached, the
        /// parser gets a warning.
        /// </summary>
        public event ScriptParameterSet ParameterSet;
        #endregion

        /// <summary>
        /// 切换股票代码等试图改变的情况下是否清理缓存数据（针对跨证券的情况，比如跨指数脚本等）
        /// </summary>
        public bool ClearCacheDataWhenViewChanged { get; set; }

        #region 临时集合
        /// <summary>
        /// Every index in this list has had AddRef called by CreateInnerIndex, and OnDispose
        /// releases each one.
        /// </summary>
        protected List<Index> IndexObjects = new List<Index>();

        /// <summary>
        /// Every line in this list has had AddRef called by DefineLine, and OnDispose releases each
        /// one.
        /// </summary>
        protected List<LineBase> Lines = new List<LineBase>();

        /// <summary>
        /// The script subscribes to ParameterChanged on each of these parameters; OnDispose
        /// unsubscribes before clearing the list.
        /// </summary>
        protected List<IndexParameter> IndexParameters = new List<IndexParameter>();

        /// <summary>
        /// Objects added through AddRefObject; Dispose releases them before OnDispose runs.
        /// </summary>
        protected List<DisposeObjectBase> RefObjects = new List<DisposeObjectBase>();
        #endregion
        
        /// <summary>
        /// ExecutionScope and Parameters must exist before Initialize, because Initialize writes a
        /// copy of Parameters into the scope.
        /// </summary>
        public Script()
        {
            this.DataContext = FormulaDataContext.GetContext();
            this.DataContext.ViewChanged += DataContext_ViewChanged;
            this.ExecutionScope = new ExecutionScope(null);
            this.Functions = new Dictionary<string, FunctionDefine>();
            this.Parameters = new List<ScriptParameter>();
            Initialize();
        }

        ~Script()
        {
        }

        /// <summary>
        /// 监听视图变化的执行方法
        /// </summary>
        /// <param name="dataContext"></param>
        private void DataContext_ViewChanged(FormulaDataContext dataContext)
        {
            // Without the flag, a view change leaves the cached data in place.
            if (this.ClearCacheDataWhenViewChanged)
            {
                this.DataContext.RaiseClearCacheDataEvent();
            }
        }

        /// <summary>
        /// Does nothing after disposal, because OnDispose sets DataContext to null.
        /// </summary>
        public void SetParentDataContext(FormulaDataContext parent)
        {
            if (this.DataContext != null)
            {
                this.DataContext.SetParent(parent);
            }
        }

        /// <summary>
        /// The scope gets a new list holding the entries Parameters has at this moment; parameters
        /// defined afterwards are added only to Parameters.
        /// </summary>
        internal void Initialize()
        {
            this.ScriptText = string.Empty;
            this.Description = "";
            this.Version = "";
            this.Link = "";
            this.Copyright = "";
            this.ExecutionScope.Parameters = new List<ScriptParameter>();
            this.ExecutionScope.Parameters.AddRange(this.Parameters);
        }

        /// <summary>
        /// Clear cached data(indicator) and reset running status;
        /// </summary>
        internal void Reset()
        {
            //清除相关数据
            this.DataContext.RaiseClearCacheDataEvent();
            //run init
            this.ExecutionScope.Execute(this.ExecutionScope.Variables);
            //reset parameters
            this.ResetParameterValues();
        }

        /// <summary>
        /// 调用指定名称的函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="barNum"></param>
        /// <param name="paramList"></param>
        /// <returns></returns>
        public object CallFunction(string name, int barNum = -1, string stkId = "",List<object> paramList = null)
        {
            // A blank name, or a name with no defined function, returns null instead of throwing.
            if (string.IsNullOrWhiteSpace(name))
                return null;

            FunctionDefine def = null;
            // Normalized the same way as in DefineUserFunction, so " MyFunc " finds the key
            // "myfunc".
            if (!this.Functions.TryGetValue(name.Trim().ToLower(), out def))
                return null;
            try
            {
                this.DataContext.LogHelper.LogDebugMsg("调用脚本函数[{0}]", name);
                //调用函数
                CallStatement call = new CallStatement(def, paramList == null ? null : paramList.Cast<IExpression>().ToList());
                // barNum and stkId are passed to CallStatement unchanged, including the defaults
                // -1 and the empty string.
                return call.Execute(this.ExecutionScope.Variables, barNum, stkId);
            }
            catch (Exception ex)
            {
                this.DataContext.LogHelper.LogErrMsg(ex, "调用脚本函数[{0}]发生异常，原因：{1}", name, ex.Message);
                Trace.WriteLine(string.Format("调用脚本函数[{0}]发生异常，原因：{1}", name, ex.Message));
                // The failure is written to the log helper and to Trace before it reaches the
                // caller.
                throw ex;
            }
        }

        #region parameters
        /// <summary>
        /// Compares the trimmed, lower-cased name with each parameter's lower-cased Name and
        /// returns the first match's Value; a blank or unknown name returns defValue.
        /// </summary>
        protected internal object GetParameterValue(string name, object defValue=null)
        {
            if (string.IsNullOrWhiteSpace(name))
                return defValue;
            name = name.Trim().ToLower();
            var param = this.Parameters.Where(x => x.Name.ToLower() == name).FirstOrDefault();
            if (param != null)
                return param.Value;
            return defValue;
        }

        /// <summary>
        /// set parameter value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected internal void SetParameterValue(string name,object value)
        {
            // A null value or a blank name is ignored without any error.
            if (value == null || string.IsNullOrWhiteSpace(name))
                return;
            name = name.Trim().ToLower();
            var param = this.Parameters.Where(x => x.Name.ToLower() == name).FirstOrDefault();
            // The value is stored only when DataTypeConverter maps its runtime type to the
            // parameter's DataType; a value of another type is dropped silently.
            if (param != null && param.DataType == DataTypeConverter.ConvertFrom(value.GetType()))
            {
                param.Value = value;
                // The scope variable is stored under the lower-cased name, whereas
                // SetParameterValues and ResetParameterValues use p.Name as declared.
                this.ExecutionScope.Variables.AddOrUpdate(name, value);
            }
        }

        /// <summary>
        /// 设置参数初始值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected internal void SetParameterInitValue(string name, object value)
        {
            // Applies the same checks as SetParameterValue but updates only the parameter object;
            // SetParameterValues later copies the value into the scope.
            if (value == null || string.IsNullOrWhiteSpace(name))
                return;
            name = name.Trim().ToLower();
            var param = this.Parameters.Where(x => x.Name.ToLower() == name).FirstOrDefault();
            if (param != null && param.DataType == DataTypeConverter.ConvertFrom(value.GetType()))
            {
                param.Value = value;
            }
        }

        /// <summary>
        /// Makes each current Value the new DefaultValue, so a later ResetParameterValues returns
        /// to these values; it also pushes each value into the scope.
        /// </summary>
        protected internal virtual void SetParameterValues()
        {
            foreach (var p in this.Parameters)
            {
                p.DefaultValue = p.Value;
                this.ExecutionScope.Variables.AddOrUpdate(p.Name, p.Value);
            }
        }

        /// <summary>
        /// Used by Reset after the initialization run, which restores every parameter and its scope
        /// variable to the last defaults saved by SetParameterValues.
        /// </summary>
        protected internal void ResetParameterValues()
        {
            foreach (var p in this.Parameters)
            {
                p.Value = p.DefaultValue;
                this.ExecutionScope.Variables.AddOrUpdate(p.Name, p.DefaultValue);
            }
        }

        /// <summary>
        /// 针对脚本和绑定函数，设置外部变量值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetVariable(string name, double value)
        {
            // Once a parser exists, the name is also registered as an external-variable symbol
            // with the value's runtime type; before SetScript, only the scope variable is set.
            if (this.Parser != null)
                this.Parser.Symbols.AddVariableSymbol(name, value.GetType(), value, FormulaSymbolType.ExternalVariable);
            this.ExecutionScope.Variables.AddOrUpdate(name, value);
        }
        public void SetVariable(string name, string value)
        {
            if (this.Parser != null)
                this.Parser.Symbols.AddVariableSymbol(name, value.GetType(), value, FormulaSymbolType.ExternalVariable);
            this.ExecutionScope.Variables.AddOrUpdate(name, value);
        }
        public void SetVariable(string name, bool value)
        {
            if (this.Parser != null)
                this.Parser.Symbols.AddVariableSymbol(name, value.GetType(), value, FormulaSymbolType.ExternalVariable);
            this.ExecutionScope.Variables.AddOrUpdate(name, value);
        }
        /// <summary>
        /// Registers the symbol with the declared type ISciptObject rather than the object's
        /// runtime type.
        /// </summary>
        public void SetVariable(string name, ISciptObject scriptObj)
        {
            if (this.Parser != null)
                this.Parser.Symbols.AddVariableSymbol(name, typeof(ISciptObject), scriptObj, FormulaSymbolType.ExternalVariable);
            this.ExecutionScope.Variables.AddOrUpdate(name, scriptObj);
        }

        /// <summary>
        /// Returns defValue only when the scope has no such variable; a variable that exists with a
        /// null value returns null.
        /// </summary>
        public object GetVariable(string name, object defValue = null)
        {
            var vari = this.ExecutionScope.Variables.GetVariable(name);
            if (vari == null)
                return defValue;
            return vari.Value;
        }
        #endregion

        #region public methods
        /// <summary>
        /// 编译并初始化脚本，执行完后检查错误信息。对于参数设置等不能立即执行的内容在不传入证券的情况下也会在此被执行完成。注意在这里调用计算相关函数可能会报错
        /// </summary>
        /// <param name="scriptText"></param>
        /// <returns></returns>
        public bool SetScript(string scriptText)
        {
            // Initialize runs first so metadata from a previously compiled script does not carry
            // over.
            this.Initialize();
            this.DataContext.LogHelper.LogDebugMsg("编译脚本：{0}", scriptText);
            this.ScriptText = scriptText;
            // A new parser is built on every call, and it shares this script's ExecutionScope.
            this.Parser = new Parser(string.Empty, scriptText, ScannerType.Script, this.ExecutionScope, new ScriptFormulaSymbols(null, ExecutionScope));
            // The generator is given this Script, which lets code generation reach the script
            // during Parse.
            this.Parser.Generator = new ScriptGenerator(this.Parser, this);
            //清理挂载的监听视图变更事件
            this.DataContext.ClearAttachedEventHander();
            this.DataContext.RaiseClearCacheDataEvent();
            var result = this.Parser.Parse();
            // Errors are logged whenever ErrorInfo is non-empty, even when Parse returns true.
            if (this.Parser.ErrorInfo.Length > 0)
            {
                this.DataContext.LogHelper.LogErrMsg("脚本编译出错：{0}\r\n{1}", this.Parser.ErrorInfo, this.ScriptText);
                Trace.WriteLine(this.Parser.ErrorInfo);
                Console.WriteLine(this.Parser.ErrorInfo);
            }
            // After a failed parse, the initialization run is skipped and ScriptChanged is not
            // raised.
            if (!result)
                return result;
            //初始化脚本
            this.ExecutionScope.Execute(this.ExecutionScope.Variables);

            // The event fires only after the initialization run has completed.
            if (this.ScriptChanged != null)
                this.ScriptChanged(this);

            return result;
        }

        /// <summary>
        /// Requires non-blank text, an existing parser and an error count of zero.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(this.ScriptText) &&
                this.Parser != null && this.Parser.errors.count == 0;
        }

        public string GetErrorInfo()
        {
            // When the error count is zero, an empty string is returned even if ErrorInfo holds
            // other text.
            if (this.Parser != null && this.Parser.errors.count > 0)
            {
                return this.Parser.ErrorInfo.ToString();
            }
            return string.Empty;
        }
        
        /// <summary>
        /// The name is trimmed and lower-cased, so " Version " with the value "1.0" sets Version. A
        /// non-string value under "version" skips all four built-in branches and goes to the
        /// PropertyDefined handler, or to a parser warning when there is no handler.
        /// </summary>
        protected internal virtual void OnPropertyDefined(string name, object value)
        {
            if (value == null || string.IsNullOrWhiteSpace(name))
                return;
            name = name.Trim().ToLower();
            if (name == "copyright" && value is string)
            {
                this.Copyright = value as string;
            }
            else if (name == "link" && value is string)
            {
                this.Link = value as string;
            }
            else if (name == "description" && value is string)
            {
                this.Description = value as string;
            }
            else if (name == "version" && value is string)
            {
                this.Version = value as string;
            }
            else if (this.PropertyDefined != null)
            {
                this.PropertyDefined(name, value);
            }
            else if (Parser != null)
              this.Parser.Warning(string.Format("不能识别的策略属性{0}", name));
        }

        /// <summary>
        /// Forwards every setting to ParameterSet when a handler exists; otherwise it warns through
        /// the parser.
        /// </summary>
        protected internal virtual void OnParameterSetting(string name, object value)
        {
            if (this.ParameterSet != null)
            {
                this.ParameterSet(name, value);
            }
            else
            {
                this.Parser.Warning(string.Format("不能识别的参数{0}", name));
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// A later definition with the same normalized name replaces the earlier entry in
        /// Functions.
        /// </summary>
        internal FunctionDefine DefineUserFunction(string name, DataType returnType, ExecutionScope parentScope)
        {
            FunctionDefine def = new FunctionDefine(name,returnType, parentScope);
            this.Functions[name.Trim().ToLower()] = def;
            return def;
        }

        /// <summary>
        /// create a property by the given type
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        internal IExpression CreateProperty(Type t)
        {
            // Returns null when the created instance is not an IExpression; t needs a public
            // parameterless constructor, or Activator throws.
            return Activator.CreateInstance(t) as IExpression;
        }

        internal ScriptParameter DefineScriptParameter(string name, string title, string type, object defValue, List<object> enumValues,string description)
        {
            ScriptParameterType ptype;
            // The type text is upper-cased before the case-sensitive TryParse, so it matches only
            // enum members whose names equal that upper-cased text; anything else throws.
            if (!Enum.TryParse<ScriptParameterType>(type.ToUpper(), out ptype))
                throw new Exception(string.Format("无效的参数类型：{0}", type));
            var p = new ScriptParameter(name, title, ptype, defValue, enumValues, description);
            this.Parameters.Add(p);
            return p;
        }

        /// <summary>
        /// The parameter's change handler clears all cached script data, so any change to an index
        /// parameter forces a full recalculation.
        /// </summary>
        internal IndexParameter DefineIndexParameter(Symbol symbol,double defValue)
        {
            var p = new IndexParameter(defValue) { Name = symbol.Name };
            p.ParameterChanged += IndexParameter_ParameterChanged;
            this.IndexParameters.Add(p);
            return p;
        }

        private void IndexParameter_ParameterChanged(IndexParameter obj)
        {
            //参数发生变化的时候，清理所有的脚本缓存数据，重新计算
            this.DataContext.RaiseClearCacheDataEvent();
        }

        /// <summary>
        /// A null line returns null and is not tracked; otherwise the AddRef here is balanced by
        /// the Release in OnDispose.
        /// </summary>
        internal LineBase DefineLine(LineBase l)
        {
            if (l == null)
                return null;
            l.AddRef();
            this.Lines.Add(l);
            return l;
        }

        /// <summary>
        /// An ExtendIndex is looked up by name in the shared IndexManager, and any other type is
        /// newly instantiated; only a non-null result is referenced and tracked.
        /// </summary>
        internal Index CreateInnerIndex(Type t, string name)
        {
            Index idx = null;
            if (t == typeof(ExtendIndex))
            {
                idx = StrategyTradeCenter.IndexManager.GetIndex(name);
            }
            else
            {
                idx = Activator.CreateInstance(t) as Index;
            }
            if (idx != null)
            {
                idx.AddRef();
                this.IndexObjects.Add(idx);
            }
            return idx;
        }

        internal IExpression Calculate(IExpression left, IExpression right, string op)
        {
            // The original operands are kept because LineConverter may replace left and right, and
            // the comparison branch needs to detect NullReference on the unconverted values.
            var unconvertedLeft = left;
            var unconvertedRight = right;
            // "!" is unary, so only that operator may have a null right operand; any other missing
            // operand returns null.
            if (left == null || (op != "!" && right == null))
            {
                return null;
            }
            // An operand whose type is None throws before any conversion takes place.
            if (left.DataType == DataType.None || (op != "!" && right.DataType == DataType.None))
            {
                throw new Exception(string.Format("参与{0}运算的表达式数据类型不正确", op));
            }
            var numbericOps = new List<string>() { "+", "-", "*", "%", "/" };
            var booleanOps = new List<string>() { "&&", "||", "!" };
            //转换日期对象
            left = LineConverter.ConvertFrom(left, null);
            right = LineConverter.ConvertFrom(right, null);
            // Arithmetic needs matching types. Only "+" accepts strings, so "a" + "b" uses
            // StringLine addition, while numeric - string throws on the type-equality check.
            if (numbericOps.Contains(op))
            {
                if (left.DataType != DataType.Numeric && op != "+")
                {
                    throw new Exception(string.Format("只有numeric类型才能进行{0}运算", op));
                }
                if (op == "+" && left.DataType != DataType.Numeric && left.DataType != DataType.String)
                {
                    throw new Exception(string.Format("只有numeric和string类型才能进行{0}运算", op));
                }
                if (left.DataType != right.DataType)
                {
                    throw new Exception(string.Format("参与{0}运算的多个表达式数据类型必须一致", op));
                }
                if (op == "+")
                {
                    if (left.DataType == DataType.Numeric)
                        return (NumericLine)left + (NumericLine)right;
                    else if (left.DataType == DataType.String)
                        return (StringLine)left + (StringLine)right;
                }
                if (op == "-")
                {
                    return (NumericLine)left - (NumericLine)right;
                }
                if (op == "*")
                {
                    return (NumericLine)left * (NumericLine)right;
                }
                if (op == "/")
                {
                    return (NumericLine)left / (NumericLine)right;
                }
                if (op == "%")
                {
                    return (NumericLine)left % (NumericLine)right;
                }
            }
            else if (booleanOps.Contains(op))
            {
                // Type errors here go to Parser.Error and return null, unlike the arithmetic and
                // comparison branches, which throw.
                if (((left.DataType != DataType.Numeric && left.DataType != DataType.Boolean) ||
                    op != "!" && right != null && right.DataType != DataType.Numeric && right.DataType != DataType.Boolean))
                {
                    this.Parser.Error(string.Format("只有bool类型和numeric类型的表达式才能进行{0}运算", op));
                    return null;
                }
                // A numeric operand is cast to BooleanLine and a parser warning is issued, so
                // numbers can be used as conditions.
                if (left is NumericLine)
                {
                    left = (BooleanLine)(NumericLine)left;
                    this.Parser.Warning("将numeric类型数据当bool类型使用", left.Row, left.Col);
                }
                if (op != "!" && right is NumericLine)
                {
                    right = (BooleanLine)(NumericLine)right;
                    this.Parser.Warning("将numeric类型数据当bool类型使用", left.Row, left.Col);
                }
                if (op == "&&")
                {
                    return (BooleanLine)left & (BooleanLine)right;
                }
                if (op == "||")
                {
                    return (BooleanLine)left | (BooleanLine)right;
                }
                if (op == "!")
                {
                    return !(BooleanLine)left;
                }
            }
            else
            {
                // A NullReference next to a string operand becomes a StringLine, so comparing a
                // string with null compares two strings instead of failing the type-equality
                // check.
                if (left.DataType == DataType.String && unconvertedRight is NullReference)
                    right = (StringLine)(NullReference)unconvertedRight;
                else if (right.DataType == DataType.String && unconvertedLeft is NullReference)
                    left = (StringLine)(NullReference)unconvertedLeft;
                // Except for that null case, both sides must have the same DataType for any
                // comparison.
                if (left.DataType != right.DataType)
                {
                    throw new Exception(string.Format("参与{0}运算的多个表达式数据类型必须一致", op));
                }
                if (op == "==" || op == "=" || op == "!=")
                {
                    if (op == "==" || op == "=")
                    {
                        if (left.DataType == DataType.Numeric)
                            return (NumericLine)left == (NumericLine)right;
                        else if (left.DataType == DataType.String)
                            return (StringLine)left == (StringLine)right;
                        else if (left.DataType == DataType.Boolean)
                            return (BooleanLine)left == (BooleanLine)right;
                        else if (left.DataType == DataType.Object)
                            return (ObjectLine)left == (ObjectLine)right;
                    }
                    else if (op == "!=")
                    {
                        if (left.DataType == DataType.Numeric)
                            return (NumericLine)left != (NumericLine)right;
                        else if (left.DataType == DataType.String)
                            return (StringLine)left != (StringLine)right;
                        else if (left.DataType == DataType.Boolean)
                            return (BooleanLine)left != (BooleanLine)right;
                        else if (left.DataType == DataType.Object)
                            return (ObjectLine)left != (ObjectLine)right;
                    }
                }
                else
                {
                    // The ordering operators >, <, >= and <= accept only numeric operands.
                    if (left.DataType != DataType.Numeric)
                    {
                        throw new Exception(string.Format("只有numeric类型才能{0}运算", op));
                    }
                    if (op == ">")
                    {
                        return (NumericLine)left > (NumericLine)right;
                    }
                    if (op == "<")
                    {
                        return (NumericLine)left < (NumericLine)right;
                    }
                    if (op == ">=")
                    {
                        return (NumericLine)left >= (NumericLine)right;
                    }
                    if (op == "<=")
                    {
                        return (NumericLine)left <= (NumericLine)right;
                    }
                }
            }
            // Reached by any operator string that none of the branches handles.
            return null;
        }
        #endregion

        #region IDisposeObjectBase
        /// <summary>
        /// 添加一个引用的对象资源，随着该类一起释放
        /// </summary>
        /// <param name="obj"></param>
        public void AddRefObject(DisposeObjectBase obj)
        {
            // Null and objects already held are ignored, so each object gets at most one AddRef
            // from this script.
            if (this.RefObjects.Contains(obj) || obj == null)
                return;
            obj.AddRef();
            this.RefObjects.Add(obj);
        }

        public void RemoveRefObject(DisposeObjectBase obj)
        {
            // Only objects this script holds are released, which keeps AddRef and Release
            // balanced.
            if (!this.RefObjects.Contains(obj) || obj == null)
                return;
            obj.Release();
            this.RefObjects.Remove(obj);
        }

        public void AddRef()
        {
            // The count is changed under a lock on this instance, so concurrent AddRef and Release
            // calls do not lose updates.
            lock (this)
            {
                this.RefCount++;
            }
        }

        public void Release()
        {
            lock (this)
            {
                if (this.RefCount < 0)
                    return;
                this.RefCount--;
                // Dispose runs once the count falls to zero or below; later Release calls reach
                // Dispose, which returns early because IsDisposed is already set.
                if (this.RefCount <= 0)
                {
                    ((IDisposable)this).Dispose();
                }
            }
        }

        /// <summary>
        /// Starts at zero, so a single AddRef followed by a single Release disposes the script.
        /// </summary>
        private int RefCount = 0;
        protected bool IsDisposed = false;
        /// <summary>
        /// Breaks into an attached debugger when disposal happens while references remain; the
        /// IsDisposed check turns repeated calls into no-ops.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.RefCount > 0 && Debugger.IsAttached)
                Debugger.Break();

            if (this.IsDisposed)
                return;

            //释放依赖的对象
            foreach (var obj in this.RefObjects)
            {
                // Balances the AddRef made in AddRefObject.
                obj.Release();
            }
            this.RefObjects.Clear();

            this.OnDispose();
            this.IsDisposed = true;
        }

        /// <summary>
        /// Unsubscribes the parameter handlers, releases the tracked lines and indexes, and
        /// detaches the data context from its parent, its attached handlers and this script's
        /// ViewChanged handler before dropping it.
        /// </summary>
        protected virtual void OnDispose()
        {
            foreach (var p in this.IndexParameters)
            {
                p.ParameterChanged -= IndexParameter_ParameterChanged;
            }
            this.IndexParameters.Clear();
            //释放通过defines定义的data
            foreach (var w in this.Lines)
            {
                w.Release();
            }
            this.Lines.Clear();
            //释放定义的索引类型已经Index类型的变量对象
            foreach (var idx in this.IndexObjects)
            {
                idx.Release();
            }
            this.IndexObjects.Clear();
            //释放共享数据的对象
            if (this.DataContext != null)
            {
                this.DataContext.SetParent(null);
                this.DataContext.ClearAttachedEventHander();
                this.DataContext.ViewChanged -= DataContext_ViewChanged;
                this.DataContext = null;
            }
        }
        #endregion
    }
}
