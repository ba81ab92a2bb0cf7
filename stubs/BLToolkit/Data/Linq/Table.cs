// Stands in for BLToolkit.Data.Linq's Table<T> and query provider (BLToolkit is not served). The
// Where/OrderBy calls next to the table become one parameterised SELECT; whatever follows them
// (First, Count, Select, ...) runs over the rows read, as LINQ to Objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLToolkit.Data.Linq
{
    public class Query<T> : IOrderedQueryable<T>
    {
        internal Query(QueryProvider provider, Expression expression)
        {
            Provider = provider;
            Expression = expression ?? Expression.Constant(this);
        }

        public Type ElementType { get { return typeof(T); } }
        public Expression Expression { get; private set; }
        public IQueryProvider Provider { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Table<T> : Query<T>
    {
        public Table(DbManager dbManager) : base(new QueryProvider(dbManager), null)
        {
        }
    }

    public class QueryProvider : IQueryProvider
    {
        internal QueryProvider(DbManager dbManager)
        {
            DbManager = dbManager;
        }

        public DbManager DbManager { get; private set; }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new Query<TElement>(this, expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
            var type = typeof(Query<>).MakeGenericType(expression.Type.GetGenericArguments().Last());
            return (IQueryable)Activator.CreateInstance(type, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { this, expression }, null);
        }

        public object Execute(Expression expression)
        {
            return Execute<object>(expression);
        }

        /// <summary>Reads the rows of the SQL part, puts them in its place and runs the rest in memory.</summary>
        public TResult Execute<TResult>(Expression expression)
        {
            var select = SqlBuilder.Select(expression, out var sqlPart, out var args);
            var elementType = sqlPart.Type.GetGenericArguments()[0];
            // Every row the SQL part matches is read into a list before the rest runs. A First,
            // Take or Count after the SQL part therefore does not limit what is fetched, unlike
            // BLToolkit, which puts such calls into the SQL it sends.
            var rows = (IEnumerable)typeof(DbManager).GetMethod("ExecuteList").MakeGenericMethod(elementType)
                .Invoke(DbManager.SetCommand(select, DbManager.Parameters(args)), null);
            var local = Activator.CreateInstance(typeof(EnumerableQuery<>).MakeGenericType(elementType), rows);
            var rest = new Replacer(sqlPart, Expression.Constant(local)).Visit(expression);
            if (rest.Type == typeof(TResult) || !typeof(IEnumerable).IsAssignableFrom(typeof(TResult)))
                return (TResult)((IQueryProvider)local).Execute(rest);
            return (TResult)((IQueryProvider)local).CreateQuery(rest);
        }

        private class Replacer : ExpressionVisitor
        {
            private readonly Expression from, to;

            public Replacer(Expression from, Expression to)
            {
                this.from = from;
                this.to = to;
            }

            public override Expression Visit(Expression node)
            {
                return node == from ? to : base.Visit(node);
            }
        }
    }
}
