using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;

namespace QuadeRia.Common.Database
{
    /// <summary>
    /// At most poolSize connections to one SQLite file. GetConnection returns the connection the
    /// thread holds now if it is of this pool, else a free one, else a new one, and waits while
    /// all are taken.
    /// </summary>
    public class DBConnectionPool : IDisposable
    {
        private readonly string connectionString;
        private readonly int poolSize;
        private readonly Stack<DBConnection> free = new Stack<DBConnection>();
        private int count;

        public DBConnectionPool(string connectionString, int poolSize)
        {
            this.connectionString = connectionString;
            this.poolSize = poolSize;
        }

        public DBConnection GetConnection()
        {
            var held = DBConnection.HeldFrom(this);
            if (held != null) return held.Acquire();
            lock (free)
            {
                while (free.Count == 0 && count >= poolSize) Monitor.Wait(free);
                if (free.Count > 0) return free.Pop().Acquire();
                count++;
            }
            return new DBConnection(this, new SQLiteConnection(connectionString)).Acquire();
        }

        internal void Release(DBConnection connection)
        {
            lock (free)
            {
                free.Push(connection);
                Monitor.Pulse(free);
            }
        }

        /// <summary>Closes the free connections; those still held come back to the pool as usual.</summary>
        public void ClearAllConnection()
        {
            lock (free)
            {
                while (free.Count > 0)
                {
                    free.Pop().Close();
                    count--;
                }
                Monitor.PulseAll(free);
            }
        }

        public void Dispose()
        {
            ClearAllConnection();
        }
    }
}
