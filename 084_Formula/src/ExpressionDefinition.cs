/*
 * Contracts between the parser and the executable tree. IExpression is what every node exposes:
 * its source position, its script data type (with a CLR type when that is Object), an Execute call
 * that takes the current scope, bar number and stock id, and a walk over nested special
 * statements. IGenerator is the set of factory calls that build symbols, lines, declarations and
 * statements from parsed pieces.
 */
using System;
using System.Collections.Generic;

namespace Formula
{
    #region 中间代码
    /// <summary>
    /// 语法分析
    /// </summary>
    interface IExpression
    {
        int Row { get; set; }
        int Col { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        DataType DataType { get; }
        /// <summary>
        /// Only meaningful when DataType is Object; ScriptObjectReference reads it to check that a
        /// chained member access starts from an ISciptObject type.
        /// </summary>
        Type ObjectClassType { get; }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="stkId">执行所属股票id</param>
        /// <returns></returns>
        object Execute(Variables variables, int barNum, string stkId = "");
        /// <summary>
        /// 迭代暴露出子StopExecution
        /// </summary>
        /// <returns></returns>
        IEnumerable<ISpecialStatement> EnumerateChildSpecialStatements();
    }


    interface IGenerator
    {
        object GetObject(Symbol symbol);
        IExpression DefineIndexParameter(Symbol symbol, double defValue);
        LineBase DefineVariableLine(LineBase l);
        LineBase DefineLine(LineBase l);
        IExpression Calculate(IExpression l1, IExpression l2, string opt);

        void DefineProperty(string name, object value);
        void ParameterSetting(string name, object value);
        ScriptParameter DefineScriptParameter(string name, string title, string type, object defValue, List<object> enumValues, string description);
        void IncludeExtendScript(string path);
        void ImportExtendAssembly(string path);

        FunctionDefine DefineUserFunction(string name, DataType returnType, ExecutionScope parentScope);
        ParameterDefine DefineParameter(string name, DataType dataType, IExpression expression);
        VariableDefine DefineVariable(string name, DataType dataType, Type classType, IExpression expression);

        IExpression CallFunction(Symbol symbol, List<IExpression> paramList);
        AssignStatement DefineAssignStatement(Symbol symbol, IExpression expression);
        IfStatement DefineIfStatement(IExpression condition, IExpression expression);
        WhileStatement DefineWhileStatement(IExpression condition, IExpression expression);
        ForStatement DefineForStatement(IExpression initilize, IExpression condition, IExpression iteration, IExpression executions);
    }

    #endregion


}
