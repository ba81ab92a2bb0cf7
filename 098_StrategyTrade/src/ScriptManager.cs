/*
 * Declares callback signatures for script code changes and named parameter or property values.
 */
namespace StrategyTrade
{
    internal delegate void ScriptCodeChangedHandler(Script script);
    
    internal delegate void ScriptParameterSet(string name, object value);

    internal delegate void ScriptPropertyDefined(string name, object value);
    
}
