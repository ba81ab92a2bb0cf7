using System;
using System.Data;
using BLToolkit.Data;

namespace QuadeRia.Common.Database
{
    /// <summary>
    /// One connection of a pool, bound to the thread that took it: while it is held, the models'
    /// Records and Insert/Update/Delete run on it. Taking it again on the same thread only counts a
    /// reference; transactions nest the same way, and only the outermost commit commits. Releasing
    /// the last reference rolls back a transaction left open and gives the connection back.
    /// </summary>
    public class DBConnection : DbManager
    {
        [ThreadStatic]
        private static DBConnection current;

        private DBConnection previous;
        private int refCount;
        private int transactionCount;

        internal DBConnection(DBConnectionPool pool, IDbConnection connection) : base(connection)
        {
            Pool = pool;
        }

        internal DBConnectionPool Pool { get; private set; }

        /// <summary>The connection the current thread holds.</summary>
        public static DBConnection Current
        {
            get
            {
                if (current == null) throw new InvalidOperationException("当前线程并未获取数据库连接对象");
                return current;
            }
        }

        internal static DBConnection HeldFrom(DBConnectionPool pool)
        {
            return current != null && current.Pool == pool ? current : null;
        }

        internal DBConnection Acquire()
        {
            if (refCount++ == 0)
            {
                previous = current;
                current = this;
            }
            return this;
        }

        public override DbManager BeginTransaction()
        {
            return ++transactionCount > 1 ? this : base.BeginTransaction();
        }

        public override DbManager CommitTransaction()
        {
            if (transactionCount <= 0) throw new InvalidOperationException("没有可以提交的事务");
            return --transactionCount > 0 ? this : base.CommitTransaction();
        }

        public override DbManager RollbackTransaction()
        {
            if (transactionCount <= 0) throw new InvalidOperationException("没有可以回滚的事务");
            return --transactionCount > 0 ? this : base.RollbackTransaction();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposing || refCount == 0 || --refCount > 0) return;
            try
            {
                if (Transaction != null) base.RollbackTransaction();
            }
            finally
            {
                transactionCount = 0;
                current = previous;
                previous = null;
                Pool.Release(this);
            }
        }

        internal void Close()
        {
            base.Dispose(true);
        }
    }
}
