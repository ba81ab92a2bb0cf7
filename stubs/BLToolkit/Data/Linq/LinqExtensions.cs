// Stands in for BLToolkit.Data.Linq.Extensions (BLToolkit is not served): the insert, update and
// delete calls the client makes on a table or a filtered query, each one parameterised statement.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLToolkit.Data.Linq
{
    public interface IUpdatable<T>
    {
    }

    public static class LinqExtensions
    {
        private class Updatable<T> : IUpdatable<T>
        {
            public IQueryable<T> Query;
            public List<KeyValuePair<LambdaExpression, object>> Sets = new List<KeyValuePair<LambdaExpression, object>>();
        }

        private static DbManager Db(IQueryable source)
        {
            return ((QueryProvider)source.Provider).DbManager;
        }

        public static int Delete<T>(this IQueryable<T> source)
        {
            var b = SqlBuilder.Where(source.Expression, out var where);
            return Db(source).Execute("DELETE FROM [" + b.Map.Table + "]" + where, b.Args);
        }

        public static int Delete<T>(this IQueryable<T> source, Expression<Func<T, bool>> predicate)
        {
            return source.Where(predicate).Delete();
        }

        public static int Update<T>(this IQueryable<T> source, Expression<Func<T, T>> setter)
        {
            var b = SqlBuilder.Where(source.Expression, out var where);
            var sets = b.Assignments(setter).Select(a => a.Key + " = " + a.Value);
            return Db(source).Execute("UPDATE [" + b.Map.Table + "] SET " + string.Join(", ", sets) + where, b.Args);
        }

        public static IUpdatable<T> Set<T, TV>(this IQueryable<T> source, Expression<Func<T, TV>> extract, TV value)
        {
            return new Updatable<T> { Query = source }.Set(extract, value);
        }

        public static IUpdatable<T> Set<T, TV>(this IUpdatable<T> source, Expression<Func<T, TV>> extract, TV value)
        {
            ((Updatable<T>)source).Sets.Add(new KeyValuePair<LambdaExpression, object>(extract, value));
            return source;
        }

        public static int Update<T>(this IUpdatable<T> source)
        {
            var u = (Updatable<T>)source;
            var b = SqlBuilder.Where(u.Query.Expression, out var where);
            var sets = u.Sets.Select(s => b.Column(((MemberExpression)s.Key.Body).Member.Name) + " = " + b.Param(s.Value));
            return Db(u.Query).Execute("UPDATE [" + b.Map.Table + "] SET " + string.Join(", ", sets) + where, b.Args);
        }

        public static int Insert<T>(this Table<T> target, Expression<Func<T>> setter)
        {
            var b = SqlBuilder.For<T>();
            var values = b.Assignments(setter);
            return Db(target).Execute("INSERT INTO [" + b.Map.Table + "] (" + string.Join(", ", values.Select(v => v.Key))
                + ") VALUES (" + string.Join(", ", values.Select(v => v.Value)) + ")", b.Args);
        }

        /// <summary>Updates the rows whose keys match keySelector's; inserts when there is none.</summary>
        public static int InsertOrUpdate<T>(this Table<T> target, Expression<Func<T>> insertSetter,
            Expression<Func<T, T>> onDuplicateKeyUpdateSetter, Expression<Func<T>> keySelector)
        {
            var b = SqlBuilder.For<T>();
            var sets = b.Assignments(onDuplicateKeyUpdateSetter).Select(a => a.Key + " = " + a.Value).ToList();
            var keys = b.Assignments(keySelector).Select(a => a.Key + " = " + a.Value);
            // The upsert runs as an UPDATE and then, if no row matched, a separate INSERT, with no
            // transaction of its own here; BLToolkit writes a single provider-specific statement
            // where the database supports one.
            int count = Db(target).Execute("UPDATE [" + b.Map.Table + "] SET " + string.Join(", ", sets) + " WHERE " + string.Join(" AND ", keys), b.Args);
            return count > 0 ? count : target.Insert(insertSetter);
        }
    }
}
