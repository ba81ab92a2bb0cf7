using System;
using System.Collections.Generic;

namespace QuadeRia.Common.Database
{
    /// <summary>
    /// Schema steps of a database file or of one table, by updater type. An updater's static
    /// constructor registers an empty list and version 0, then adds its steps in order: each step
    /// gets the next version. DBHelper.UpdateTableSchema runs the steps past the version the file
    /// has recorded for the updater.
    /// </summary>
    public abstract class DBUpdater
    {
        public static readonly Dictionary<Type, List<UpdateAction>> Actions = new Dictionary<Type, List<UpdateAction>>();
        public static readonly Dictionary<Type, int> Versions = new Dictionary<Type, int>();

        public static void AddUpdateAction(Type updaterType, string sql)
        {
            lock (Actions)
            {
                Actions[updaterType].Add(new UpdateAction { Version = ++Versions[updaterType], Sql = sql });
            }
        }

        /// <summary>
        /// Whether a table's rows are kept when a step creates a table the file already has: kept,
        /// the step counts as done; not kept, the table is dropped and the step runs.
        /// </summary>
        public virtual bool NeedPreserveData(string tableName)
        {
            return true;
        }
    }

    /// <summary>The updater of one part (table) of a file; T is the updater itself.</summary>
    public abstract class DBPartUpdater<T> : DBUpdater
    {
    }

    /// <summary>The part that stands for a whole file: DBPartUpdater&lt;Database&gt; holds what DBUpdater holds.</summary>
    public sealed class Database
    {
    }
}
