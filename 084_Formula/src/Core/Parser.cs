/*
 * Turns formula or trade-script text into execution nodes. Scan splits the text into tokens, then
 * Parse reads statements one at a time by recursive descent and adds each resulting node to the
 * root ExecutionScope, while the Generator builds the lines, variables, functions and control
 * statements. Names resolve through a stack of Frames that follows nested blocks, falling back to
 * the shared FormulaSymbols and, for scripts, to variables the host put in the root scope. Scopes
 * holds the ExecutionScope that new blocks nest under. A failed statement is logged with its row
 * and column and skipped, so one parse can report several errors, and Generator has to be set
 * before Parse since statements are built through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Formula
{
    /// <summary>
    /// Counts the errors of a parse.
    /// </summary>
    class Errors
    {
        /// <summary>
        /// Raised only by Error, not by Warning; Parse succeeds exactly when it is still zero after
        /// the last statement.
        /// </summary>
        public int count;
    }

    /// <summary>
    /// Parser of the formula language and of trade scripts; builds the executable nodes through
    /// its Generator.
    /// Formula: `Input:N=26,M=6;`, `X:expr[,MARKER];` (output line), `X:=expr;` (hidden line),
    /// `expr;`, `CLOSE[code]` (another symbol's series).
    /// Trade script adds: `#property name value;`, `#parameter name value;`, `import "dll";`,
    /// `include "file";`, `param Name("title", TYPE, default[, [values]][, "description"]);`,
    /// `numeric|string|bool|var|ObjectType x = expr;`, `x = expr;`, `obj.Member[(args)]`,
    /// `function type Name(type a, ...) { ... }`, if/else, while, for, return, break, continue.
    /// </summary>
    class Parser
    {
        class Token
        {
            public string Kind;   // ident, number, string, op, eof
            public string Text;
            /// <summary>
            /// 1-based line and column of the token's first character; reported errors and built
            /// nodes copy them.
            /// </summary>
            public int Row;
            public int Col;
        }

        /// <summary>
        /// The variables of one run-time frame, as the parser lays them out.
        /// </summary>
        class Frame
        {
            /// <summary>
            /// Nesting depth, 0 for the root frame; symbols defined in the frame take it as their
            /// VariableLevel.
            /// </summary>
            public int Level;
            /// <summary>
            /// Next slot to hand out in this frame; in a script's root frame names get their slot
            /// from the root Variables instead.
            /// </summary>
            public int Count;
            public Dictionary<string, Symbol> Names = new Dictionary<string, Symbol>();
        }

        string Name;
        string Text;
        ScannerType Type;
        ExecutionScope RootScope;
        List<Token> Tokens;
        int Pos;
        /// <summary>
        /// Innermost frame last; Lookup walks from the end, so an inner name shadows an outer one.
        /// </summary>
        List<Frame> Frames = new List<Frame>();
        /// <summary>
        /// Top is the ExecutionScope a new block is parented to; function bodies push their own
        /// Body here.
        /// </summary>
        Stack<ExecutionScope> Scopes = new Stack<ExecutionScope>();
        /// <summary>
        /// Lines already handed out by a symbol reference or a definition; DefineLine checks it
        /// before naming a line.
        /// </summary>
        HashSet<LineBase> SharedLines = new HashSet<LineBase>();

        public IGenerator Generator { get; set; }
        public FormulaSymbols Symbols { get; private set; }
        public Errors errors = new Errors();
        /// <summary>
        /// One line per warning or error; row and column are -1 when the caller gives none.
        /// </summary>
        public StringBuilder ErrorInfo { get; private set; }

        public Parser(string name, string text, ScannerType type, ExecutionScope scope, FormulaSymbols symbols)
        {
            Name = name;
            // A null text parses as empty: Scan yields just the eof token and Parse succeeds with
            // no statements.
            Text = text ?? "";
            Type = type;
            RootScope = scope;
            Symbols = symbols;
            ErrorInfo = new StringBuilder();
        }

        public void Warning(string msg, int row = -1, int col = -1)
        {
            ErrorInfo.AppendLine(string.Format("警告(行{0},列{1})：{2}", row, col, msg));
        }

        public void Error(string msg, int row = -1, int col = -1)
        {
            errors.count++;
            ErrorInfo.AppendLine(string.Format("错误(行{0},列{1})：{2}", row, col, msg));
        }

        class ParseException : Exception
        {
            public Token Token;
            public ParseException(string msg, Token token) : base(msg) { Token = token; }
        }

        public bool Parse()
        {
            try
            {
                // A scan failure stops the parse with one error, since no token list exists to
                // resume from.
                Tokens = Scan();
            }
            catch (ParseException e)
            {
                Error(e.Message, e.Token.Row, e.Token.Col);
                return false;
            }
            Pos = 0;
            // The root frame and root scope must be in place first, because DefineSymbol and block
            // parsing read the top of these stacks.
            Frames.Add(new Frame() { Level = 0 });
            Scopes.Push(RootScope);
            while (Current.Kind != "eof")
            {
                // Kept so that an exception other than ParseException, such as one thrown inside
                // the Generator, is still reported at the statement's first token.
                var start = Current;
                try
                {
                    var statement = ParseStatement(true);
                    // Input, directives, imports, functions, params and every line of a formula
                    // register themselves through the Generator and return null, adding nothing
                    // here.
                    if (statement != null)
                        RootScope.Executions.Add(statement);
                }
                catch (ParseException e)
                {
                    Error(e.Message, e.Token.Row, e.Token.Col);
                    Recover();
                }
                catch (Exception e)
                {
                    Error(e.Message, start.Row, start.Col);
                    Recover();
                }
            }
            return errors.count == 0;
        }

        /// <summary>
        /// Skips to the statement after the one in error.
        /// </summary>
        void Recover()
        {
            // Example: with x defined, `x = 1 + ;` throws at the ';', so this loop stops at once
            // and the step past it resumes at the next statement. A '}' is consumed the same way.
            while (Current.Kind != "eof" && !Is(";") && !Is("}"))
                Pos++;
            if (Current.Kind != "eof")
                Pos++;
        }

        #region scanner
        /// <summary>
        /// Two-character operators come first because the scan takes the first entry that matches
        /// at the current position: `&lt;=` must win over `&lt;`, and `:=` over `:`.
        /// </summary>
        static readonly string[] Operators = { ":=", "==", "!=", "<>", "<=", ">=", "&&", "||", ":", ";", ",", "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", "%", "<", ">", "=", "!", ".", "#" };

        List<Token> Scan()
        {
            var tokens = new List<Token>();
            int i = 0, row = 1, lineStart = 0;
            while (true)
            {
                // Skips whitespace and both comment forms in one loop; the i + 1 check in the
                // condition keeps the Text[i + 1] reads below in range.
                while (i < Text.Length && (char.IsWhiteSpace(Text[i]) || Text[i] == '/' && i + 1 < Text.Length && (Text[i + 1] == '/' || Text[i + 1] == '*')))
                {
                    // A line comment stops at the newline without consuming it, so the next pass
                    // counts the row.
                    if (Text[i] == '/' && Text[i + 1] == '/')
                    {
                        while (i < Text.Length && Text[i] != '\n') i++;
                        continue;
                    }
                    if (Text[i] == '/')
                    {
                        // An unclosed block comment runs to the end of the text; newlines inside
                        // it still advance the row.
                        var end = Text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                        end = end < 0 ? Text.Length : end + 2;
                        for (; i < end; i++)
                            if (Text[i] == '\n') { row++; lineStart = i + 1; }
                        continue;
                    }
                    if (Text[i] == '\n') { row++; lineStart = i + 1; }
                    i++;
                }
                // Position is taken after skipping, so the eof token points just past the last
                // text.
                var token = new Token() { Row = row, Col = i - lineStart + 1 };
                tokens.Add(token);
                if (i >= Text.Length)
                {
                    token.Kind = "eof";
                    token.Text = "";
                    return tokens;
                }
                var c = Text[i];
                int s = i;
                // char.IsLetter accepts any Unicode letter. Keywords are plain identifiers at this
                // stage and are told apart later by Is.
                if (char.IsLetter(c) || c == '_')
                {
                    while (i < Text.Length && (char.IsLetterOrDigit(Text[i]) || Text[i] == '_')) i++;
                    token.Kind = "ident";
                }
                else if (char.IsDigit(c))
                {
                    while (i < Text.Length && (char.IsDigit(Text[i]) || Text[i] == '.')) i++;
                    token.Kind = "number";
                }
                else if (c == '"' || c == '\'')
                {
                    // A string ends at the next quote of the same kind and has no escapes. Its
                    // Text leaves out the quotes, and continue skips the Substring below.
                    i = Text.IndexOf(c, i + 1);
                    if (i < 0)
                        throw new ParseException("字符串缺少结束引号", token);
                    token.Kind = "string";
                    token.Text = Text.Substring(s + 1, i - s - 1);
                    i++;
                    continue;
                }
                else
                {
                    // Ordinal comparison of each operator against the text at i; no match means
                    // the character starts no token.
                    var op = Operators.FirstOrDefault(x => string.CompareOrdinal(Text, i, x, 0, x.Length) == 0);
                    if (op == null)
                        throw new ParseException(string.Format("无法识别的字符'{0}'", c), token);
                    i += op.Length;
                    token.Kind = "op";
                }
                token.Text = Text.Substring(s, i - s);
            }
        }
        #endregion

        #region tokens
        /// <summary>
        /// Scan always ends the list with an eof token and reading stops there, so Current stays in
        /// range; Next clamps to that last token.
        /// </summary>
        Token Current { get { return Tokens[Pos]; } }
        Token Next { get { return Tokens[Math.Min(Pos + 1, Tokens.Count - 1)]; } }

        /// <summary>
        /// Matches case-insensitively, so IF, If and if are the same keyword. String tokens and eof
        /// never match, so a quoted "if" is not a keyword.
        /// </summary>
        bool Is(string text)
        {
            return Current.Kind != "string" && string.Equals(Current.Text, text, StringComparison.OrdinalIgnoreCase) && Current.Kind != "eof";
        }

        bool Accept(string text)
        {
            if (!Is(text))
                return false;
            Pos++;
            return true;
        }

        Token Expect(string text)
        {
            if (!Is(text))
                throw new ParseException(string.Format("缺少'{0}'", text), Current);
            return Tokens[Pos++];
        }

        Token ExpectKind(string kind, string what)
        {
            if (Current.Kind != kind)
                throw new ParseException(string.Format("缺少{0}", what), Current);
            return Tokens[Pos++];
        }

        /// <summary>
        /// A statement ends with ';', or with the end of the text.
        /// </summary>
        void EndStatement()
        {
            if (Current.Kind != "eof")
                Expect(";");
        }

        static double ToNumber(Token t)
        {
            double value;
            // InvariantCulture keeps '.' as the decimal point whatever the machine's locale.
            if (!double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new ParseException(string.Format("数字格式错误：{0}", t.Text), t);
            return value;
        }
        #endregion

        #region symbols and frames
        bool IsScript { get { return Type == ScannerType.Script; } }
        Frame CurrentFrame { get { return Frames[Frames.Count - 1]; } }

        /// <summary>
        /// Search order is inner frames first, then the shared symbol table, then, for scripts
        /// only, a variable the host put in the root scope. Such a variable is added as an
        /// ExternalVariable symbol typed by its value's runtime type, or object when the value is
        /// null.
        /// </summary>
        Symbol Lookup(string name)
        {
            var key = name.ToUpper();
            Symbol symbol;
            for (var i = Frames.Count - 1; i >= 0; i--)
            {
                if (Frames[i].Names.TryGetValue(key, out symbol))
                    return symbol;
            }
            symbol = Symbols[name];
            // a variable the host set before the parse
            var variable = symbol == null && IsScript ? RootScope.Variables.GetVariable(name) : null;
            if (variable != null)
                symbol = Symbols.AddVariableSymbol(name, variable.Value == null ? typeof(object) : variable.Value.GetType(), variable.Value, FormulaSymbolType.ExternalVariable);
            return symbol;
        }

        /// <summary>
        /// Gives a name a slot in the current frame. A root slot is made at once in the root
        /// variables, so that the host's variables and the script's agree.
        /// </summary>
        Symbol DefineSymbol(string name, FormulaSymbolType type, DataType dataType, Type classType, object obj = null)
        {
            var frame = CurrentFrame;
            var symbol = new Symbol() { Name = name, Type = type, DataType = dataType, ClassType = classType, Object = obj, VariableLevel = frame.Level };
            // Outside the script root, names are numbered per frame in order of definition: a
            // function's parameters a and b get slots 0 and 1.
            if (IsScript && frame.Level == 0)
            {
                RootScope.Variables.AddOrUpdate(name, DataTypeConverter.GetDefaultValue(dataType));
                symbol.VariableIndex = RootScope.Variables.GetVariable(name).Index;
            }
            else
                symbol.VariableIndex = frame.Count++;
            // Defining a name again in the same frame replaces its entry; a deeper frame's
            // definition only shadows it.
            frame.Names[name.ToUpper()] = symbol;
            return symbol;
        }

        void PushFrame()
        {
            Frames.Add(new Frame() { Level = CurrentFrame.Level + 1 });
        }

        void PopFrame()
        {
            Frames.RemoveAt(Frames.Count - 1);
        }

        /// <summary>
        /// Built-in type names and their aliases, matched case-insensitively; null means the word
        /// is no built-in type and may name an object type.
        /// </summary>
        static DataType? TypeKeyword(string text)
        {
            switch (text.ToLower())
            {
                case "numeric":
                case "number":
                case "double":
                case "int":
                    return DataType.Numeric;
                case "string":
                    return DataType.String;
                case "bool":
                case "boolean":
                    return DataType.Boolean;
                case "void":
                    return DataType.None;
            }
            return null;
        }
        #endregion

        #region statements
        /// <summary>
        /// The order of the checks matters. Input and `X:`/`X:=` are tried in both modes, and a
        /// formula then treats anything else as an unnamed output line, so the script forms below
        /// never apply to formulas. topLevel is true only for statements read directly by Parse.
        /// </summary>
        IExpression ParseStatement(bool topLevel)
        {
            var t = Current;
            // Input:N=26,M=6;
            if (t.Kind == "ident" && t.Text.ToUpper() == "INPUT" && Next.Text == ":")
            {
                // Skips `Input` and ':'; the name is compared after ToUpper, so any casing works.
                Pos += 2;
                do
                {
                    var name = ExpectKind("ident", "参数名");
                    Expect("=");
                    var negative = Accept("-");
                    var value = ToNumber(ExpectKind("number", "参数值"));
                    // Scripts give the parameter a variable slot; formulas keep only a symbol in
                    // the current frame.
                    var symbol = IsScript ? DefineSymbol(name.Text, FormulaSymbolType.Parameter, DataType.Numeric, null)
                        : new Symbol() { Name = name.Text, Type = FormulaSymbolType.Parameter, DataType = DataType.Numeric };
                    // The minus is a separate token, so `N=-5` stores -5.
                    symbol.Object = Generator.DefineIndexParameter(symbol, negative ? -value : value);
                    if (!IsScript)
                        CurrentFrame.Names[name.Text.ToUpper()] = symbol;
                }
                while (Accept(","));
                EndStatement();
                return null;
            }
            // X:expr; X:=expr;
            if ((t.Kind == "ident" || t.Kind == "number") && (Next.Text == ":" || Next.Text == ":="))
            {
                // A number may also name a line. Because ':=' scans as one token, the second token
                // alone decides: ':' makes an output line and ':=' a hidden one.
                Pos += 2;
                return DefineLine(t.Text, Tokens[Pos - 1].Text == ":");
            }
            if (!IsScript)
                return DefineLine(null, true);

            if (Accept("#"))
            {
                var directive = ExpectKind("ident", "指令").Text.ToLower();
                var name = ExpectKind("ident", "名称").Text;
                var value = ParseLiteral();
                if (directive == "property")
                    Generator.DefineProperty(name, value);
                else if (directive == "parameter")
                    Generator.ParameterSetting(name, value);
                else
                    throw new ParseException(string.Format("无法识别的指令{0}", directive), t);
                // The ';' after a directive is optional.
                Accept(";");
                return null;
            }
            // import and include are matched case-sensitively, unlike the keywords tested with Is,
            // and need a string token right after.
            if (t.Kind == "ident" && (t.Text == "import" || t.Text == "include") && Next.Kind == "string")
            {
                Pos += 2;
                if (t.Text == "import")
                    Generator.ImportExtendAssembly(Tokens[Pos - 1].Text);
                else
                    Generator.IncludeExtendScript(Tokens[Pos - 1].Text);
                EndStatement();
                return null;
            }
            // Requiring an identifier next lets `param = ...` still parse as an assignment to a
            // variable of that name.
            if (Is("param") && Next.Kind == "ident")
            {
                Pos++;
                return DefineScriptParameter();
            }
            if (Is("function"))
            {
                // topLevel is false inside any block or body, so a nested function definition is
                // rejected.
                if (!topLevel)
                    throw new ParseException("函数只能在脚本顶层定义", t);
                Pos++;
                DefineFunction();
                return null;
            }
            if (Is("{"))
                return ParseBlock();
            if (Accept("if"))
            {
                Expect("(");
                var condition = ParseExpression();
                Expect(")");
                var statement = Generator.DefineIfStatement(condition, ParseBody());
                if (Accept("else"))
                    statement.SetElseIfStatement(Is("if") ? (IfStatement)ParseStatement(false) : Generator.DefineIfStatement(new ConstNumericLine(1), ParseBody()));
                return statement;
            }
            if (Accept("while"))
            {
                Expect("(");
                var condition = ParseExpression();
                Expect(")");
                // An extra frame around the body, besides the one ParseBody opens.
                PushFrame();
                var body = ParseBody();
                PopFrame();
                return Generator.DefineWhileStatement(condition, body);
            }
            if (Accept("for"))
            {
                Expect("(");
                // This frame holds names declared in the initializer, so the condition, the
                // iteration and the body see them, and they go out of scope after the loop.
                PushFrame();
                // Each of the three parts may be empty; `for (;;)` passes null for all three.
                var initialize = Is(";") ? null : ParseSimpleStatement();
                Expect(";");
                var condition = Is(";") ? null : ParseExpression();
                Expect(";");
                var iteration = Is(")") ? null : ParseSimpleStatement();
                Expect(")");
                PushFrame();
                var body = ParseBody();
                PopFrame();
                PopFrame();
                return Generator.DefineForStatement(initialize, condition, iteration, body);
            }
            if (Accept("return"))
            {
                // The value is optional, so `return;` gives a null expression; the position comes
                // from the keyword.
                var statement = new ReturnStatement(Is(";") ? null : ParseExpression()) { Row = t.Row, Col = t.Col };
                EndStatement();
                return statement;
            }
            if (Accept("break"))
            {
                EndStatement();
                return new BreakStatement() { Row = t.Row, Col = t.Col };
            }
            if (Accept("continue"))
            {
                EndStatement();
                return new ContinueStatement() { Row = t.Row, Col = t.Col };
            }
            var result = ParseSimpleStatement();
            EndStatement();
            return result;
        }

        /// <summary>
        /// A declaration, an assignment or an expression, without its ';'.
        /// </summary>
        IExpression ParseSimpleStatement()
        {
            var t = Current;
            // Three cases: a declaration (built-in type, object type name or var, then a name), an
            // assignment (name then '='), or a bare expression.
            var dataType = t.Kind == "ident" ? TypeKeyword(t.Text) : null;
            Symbol typeSymbol = null;
            // Two identifiers in a row that are not a built-in type or var mean `Type name`, so
            // the first must be an AccessObject symbol.
            if (t.Kind == "ident" && Next.Kind == "ident" && dataType == null && !Is("var"))
            {
                typeSymbol = Lookup(t.Text);
                if (typeSymbol == null || typeSymbol.Type != FormulaSymbolType.AccessObject)
                    throw new ParseException(string.Format("未定义的类型{0}", t.Text), t);
            }
            if (dataType != null || typeSymbol != null || Is("var") && Next.Kind == "ident")
            {
                Pos++;
                var name = ExpectKind("ident", "变量名");
                IExpression value = null;
                if (Accept("="))
                    value = ParseExpression();
                // The type comes from the keyword, else Object for an object type, else from the
                // initializer. So `var s = "a";` is String and a bare `var n;` is Numeric.
                var type = dataType ?? (typeSymbol != null ? DataType.Object : value == null ? DataType.Numeric : value.DataType);
                // Only var takes its class type from the initializer; a built-in keyword leaves it
                // null.
                var classType = typeSymbol != null ? typeSymbol.ClassType : value != null && dataType == null ? value.ObjectClassType : null;
                if (value != null && value.DataType != type)
                    throw new ParseException(string.Format("变量{0}与赋值语句的数据类型不匹配", name.Text), name);
                // The initializer was parsed before the new name is defined, so `var x = x;` reads
                // an outer x or fails.
                var definition = Generator.DefineVariable(name.Text, type, classType, value);
                DefineSymbol(name.Text, FormulaSymbolType.Variable, type, classType);
                return definition;
            }
            // An assignment needs a name already in scope and a value of the same DataType; no
            // conversion is made.
            if (t.Kind == "ident" && Next.Text == "=")
            {
                var symbol = Lookup(t.Text);
                if (symbol == null)
                    throw new ParseException(string.Format("未定义的变量{0}", t.Text), t);
                Pos += 2;
                var value = ParseExpression();
                if (value.DataType != symbol.DataType)
                    throw new ParseException(string.Format("变量{0}与赋值语句的数据类型不匹配", t.Text), t);
                return Generator.DefineAssignStatement(symbol, value);
            }
            return ParseExpression();
        }

        /// <summary>
        /// The body of if, while or for: a block of its own frame, also when it is one statement.
        /// </summary>
        IExpression ParseBody()
        {
            if (Is("{"))
                return ParseBlock();
            var scope = new ExecutionScope(Scopes.Peek());
            Scopes.Push(scope);
            PushFrame();
            // finally pops the frame and scope even when the statement throws, so Parse's recovery
            // goes on with balanced stacks.
            try
            {
                var statement = ParseStatement(false);
                if (statement != null)
                    scope.Executions.Add(statement);
            }
            finally
            {
                PopFrame();
                Scopes.Pop();
            }
            return scope;
        }

        ExecutionScope ParseBlock()
        {
            // The new scope is parented to the enclosing one before it becomes the top.
            var scope = new ExecutionScope(Scopes.Peek());
            Expect("{");
            Scopes.Push(scope);
            PushFrame();
            ParseStatements(scope);
            PopFrame();
            Scopes.Pop();
            return scope;
        }

        void ParseStatements(ExecutionScope scope)
        {
            while (!Accept("}"))
            {
                // Reaching the end of the text before '}' is an error rather than a silent close.
                if (Current.Kind == "eof")
                    throw new ParseException("缺少'}'", Current);
                var statement = ParseStatement(false);
                if (statement != null)
                    scope.Executions.Add(statement);
            }
        }

        /// <summary>
        /// function type Name(type a, ...) { ... }: the body runs in a frame under the root, the
        /// arguments first.
        /// </summary>
        void DefineFunction()
        {
            var typeToken = ExpectKind("ident", "返回类型");
            var returnType = TypeKeyword(typeToken.Text);
            if (returnType == null)
                throw new ParseException(string.Format("未定义的类型{0}", typeToken.Text), typeToken);
            var name = ExpectKind("ident", "函数名");
            var function = Generator.DefineUserFunction(name.Text, returnType.Value, RootScope);
            // The function symbol is registered before its parameters and body are read, so the
            // body can call itself.
            Symbols.AddSymbol(new Symbol() { Name = name.Text, Type = FormulaSymbolType.UserFunction, DataType = returnType.Value, Object = function });
            // Parameters are defined in this frame, and the body's statements share it rather than
            // opening another. Locals at the body's top level therefore continue the numbering
            // after the parameters.
            PushFrame();
            Expect("(");
            while (!Accept(")"))
            {
                // A comma is required before every parameter but the first.
                if (function.DefinedParameters.Count > 0)
                    Expect(",");
                var pt = ExpectKind("ident", "参数类型");
                var ptype = TypeKeyword(pt.Text);
                // A parameter type is a built-in keyword or an object type symbol; an object type
                // makes it an Object parameter of that class.
                var ptypeSymbol = ptype == null ? Lookup(pt.Text) : null;
                if (ptype == null && (ptypeSymbol == null || ptypeSymbol.Type != FormulaSymbolType.AccessObject))
                    throw new ParseException(string.Format("未定义的类型{0}", pt.Text), pt);
                var pname = ExpectKind("ident", "参数名");
                var dataType = ptype ?? DataType.Object;
                function.DefinedParameters.Add(Generator.DefineParameter(pname.Text, dataType, null));
                DefineSymbol(pname.Text, FormulaSymbolType.Variable, dataType, ptypeSymbol == null ? null : ptypeSymbol.ClassType);
            }
            Expect("{");
            Scopes.Push(function.Body);
            ParseStatements(function.Body);
            Scopes.Pop();
            PopFrame();
        }

        /// <summary>
        /// param Name("title", TYPE, default[, [values]][, "description"]);
        /// </summary>
        IExpression DefineScriptParameter()
        {
            // The title and a literal default are required; when both are given, the bracketed
            // values list must come before the description.
            var name = ExpectKind("ident", "参数名");
            Expect("(");
            var title = ExpectKind("string", "参数标题").Text;
            Expect(",");
            var type = ExpectKind("ident", "参数类型").Text;
            Expect(",");
            var defValue = ParseLiteral();
            List<object> values = null;
            string description = null;
            if (Accept(","))
            {
                if (Accept("["))
                {
                    values = new List<object>();
                    while (!Accept("]"))
                    {
                        if (values.Count > 0)
                            Expect(",");
                        values.Add(ParseLiteral());
                    }
                    if (Accept(","))
                        description = ExpectKind("string", "参数说明").Text;
                }
                else
                    description = ExpectKind("string", "参数说明").Text;
            }
            Expect(")");
            EndStatement();
            var parameter = Generator.DefineScriptParameter(name.Text, title, type, defValue, values, description);
            // The symbol takes its DataType from the parameter object the Generator returns and
            // keeps that object.
            DefineSymbol(name.Text, FormulaSymbolType.Parameter, parameter.DataType, null, parameter);
            return null;
        }

        /// <summary>
        /// true and false match in any casing here; a number may carry one leading minus.
        /// </summary>
        object ParseLiteral()
        {
            var t = Current;
            if (Accept("true"))
                return true;
            if (Accept("false"))
                return false;
            if (t.Kind == "string")
            {
                Pos++;
                return t.Text;
            }
            var negative = Accept("-");
            var value = ToNumber(ExpectKind("number", "常量"));
            return negative ? -value : value;
        }

        /// <summary>
        /// X:expr[,MARKER...]; an output line (or a hidden one); name is null for `expr;`.
        /// </summary>
        IExpression DefineLine(string name, bool output)
        {
            var t = Current;
            var line = LineConverter.ConvertFrom(ParseExpression());
            if (line == null)
                throw new ParseException("表达式不能作为序列", t);
            // A line already in use is wrapped before its name and position are set. In `A:CLOSE;
            // B:A;` the expression for B is A's line object itself, and without the proxy, setting
            // Name to B would rename A.
            if (name != null && SharedLines.Contains(line) && line is NumericLine)
                line = new ProxyNumericLine((NumericLine)line);
            // Each marker after a comma must be a symbol with a class type. A fresh instance goes
            // to OnSetParameter, where NumericLine reads VOLSTICK or LINETHICK from it.
            while (Accept(","))
            {
                var mt = ExpectKind("ident", "线型");
                var marker = Lookup(mt.Text);
                if (marker == null || marker.ClassType == null)
                    throw new ParseException(string.Format("未定义的线型{0}", mt.Text), mt);
                line.OnSetParameter(Activator.CreateInstance(marker.ClassType));
            }
            EndStatement();
            line.Name = name;
            line.Row = t.Row;
            line.Col = t.Col;
            // The Generator's return value replaces the line, and that one is what gets registered
            // and shared from here on.
            line = output ? Generator.DefineLine(line) : Generator.DefineVariableLine(line);
            SharedLines.Add(line);
            if (name == null)
                return null;
            // Formula lines become symbols directly in the current frame. Scripts also get a
            // variable definition with a slot, which is returned as the statement.
            if (!IsScript)
            {
                CurrentFrame.Names[name.ToUpper()] = new Symbol() { Name = name, Type = FormulaSymbolType.Line, DataType = line.DataType, Object = line };
                return null;
            }
            var definition = Generator.DefineVariable(name, line.DataType, null, line);
            DefineSymbol(name, FormulaSymbolType.Line, line.DataType, null);
            return definition;
        }
        #endregion

        #region expressions
        IExpression ParseExpression()
        {
            return ParseBinary(0);
        }

        /// <summary>
        /// Precedence from lowest to highest, so ParseBinary(0) starts at OR. '=' means equality
        /// here, and AND/OR work as words as well as symbols.
        /// </summary>
        static readonly string[][] Levels =
        {
            new[] { "||", "OR" },
            new[] { "&&", "AND" },
            new[] { "=", "==", "!=", "<>", "<", ">", "<=", ">=" },
            new[] { "+", "-" },
            new[] { "*", "/", "%" },
        };

        IExpression ParseBinary(int level)
        {
            if (level == Levels.Length)
                return ParseUnary();
            // In `1 + 2 * 3`, the '+' level reads 1, takes '+', and gets 2 * 3 from the higher
            // level as its right side. The loop folds left, so `a - b - c` is (a - b) - c.
            var left = ParseBinary(level + 1);
            // Identifiers are let in so AND and OR can act as operators.
            while (Current.Kind == "op" || Current.Kind == "ident")
            {
                var op = Levels[level].FirstOrDefault(x => Is(x));
                if (op == null)
                    break;
                var t = Tokens[Pos++];
                var right = ParseBinary(level + 1);
                // Word and alternate forms map to one spelling for the Generator: OR to ||, AND to
                // &&, <> to !=.
                op = op.ToUpper() == "OR" ? "||" : op.ToUpper() == "AND" ? "&&" : op == "<>" ? "!=" : op;
                left = Calculate(left, right, op, t);
            }
            return left;
        }

        IExpression Calculate(IExpression l1, IExpression l2, string op, Token t)
        {
            // A null result means the Generator has no rule for these operand types; the error is
            // placed at the operator.
            var result = Generator.Calculate(l1, l2, op);
            if (result == null)
                throw new ParseException(string.Format("{0}运算的表达式有误", op), t);
            result.Row = t.Row;
            result.Col = t.Col;
            return result;
        }

        IExpression ParseUnary()
        {
            var t = Current;
            // Unary minus becomes 0 - x, so -5 is 0 - 5.
            if (Accept("-"))
                return Calculate(new ConstNumericLine(0), ParseUnary(), "-", t);
            if (Accept("+"))
                return ParseUnary();
            // Not is passed as a binary '!' with no right operand.
            if (Accept("!") || Accept("NOT"))
                return Calculate(ParseUnary(), null, "!", t);
            return ParsePostfix(ParsePrimary());
        }

        IExpression ParsePrimary()
        {
            var t = Current;
            if (t.Kind == "number")
            {
                Pos++;
                return new ConstNumericLine(ToNumber(t)) { Row = t.Row, Col = t.Col };
            }
            if (t.Kind == "string")
            {
                Pos++;
                var line = StringLine.Const(t.Text);
                line.Row = t.Row;
                line.Col = t.Col;
                return line;
            }
            if (Accept("("))
            {
                var e = ParseExpression();
                Expect(")");
                return e;
            }
            if (t.Kind != "ident")
                throw new ParseException(string.Format("无法识别的'{0}'", t.Text), t);
            Pos++;
            // null, true and false are matched case-sensitively here, unlike in ParseLiteral, so
            // TRUE is looked up as a name.
            if (t.Text == "null")
                return new NullReference() { Row = t.Row, Col = t.Col };
            if (t.Text == "true" || t.Text == "false")
                return BooleanLine.Const(t.Text == "true");
            var symbol = Lookup(t.Text);
            if (symbol == null)
                throw new ParseException(string.Format("未定义的标识符{0}", t.Text), t);

            IExpression result;
            switch (symbol.Type)
            {
                case FormulaSymbolType.SystemFunction:
                case FormulaSymbolType.Method:
                case FormulaSymbolType.UserFunction:
                    var args = new List<IExpression>();
                    // Parentheses are optional: a bare function name is called with no arguments.
                    if (Accept("("))
                    {
                        while (!Accept(")"))
                        {
                            if (args.Count > 0)
                                Expect(",");
                            args.Add(ParseExpression());
                        }
                    }
                    result = Generator.CallFunction(symbol, args);
                    // Results that are not lines are wrapped by AsLine so operators can combine
                    // them.
                    if (result != null && !(result is LineBase))
                        result = AsLine(result);
                    break;
                case FormulaSymbolType.Parameter:
                case FormulaSymbolType.MethodParemmter:
                case FormulaSymbolType.ExternalVariable:
                    // Scripts read parameters and host variables through their frame level and
                    // slot; formulas take the Generator's object.
                    result = IsScript ? new VariableReference(symbol.Name, symbol.VariableLevel, symbol.VariableIndex, symbol.DataType, symbol.ClassType)
                        : Generator.GetObject(symbol) as IExpression;
                    break;
                default:
                    result = Generator.GetObject(symbol) as IExpression;
                    break;
            }
            // An index name alone yields no expression, so it must be followed by .LineName.
            if (result == null && symbol.Type == FormulaSymbolType.Index && Generator.GetObject(symbol) != null)
                return IndexLine(Generator.GetObject(symbol) as Index, t);
            if (result == null)
                throw new ParseException(string.Format("{0}使用有误", t.Text), t);
            // Recorded so a later named definition of this same line gets a proxy.
            if (result is LineBase)
                SharedLines.Add((LineBase)result);
            // CLOSE[code]: the series of another symbol
            if (Is("[") && result is NumericLine)
            {
                Pos++;
                var code = Current;
                // The code may be a number, a string or an identifier token; its text becomes the
                // proxy's StkId.
                if (code.Kind != "number" && code.Kind != "string" && code.Kind != "ident")
                    throw new ParseException("缺少证券代码", code);
                Pos++;
                Expect("]");
                return new ProxyNumericLine((NumericLine)result) { StkId = code.Text, Row = t.Row, Col = t.Col };
            }
            // An Object variable followed by '.' starts a member access bound to the variable's
            // symbol.
            if (symbol.Type == FormulaSymbolType.Variable && Is(".") && symbol.DataType == DataType.Object)
            {
                Pos++;
                return Member(symbol, null);
            }
            return result;
        }

        /// <summary>
        /// A user function call as a series of its result, so it takes part in operators.
        /// </summary>
        static IExpression AsLine(IExpression e)
        {
            switch (e.DataType)
            {
                case DataType.Numeric:
                    return new NumericLine() { Row = e.Row, Col = e.Col, GetDataFunc = (barNum, stkId, v) => Convert.ToDouble(e.Execute(v, barNum, stkId)) };
                case DataType.String:
                    return new StringLine() { Row = e.Row, Col = e.Col, GetDataFunc = (barNum, stkId, v) => e.Execute(v, barNum, stkId) as string };
                case DataType.Boolean:
                    // Only a boxed true counts as true; null or any other value reads false.
                    return new BooleanLine() { Row = e.Row, Col = e.Col, GetDataFunc = (barNum, stkId, v) => true.Equals(e.Execute(v, barNum, stkId)) };
                case DataType.Object:
                    return new ObjectLine() { Row = e.Row, Col = e.Col, GetDataFunc = (barNum, stkId, v) => e.Execute(v, barNum, stkId) };
            }
            // Types with no line form, such as None, pass through unchanged.
            return e;
        }

        /// <summary>
        /// IndexName.LineName: a line of an index the script uses.
        /// </summary>
        IExpression IndexLine(Index index, Token t)
        {
            Expect(".");
            var name = ExpectKind("ident", "指标线名称");
            var line = index.Lines.FirstOrDefault(x => string.Equals(x.Name, name.Text, StringComparison.OrdinalIgnoreCase));
            if (line == null)
                throw new ParseException(string.Format("指标{0}没有{1}", t.Text, name.Text), name);
            return line;
        }

        IExpression ParsePostfix(IExpression e)
        {
            while (Accept("."))
                e = Member(null, e);
            return e;
        }

        /// <summary>
        /// obj.Member, obj.Member(args) or obj.Member = value.
        /// </summary>
        IExpression Member(Symbol symbol, IExpression target)
        {
            var name = ExpectKind("ident", "成员名");
            List<IExpression> args = null;
            if (Accept("("))
            {
                args = new List<IExpression>();
                while (!Accept(")"))
                {
                    if (args.Count > 0)
                        Expect(",");
                    args.Add(ParseExpression());
                }
            }
            IExpression assign = null;
            // Only a member without arguments takes an assigned value, as in `obj.Value = 5`.
            if (args == null && Is("=") && Next.Text != "=")
            {
                Pos++;
                assign = ParseExpression();
            }
            var reference = symbol != null ? new ScriptObjectReference(symbol, name.Text, args, assign) : new ScriptObjectReference(target, name.Text, args, assign);
            reference.Row = name.Row;
            reference.Col = name.Col;
            // A symbol-bound access continues the chain here; a target-bound one returns to
            // ParsePostfix's loop.
            return symbol != null ? ParsePostfix(reference) : reference;
        }
        #endregion
    }
}
