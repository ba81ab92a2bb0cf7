/*
 * Declares the line-drawing enums and the Index class. Compile hands the parser an IndexGenerator
 * bound to this index, so the index's parameters and lines are filled in while the formula text is
 * parsed. An index has its own data context, which SetParentDataContext links to a parent. Lines
 * and the data context stay alive until the reference count drops to zero, and then Dispose
 * releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    public enum LineType
    {
        LINE = 0,   //线
        STICK,      //柱
        VOLSTICK,   //成交量柱
        COLORSTICK  //颜色柱
    }

    public enum LineThick
    {
        Thick1 = 0,
        Thick2,
        Thick3,
        Thick4,
        Thick5,
        Thick6,
        Thick7,
        Thick8,
        Thick9,
    }
    public enum KLineType
    {
        K = 0,      //普通K线
        KR,         //红色实体K线 
        BAR,        //美国线
        CLOSE,      //收盘线
        SCLOSE,     //带前一交易日收盘价
        MTOW
    }

    public delegate void IndexScriptChangedHandler(Index index);

    /// <summary>
    /// An indicator: the lines and parameters of a formula, computed in a data context of its own
    /// (its parent gives the data source, view and quotation).
    /// </summary>
    [DataContext("DataContext", typeof(FormulaDataContext))]
    public class Index : ContextBoundObject, IDisposeObjectBase
    {
        public string Name { get; protected set; }
        public string FormulaText { get; protected set; }
        public string ErrorInfo { get; protected set; }
        public FormulaDataContext DataContext { get; private set; }
        public List<LineBase> Lines { get; private set; }
        public List<IndexParameter> Parameters { get; private set; }

        /// <summary>
        /// These intermediate lines are kept apart from the public Lines list, but Dispose releases
        /// both lists in the same way.
        /// </summary>
        List<LineBase> VariableLines = new List<LineBase>();
        bool Compiled;
        /// <summary>
        /// Starts at 0, so a single Release with no earlier AddRef already disposes the index.
        /// </summary>
        int RefCount;
        bool IsDisposed;

        public Index()
        {
            DataContext = FormulaDataContext.GetContext();
            Lines = new List<LineBase>();
            Parameters = new List<IndexParameter>();
        }

        /// <summary>
        /// Parses the formula; the given values replace the parameters' defaults in order.
        /// </summary>
        protected bool Compile(string name, string formulaText, double[] parameters = null)
        {
            Name = name;
            FormulaText = formulaText;
            var parser = new Parser(name, formulaText, ScannerType.Index, new ExecutionScope(null), new FormulaSymbols(null, null));
            parser.Generator = new IndexGenerator(parser, this);
            // Compiled reflects only the last Parse, and IsValid reports it.
            Compiled = parser.Parse();
            // ErrorInfo is set whether or not parsing succeeded.
            ErrorInfo = parser.ErrorInfo.ToString();
            // Overrides are applied after parsing because Parameters is only filled during the
            // parse. They apply even when compilation failed. Surplus values are dropped: three
            // values for two parameters set the first two and ignore the third.
            if (parameters != null)
                for (var i = 0; i < parameters.Length && i < Parameters.Count; i++)
                    Parameters[i].SetValue(parameters[i]);
            return Compiled;
        }

        public bool IsValid()
        {
            return Compiled;
        }

        public void SetParentDataContext(FormulaDataContext parent)
        {
            DataContext.SetParent(parent);
        }

        internal LineBase CreateLine(Type t)
        {
            // Returns null when the type does not derive from LineBase, because of the "as" cast.
            // Activator.CreateInstance needs a parameterless constructor.
            return Activator.CreateInstance(t) as LineBase;
        }

        internal IndexParameter CreateParameter(string name, double defValue)
        {
            var p = new IndexParameter(defValue) { Name = name };
            // Changing a parameter clears the data context's cached data, so values computed with
            // the old setting are not reused.
            p.ParameterChanged += x => DataContext.RaiseClearCacheDataEvent();
            Parameters.Add(p);
            return p;
        }

        internal LineBase DefineLine(LineBase l)
        {
            // Each defined line gains one reference here. Dispose gives that reference back with a
            // single Release.
            l.AddRef();
            Lines.Add(l);
            return l;
        }

        internal LineBase DefineVariableLine(LineBase l)
        {
            l.AddRef();
            VariableLines.Add(l);
            return l;
        }

        /// <summary>
        /// Arithmetic on numbers, comparison of numbers (or of two of a kind with = and !=), and
        /// logic on booleans, numbers counting as true when not 0.
        /// </summary>
        internal IExpression Calculate(IExpression l1, IExpression l2, string op)
        {
            var a = LineConverter.ConvertFrom(l1);
            var b = LineConverter.ConvertFrom(l2);
            // The && binds tighter than ||, so a null first operand always yields null. A null
            // second operand is tolerated only for "!", which reads just the first operand.
            if (a == null || b == null && op != "!")
                return null;
            switch (op)
            {
                // The logic operators are handled before any type check. ToBoolean lets numeric
                // and boolean operands be mixed, and it throws for strings.
                case "&&":
                    return ToBoolean(a) & ToBoolean(b);
                case "||":
                    return ToBoolean(a) | ToBoolean(b);
                case "!":
                    return !ToBoolean(a);
            }
            // Strings support only +, = / == and !=. Any other operator falls through to the
            // numeric check below and throws there.
            if (a is StringLine && b is StringLine)
            {
                switch (op)
                {
                    case "+": return (StringLine)a + (StringLine)b;
                    case "=":
                    case "==": return (StringLine)a == (StringLine)b;
                    case "!=": return (StringLine)a != (StringLine)b;
                }
            }
            if (a is BooleanLine && b is BooleanLine)
            {
                switch (op)
                {
                    case "=":
                    case "==": return (BooleanLine)a == (BooleanLine)b;
                    case "!=": return (BooleanLine)a != (BooleanLine)b;
                }
            }
            // The (object) casts force a reference null test. Without them, NumericLine's
            // overloaded == would run, and that operator builds a line result rather than a plain
            // bool.
            var x = a as NumericLine;
            var y = b as NumericLine;
            if ((object)x == null || (object)y == null)
                throw new Exception(string.Format("只有numeric类型才能进行{0}运算", op));
            switch (op)
            {
                case "+": return x + y;
                case "-": return x - y;
                case "*": return x * y;
                case "/": return x / y;
                case "%": return x % y;
                case "=":
                case "==": return x == y;
                case "!=": return x != y;
                case "<": return x < y;
                case ">": return x > y;
                case "<=": return x <= y;
                case ">=": return x >= y;
            }
            // An operator not listed above yields null, the same result as a null operand.
            return null;
        }

        static BooleanLine ToBoolean(LineBase l)
        {
            if (l is NumericLine)
                return (BooleanLine)(NumericLine)l;
            if (l is BooleanLine)
                return (BooleanLine)l;
            throw new Exception("只有bool类型和numeric类型的表达式才能进行逻辑运算");
        }

        public void AddRef()
        {
            // Locking on the instance keeps concurrent AddRef and Release calls from losing count
            // updates.
            lock (this)
                RefCount++;
        }

        public void Release()
        {
            lock (this)
            {
                RefCount--;
                // Any count at or below zero disposes the index. A later Release that drives the
                // count negative does no harm, because Dispose returns early after the first call.
                if (RefCount <= 0)
                    Dispose();
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            // Lines and VariableLines are released, but Parameters is left as it is.
            foreach (var l in Lines.Concat(VariableLines))
                l.Release();
            Lines.Clear();
            VariableLines.Clear();
            DataContext.Dispose();
        }
    }
}
