// Part of the stand-in for BLToolkit.Data.Linq (BLToolkit is not served): turns LINQ predicates,
// order keys and member-init setters over a model into SQL; every value becomes a parameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BLToolkit.Data.Linq
{
    internal class SqlBuilder
    {
        private static readonly Dictionary<ExpressionType, string> operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "=" }, { ExpressionType.NotEqual, "<>" },
            { ExpressionType.LessThan, "<" }, { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.GreaterThan, ">" }, { ExpressionType.GreaterThanOrEqual, ">=" },
            { ExpressionType.AndAlso, "AND" }, { ExpressionType.OrElse, "OR" },
            { ExpressionType.Add, "+" }, { ExpressionType.Subtract, "-" }, { ExpressionType.Multiply, "*" },
            { ExpressionType.Divide, "/" }, { ExpressionType.Modulo, "%" },
        };

        private SqlBuilder(ObjectMap map)
        {
            Map = map;
        }

        public ObjectMap Map { get; private set; }
        public List<object> Args { get; } = new List<object>();

        public static SqlBuilder For<T>()
        {
            return new SqlBuilder(ObjectMap.Get(typeof(T)));
        }

        /// <summary>
        /// SELECT for the table under a query and the Where/OrderBy calls next to it that SQL can
        /// say; sqlPart is the last of those calls (the table itself when there is none).
        /// </summary>
        public static string Select(Expression query, out Expression sqlPart, out List<object> args)
        {
            var orders = new List<string>();
            var b = Build(query, true, orders, out sqlPart, out var where);
            args = b.Args;
            return "SELECT * FROM [" + b.Map.Table + "]" + where + (orders.Count > 0 ? " ORDER BY " + string.Join(", ", orders) : "");
        }

        /// <summary>The builder of a query's table, with its " WHERE ..." (empty for none).</summary>
        public static SqlBuilder Where(Expression query, out string where)
        {
            return Build(query, false, new List<string>(), out var sqlPart, out where);
        }

        /// <summary>
        /// Only Where, OrderBy and ThenBy calls (Descending forms included) become SQL, and any
        /// other call ends the SQL part; BLToolkit's own provider also puts Select, Take, Skip,
        /// joins and grouping into its query.
        /// </summary>
        private static SqlBuilder Build(Expression query, bool partial, List<string> orders, out Expression sqlPart, out string where)
        {
            var calls = new List<MethodCallExpression>();
            while (query is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable))
            {
                calls.Insert(0, call);
                query = call.Arguments[0];
            }
            var b = new SqlBuilder(ObjectMap.Get(query.Type.GetGenericArguments()[0]));
            var conditions = new List<string>();
            int group = 0, argCount = 0;
            sqlPart = query;
            foreach (var call in calls)
            {
                try
                {
                    if (call.Method.Name == "Where")
                        conditions.Add("(" + b.Sql(call.Arguments[1]) + ")");
                    else if (call.Method.Name.StartsWith("ThenBy"))
                        orders.Insert(group++, b.OrderKey(call));
                    else
                    {
                        // A later OrderBy sorts first; the keys before it order its ties.
                        orders.Insert(0, b.OrderKey(call));
                        group = 1;
                    }
                }
                catch (NotSupportedException)
                {
                    if (!partial) throw;
                    b.Args.RemoveRange(argCount, b.Args.Count - argCount);
                    break;
                }
                sqlPart = call;
                argCount = b.Args.Count;
            }
            where = conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "";
            return b;
        }

        private string OrderKey(MethodCallExpression call)
        {
            if (!call.Method.Name.StartsWith("OrderBy") && !call.Method.Name.StartsWith("ThenBy") || call.Arguments.Count != 2) throw new NotSupportedException(call.Method.Name);
            if (!(((LambdaExpression)Unquote(call.Arguments[1])).Body is MemberExpression key) || !(key.Expression is ParameterExpression)) throw new NotSupportedException(call.ToString());
            return Column(key.Member.Name) + (call.Method.Name.EndsWith("Descending") ? " DESC" : "");
        }

        /// <summary>Column and SQL value of each member set in a member-init setter.</summary>
        public List<KeyValuePair<string, string>> Assignments(LambdaExpression setter)
        {
            if (!(setter.Body is MemberInitExpression init)) throw new NotSupportedException(setter.ToString());
            return init.Bindings.Cast<MemberAssignment>().Select(a => new KeyValuePair<string, string>(Column(a.Member.Name), Sql(a.Expression))).ToList();
        }

        public string Column(string member)
        {
            var column = Map.Column(member);
            if (column == null) throw new NotSupportedException(member + " is not a column of " + Map.Table);
            return "[" + column.Name + "]";
        }

        public string Param(object value)
        {
            if (value == null) return "NULL";
            Args.Add(value);
            return "@p" + (Args.Count - 1);
        }

        public string Sql(Expression e)
        {
            e = Unquote(e);
            if (e is LambdaExpression lambda) return Sql(lambda.Body);
            if (!UsesRow(e)) return Param(Evaluate(e));
            switch (e)
            {
                case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                    return Sql(u.Operand);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "NOT (" + Sql(u.Operand) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Negate:
                    return "-(" + Sql(u.Operand) + ")";
                case MemberExpression m when m.Expression is ParameterExpression:
                    return Column(m.Member.Name);
                case MemberExpression m when m.Member.Name == "Value" && Nullable.GetUnderlyingType(m.Expression.Type) != null:
                    return Sql(m.Expression);
                case BinaryExpression b when (b.NodeType == ExpressionType.Equal || b.NodeType == ExpressionType.NotEqual) && (IsNull(b.Left) || IsNull(b.Right)):
                    return Sql(IsNull(b.Left) ? b.Right : b.Left) + (b.NodeType == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
                case BinaryExpression b when operators.ContainsKey(b.NodeType):
                    var op = b.NodeType == ExpressionType.Add && b.Type == typeof(string) ? "||" : operators[b.NodeType];
                    return "(" + Side(b.Left, b.Right) + " " + op + " " + Side(b.Right, b.Left) + ")";
                case ConditionalExpression c when !UsesRow(c.Test):
                    return Sql((bool)Evaluate(c.Test) ? c.IfTrue : c.IfFalse);
                case ConditionalExpression c:
                    return "CASE WHEN " + Sql(c.Test) + " THEN " + Sql(c.IfTrue) + " ELSE " + Sql(c.IfFalse) + " END";
                case MethodCallExpression call when call.Method.Name == "Contains" && call.Arguments.Count == (call.Object == null ? 2 : 1):
                    var list = call.Object ?? call.Arguments[0];
                    if (UsesRow(list)) break;
                    var values = ((IEnumerable)Evaluate(list)).Cast<object>().Select(Param).ToList();
                    return values.Count == 0 ? "0 = 1" : Sql(call.Arguments.Last()) + " IN (" + string.Join(", ", values) + ")";
            }
            // Any other shape throws NotSupportedException, string methods included; BLToolkit's
            // provider turns calls such as StartsWith and EndsWith on strings into LIKE.
            throw new NotSupportedException(e.ToString());
        }

        /// <summary>A value compared with a char column (C# widens both to int) is bound as that char.</summary>
        private string Side(Expression e, Expression other)
        {
            if (!UsesRow(e) && other is UnaryExpression u && u.NodeType == ExpressionType.Convert && u.Operand.Type == typeof(char))
                return Param(Convert.ToChar(Evaluate(e)));
            return Sql(e);
        }

        private bool IsNull(Expression e)
        {
            return !UsesRow(e) && Evaluate(e) == null;
        }

        private static Expression Unquote(Expression e)
        {
            return e.NodeType == ExpressionType.Quote ? ((UnaryExpression)e).Operand : e;
        }

        private static bool UsesRow(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private static object Evaluate(Expression e)
        {
            if (e is ConstantExpression constant) return constant.Value;
            if (e is MemberExpression m && m.Expression is ConstantExpression owner && m.Member is FieldInfo field) return field.GetValue(owner.Value);
            return Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
