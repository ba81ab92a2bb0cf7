/*
 * Builds and looks up the names a script parse knows. The first FormulaSymbols in a chain clones
 * every entry of the static global list into its own table. Later tables hold only their own
 * names, and lookups fall back through Parent. AddGlobalSymbol climbs to that first table so every
 * table in the chain can see the name. AddVariableSymbol first creates or updates the value in the
 * scope's Variables, then records that slot's level and index in the Symbol. ScriptParameter is
 * the data contract for user-set script inputs; it maps its parameter type to a DataType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    /// <summary>
    /// A name the parser knows: a function, property, parameter, line or variable. A variable is
    /// addressed at run time by its frame level and slot index.
    /// </summary>
    public class Symbol : ICloneable
    {
        /// <summary>
        /// Kept as given; every table keys it upper-cased, so lookups ignore case.
        /// </summary>
        public string Name { get; set; }
        public FormulaSymbolType Type { get; set; }
        public Type ClassType { get; set; }
        public object Object { get; set; }
        public DataType DataType { get; set; }
        /// <summary>
        /// Taken from the slot's Level and Index in AddVariableSymbol; other registrations leave
        /// both at 0.
        /// </summary>
        public int VariableLevel { get; set; }
        public int VariableIndex { get; set; }

        public object Clone()
        {
            // A shallow copy: the clone shares Object and ClassType with the source, but changing
            // the clone's own fields leaves the source unchanged.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// The symbols an extension assembly adds to scripts.
    /// </summary>
    public abstract class SymbolsManager
    {
        /// <summary>
        /// Uses the default comparer, so keys here are case-sensitive, unlike the upper-cased keys
        /// of FormulaSymbols.
        /// </summary>
        public Dictionary<string, Symbol> Symbols { get; private set; }

        protected SymbolsManager()
        {
            Symbols = new Dictionary<string, Symbol>();
        }

        /// <summary>
        /// A derived class fills Symbols here.
        /// </summary>
        public abstract void RegisterSymbols();
    }

    /// <summary>
    /// The symbol table of one parse: a copy of the global symbols plus the names the script adds.
    /// </summary>
    class FormulaSymbols
    {
        public FormulaSymbols Parent { get; private set; }
        public ExecutionScope ExecutionScope { get; private set; }
        /// <summary>
        /// Keys are upper-case names, the same form the indexer looks up.
        /// </summary>
        protected Dictionary<string, Symbol> LocalSymbolList { get; private set; }

        public FormulaSymbols(FormulaSymbols parent, ExecutionScope exeScope)
        {
            Parent = parent;
            ExecutionScope = exeScope;
            LocalSymbolList = new Dictionary<string, Symbol>();
            // Only the first table copies the globals; a child table starts empty and relies on
            // the indexer's fallback to Parent.
            if (parent == null)
                OnCopyGlobalSymbols();
        }

        protected virtual void OnCopyGlobalSymbols()
        {
            // Each entry is cloned, so a change made to a symbol during one parse stays out of
            // StaticGlobalSymbolList and other parses.
            foreach (var item in StaticGlobalSymbolList)
                LocalSymbolList[item.Key] = item.Value.Clone() as Symbol;
        }

        public Symbol this[string name]
        {
            get
            {
                Symbol symbol;
                // The name is upper-cased before lookup, so "close" finds the "CLOSE" entry. If no
                // table in the chain has it, the result is null; a null name throws from ToUpper.
                if (LocalSymbolList.TryGetValue(name.ToUpper(), out symbol))
                    return symbol;
                return Parent == null ? null : Parent[name];
            }
        }

        public void AddSymbol(Symbol symbol)
        {
            // Overwrites any symbol with the same name in any case. A script name such as "ma"
            // therefore replaces the copied MA entry in this table.
            LocalSymbolList[symbol.Name.ToUpper()] = symbol;
        }

        public void AddGlobalSymbol(Symbol symbol)
        {
            // Recurses up to the first table so the name is visible from every table below it.
            if (Parent != null)
                Parent.AddGlobalSymbol(symbol);
            else
                AddSymbol(symbol);
        }

        /// <summary>
        /// A variable of the root frame that the host sets: its slot is made now.
        /// </summary>
        public Symbol AddVariableSymbol(string name, Type type, object value, FormulaSymbolType kind)
        {
            // The slot must exist before GetVariable runs; the Level and Index it reports are what
            // the symbol stores for addressing at run time.
            var variables = ExecutionScope.Variables;
            variables.AddOrUpdate(name, value);
            var variable = variables.GetVariable(name);
            var symbol = new Symbol()
            {
                Name = name,
                Type = kind,
                ClassType = type,
                DataType = DataTypeConverter.ConvertFrom(type),
                VariableLevel = variable.Level,
                VariableIndex = variable.Index,
            };
            // Stored at the first table, not in this one.
            AddGlobalSymbol(symbol);
            return symbol;
        }

        /// <summary>
        /// The functions, quote properties and line markers of the formula language.
        /// </summary>
        public static Dictionary<string, Symbol> StaticGlobalSymbolList { get; private set; }

        /// <summary>
        /// Uses each class name as the script name. For example, Functions.OutputDebugString is
        /// keyed "OUTPUTDEBUGSTRING".
        /// </summary>
        static void Register(FormulaSymbolType type, params Type[] classes)
        {
            foreach (var t in classes)
                Register(t.Name, type, t);
        }

        static void Register(string name, FormulaSymbolType type, Type t)
        {
            // Every built-in is marked Numeric whatever it returns. A later Register call with the
            // same name replaces the earlier one.
            StaticGlobalSymbolList[name.ToUpper()] = new Symbol() { Name = name, Type = type, ClassType = t, DataType = DataType.Numeric };
        }

        /// <summary>
        /// A static constructor runs once, before the first use of FormulaSymbols, so all parses
        /// share this one list.
        /// </summary>
        static FormulaSymbols()
        {
            StaticGlobalSymbolList = new Dictionary<string, Symbol>();
            Register(FormulaSymbolType.SystemFunction, typeof(Functions.ABS), typeof(Functions.MOD), typeof(Functions.ACOS), typeof(Functions.ASIN),
                typeof(Functions.REF), typeof(Functions.COUNT), typeof(Functions.LLV), typeof(Functions.HHV), typeof(Functions.FINDLOW),
                typeof(Functions.MA), typeof(Functions.DMA), typeof(Functions.DYNAINO), typeof(Functions.DRAWKLINE), typeof(Functions.DRAWTEXT),
                typeof(Functions.DRAWICON), typeof(Functions.OutputDebugString), typeof(Functions.SUM), typeof(Functions.MAX), typeof(Functions.MIN),
                typeof(Functions.IIF), typeof(Functions.SMA), typeof(Functions.BARSSINCE), typeof(Functions.TFILT), typeof(Functions.CON2STR));
            // These script names differ from their class names, so they are given explicitly.
            Register("NUMTOSTR", FormulaSymbolType.SystemFunction, typeof(Functions.NumericToString));
            Register("PTOS", FormulaSymbolType.SystemFunction, typeof(Functions.PriceToString));
            Register("TICKSTOPRICE", FormulaSymbolType.SystemFunction, typeof(Functions.TicksToPrice));
            // Registered as properties, not functions, under these explicit names.
            Register("ISSTOCK", FormulaSymbolType.Property, typeof(Functions.IsStock));
            Register("ISFUTURE", FormulaSymbolType.Property, typeof(Functions.IsFuture));
            Register(FormulaSymbolType.Property, typeof(Functions.OPEN), typeof(Functions.HIGH), typeof(Functions.LOW), typeof(Functions.CLOSE),
                typeof(Functions.VOL), typeof(Functions.DHIGH), typeof(Functions.DLOW),
                typeof(Functions.BuyPrice1), typeof(Functions.BuyPrice2), typeof(Functions.BuyPrice3), typeof(Functions.BuyPrice4), typeof(Functions.BuyPrice5),
                typeof(Functions.BuyPrice6), typeof(Functions.BuyPrice7), typeof(Functions.BuyPrice8), typeof(Functions.BuyPrice9), typeof(Functions.BuyPrice10),
                typeof(Functions.SellPrice1), typeof(Functions.SellPrice2), typeof(Functions.SellPrice3), typeof(Functions.SellPrice4), typeof(Functions.SellPrice5),
                typeof(Functions.SellPrice6), typeof(Functions.SellPrice7), typeof(Functions.SellPrice8), typeof(Functions.SellPrice9), typeof(Functions.SellPrice10),
                typeof(Functions.VOLSTICK), typeof(Functions.STICK), typeof(Functions.COLORSTICK), typeof(Functions.KR), typeof(Functions.BAR),
                typeof(Functions.SCLOSE), typeof(Functions.MTOW), typeof(Functions.LINETHICK1), typeof(Functions.LINETHICK2), typeof(Functions.LINETHICK3),
                typeof(Functions.LINETHICK4), typeof(Functions.LINETHICK5), typeof(Functions.LINETHICK6), typeof(Functions.LINETHICK7),
                typeof(Functions.LINETHICK8), typeof(Functions.LINETHICK9));
        }
    }

    /// <summary>
    /// An object whose public members a trade script may use.
    /// </summary>
    public interface ISciptObject
    {
    }

    /// <summary>
    /// Has no members; it only carries ISciptObject for classes that derive from it.
    /// </summary>
    public abstract class ScriptObjectBase : ISciptObject
    {
    }

    /// <summary>
    /// A parameter that a trade script declares and the user sets; saved with the strategy's
    /// workflow.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ScriptParameter : ICloneable
    {
        [System.Runtime.Serialization.DataMember] public string Name { get; set; }
        [System.Runtime.Serialization.DataMember] public string Title { get; set; }
        [System.Runtime.Serialization.DataMember] public ScriptParameterType Type { get; set; }
        [System.Runtime.Serialization.DataMember] public object Value { get; set; }
        [System.Runtime.Serialization.DataMember] public object DefaultValue { get; set; }
        [System.Runtime.Serialization.DataMember] public List<object> EnumValues { get; set; }
        [System.Runtime.Serialization.DataMember] public string Description { get; set; }

        public ScriptParameter(string name, string title, ScriptParameterType type, object defValue, List<object> enumValues = null, string description = null)
        {
            Name = name;
            Title = title;
            Type = type;
            // Value and DefaultValue start as the same object, so a later change to Value leaves
            // DefaultValue intact.
            Value = DefaultValue = defValue;
            // A missing list becomes empty, so EnumValues is never null after construction.
            EnumValues = enumValues ?? new List<object>();
            Description = description;
        }

        public DataType DataType
        {
            get
            {
                // NUMBER, PRICE and Quantity give Numeric, and BOOL gives Boolean. Every other
                // type, enum-like or unknown, falls through to String.
                switch (Type)
                {
                    case ScriptParameterType.NUMBER:
                    case ScriptParameterType.PRICE:
                    case ScriptParameterType.Quantity:
                        return DataType.Numeric;
                    case ScriptParameterType.BOOL:
                        return DataType.Boolean;
                    default:
                        return DataType.String;
                }
            }
        }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public object Clone()
        {
            // Shallow: the clone and the original share the same EnumValues list.
            return MemberwiseClone();
        }
    }
}
