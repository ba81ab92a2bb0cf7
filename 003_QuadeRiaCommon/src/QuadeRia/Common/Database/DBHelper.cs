/*
 * Creates a connection pool for an SQLite file and brings its schema up to date before returning
 * it. UpdateTableSchema first runs TUpdater's static constructor so its steps appear in
 * DBUpdater.Actions. On one pooled connection and inside one transaction, it then reads this
 * updater's version from DBVersion, runs each later step through Run, and stores the version of
 * the last step run. Run retries a step that hits an existing table after dropping that table,
 * unless the updater asks to keep its data.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace QuadeRia.Common.Database
{
    /// <summary>
    /// Opens SQLite files as connection pools and keeps their schema current: each file records,
    /// per updater (by type name), the version of the last step it ran.
    /// </summary>
    public static class DBHelper
    {
        public static DBConnectionPool CreateDBConnectionPool<TUpdater>(string dbFilePath, int poolSize = 10, string password = null) where TUpdater : DBUpdater
        {
            var builder = new SQLiteConnectionStringBuilder { DataSource = dbFilePath };
            if (password != null) builder.Password = password;
            var pool = new DBConnectionPool(builder.ConnectionString, poolSize);
            // The schema is updated before the pool is returned, so an update that throws hands no
            // pool to the caller.
            UpdateTableSchema<TUpdater>(pool);
            return pool;
        }

        public static List<UpdateAction> GetActions(Type updaterType)
        {
            lock (DBUpdater.Actions)
            {
                List<UpdateAction> actions;
                return DBUpdater.Actions.TryGetValue(updaterType, out actions) ? actions : null;
            }
        }

        /// <summary>Runs, in one transaction, TUpdater's steps past the version the file has, and records the last.</summary>
        public static void UpdateTableSchema<TUpdater>(DBConnectionPool pool) where TUpdater : DBUpdater
        {
            // Without this, GetActions could find no steps for an updater whose static constructor
            // has not run yet.
            RuntimeHelpers.RunClassConstructor(typeof(TUpdater).TypeHandle);
            var actions = GetActions(typeof(TUpdater));
            // With no steps, DBVersion is not even created.
            if (actions == null) return;
            var updater = (DBUpdater)Activator.CreateInstance(typeof(TUpdater), true);
            string name = typeof(TUpdater).Name;
            using (var conn = pool.GetConnection())
            {
                conn.BeginTransaction();
                conn.SetCommand("CREATE TABLE IF NOT EXISTS DBVersion(Updater VARCHAR2(100) PRIMARY KEY, Version INT)").ExecuteNonQuery();
                int version = Convert.ToInt32(conn.SetCommand("SELECT Version FROM DBVersion WHERE Updater = @Updater",
                    conn.Parameter("@Updater", name)).ExecuteScalar() ?? 0);
                foreach (var action in actions)
                {
                    // Example: stored version 3 and steps 2, 4, 5 run 4 then 5 and store 5.
                    if (action.Version <= version) continue;
                    Run(conn, updater, action.Sql);
                    version = action.Version;
                }
                conn.SetCommand("INSERT OR REPLACE INTO DBVersion(Updater, Version) VALUES (@Updater, @Version)",
                    conn.Parameter("@Updater", name), conn.Parameter("@Version", version)).ExecuteNonQuery();
                // If a step throws, this is never reached, and the Dispose of the last reference
                // rolls the transaction back.
                conn.CommitTransaction();
            }
        }

        private static void Run(DBConnection conn, DBUpdater updater, string sql)
        {
            while (true)
            {
                try
                {
                    conn.SetCommand(sql).ExecuteNonQuery();
                    return;
                }
                catch (SQLiteException ex)
                {
                    var table = Regex.Match(ex.Message, @"table (\S+) already exists");
                    if (!table.Success) throw;
                    // The step counts as done, so its version is still recorded.
                    if (updater.NeedPreserveData(table.Groups[1].Value)) return;
                    conn.SetCommand("DROP TABLE [" + table.Groups[1].Value + "]").ExecuteNonQuery();
                }
            }
        }
    }
}
