/*
 * Keeps a static table of script symbols, keyed by upper-cased name, that extends the base formula
 * symbols with trading methods and script objects. The static constructor seeds the table from the
 * base static list and then registers its own entries. RegisterGlobalSymbol and UnregisterSymbol
 * add or remove entries by name at any time. The OnCopyGlobalSymbols override copies every entry
 * into one instance, as a scope variable or as a cloned local symbol.
 */
using System;
using System.Collections.Generic;
using Formula;

namespace StrategyTrade
{
    class ScriptFormulaSymbols : FormulaSymbols
    {
        internal static Dictionary<string, Symbol> GlobalSymbolList { get; private set; }

        /// <summary>
        /// A blank name returns null and registers nothing. Because the key is upper-cased,
        /// registering "buy" after "Buy" replaces the earlier entry instead of throwing, while the
        /// stored symbol keeps the casing it was given.
        /// </summary>
        public static Symbol RegisterGlobalSymbol(string name, FormulaSymbolType st, Type classType, object defValue = null)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            if (GlobalSymbolList == null)
            {
                GlobalSymbolList = new Dictionary<string, Symbol>();
            }

            Symbol symbol = new Symbol()
            {
                Name = name,
                Type = st,
                ClassType = classType,
                Object = defValue,
            };

            GlobalSymbolList[name.ToUpper()] = symbol;
            return symbol;
        }

        public static void UnregisterSymbol(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            name = name.ToUpper();
            if (GlobalSymbolList == null)
            {
                GlobalSymbolList = new Dictionary<string, Symbol>();
            }

            // An unknown name is ignored, since Remove only returns false when nothing matches.
            GlobalSymbolList.Remove(name);
        }

        static ScriptFormulaSymbols()
        {
            GlobalSymbolList = new Dictionary<string, Symbol>();
            // Base entries are copied with Add before the registrations below, so a later
            // registration under the same key overwrites the base entry.
            foreach (var item in FormulaSymbols.StaticGlobalSymbolList)
            {
                GlobalSymbolList.Add(item.Key, item.Value);
            }

            #region Register Methods

            RegisterGlobalSymbol("OutputDebugString", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.OutputDebugString));
            RegisterGlobalSymbol("Finish", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.Finish));
            RegisterGlobalSymbol("Abort", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.Abort));
            RegisterGlobalSymbol("EnableTimer", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.EnableTimer));
            RegisterGlobalSymbol("DisableTimer", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.DisableTimer));
            RegisterGlobalSymbol("Buy", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.Buy));
            RegisterGlobalSymbol("Sell", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.Sell));
            RegisterGlobalSymbol("SendOrder", FormulaSymbolType.Method, typeof(StrategyTrade.Functions.SendOrder));
            
            #endregion Register Methods

            #region Register Objects

            RegisterGlobalSymbol("SOrderManager", FormulaSymbolType.AccessObject, typeof(StrategyTrade.ScriptObjects.SOrderManager));
            RegisterGlobalSymbol("SOrder", FormulaSymbolType.AccessObject, typeof(StrategyTrade.ScriptObjects.SOrder));

            #endregion Register Objects
        }

        internal ScriptFormulaSymbols(FormulaSymbols parent = null, ExecutionScope exeScope = null)
            : base(parent, exeScope)
        {
        }

        protected override void OnCopyGlobalSymbols()
        {
            foreach (Symbol symbol in GlobalSymbolList.Values)
            {
                // Method-parameter symbols become variables only when an execution scope exists.
                // Without a scope they fall through and are cloned like any other symbol.
                if (symbol.Type == FormulaSymbolType.MethodParemmter && this.ExecutionScope != null)
                {
                    this.AddVariableSymbol(symbol.Name, symbol.ClassType, symbol.Object, FormulaSymbolType.MethodParemmter);
                }
                else
                {
                    // Storing a clone, not the shared instance, keeps this table's entry separate
                    // from the static table's entry.
                    LocalSymbolList[symbol.Name.ToUpper()] = symbol.Clone() as Symbol;
                }
            }
        }
    }
}
