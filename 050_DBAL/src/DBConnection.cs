/*
 * Wraps a BLToolkit DbManager as a reference-counted, thread-owned connection with nested
 * transactions. A thread records its connection in the thread-static DefaultConnection, and
 * SetCommand refuses to run unless that slot belongs to the calling thread; it then rewrites
 * parameter prefixes between the ':' and '@' styles. Dispose releases the connection only when its
 * reference count falls to zero. It rolls back any open transaction, clears the thread's slot and
 * marks the connection free, which signals the pool. Operation errors are traced and mapped
 * through DBALException, then either rethrown as duplicate-key errors or used to disconnect pool
 * connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BLToolkit.Mapping;
using System.ComponentModel;
using System.Data.Common;
using System.Runtime.InteropServices;
using BLToolkit.Data;

namespace DBAL
{
    /// <summary>
    /// 代表了最低层的数据连接对象　
    /// </summary>
    public class DBConnection : DbManager
    {
        /// <summary>
        /// Read only in InitializePerformanceCounters, so connections built while it is false never
        /// get counters.
        /// </summary>
        public static bool PerformanceCounterEnabled = false;
        public static string PerformanceCategoryName = "";
        public static string PerformanceInstanceName = "";
        public static class PerformanceCounters
        {
            public static readonly CounterCreationData DBCommitSpeed = new CounterCreationData("CommitSpeed", "DB提交事务的速率", PerformanceCounterType.RateOfCountsPerSecond32);
            public static readonly CounterCreationData SqlExecuteSpeed = new CounterCreationData("SqlExecuteSpeed", "执行普通SQL的速率", PerformanceCounterType.RateOfCountsPerSecond32);
            public static readonly CounterCreationData ConnectionUsedSpeed = new CounterCreationData("ConnectionUsedSpeed", "获取（使用并释放）DB连接的速率", PerformanceCounterType.RateOfCountsPerSecond32);
        }
        /// <summary>
        /// These stay null unless InitializePerformanceCounters created them, which is why every
        /// Increment call checks for null first.
        /// </summary>
        protected PerformanceCounter DBCommitSpeedInst = null;
        protected PerformanceCounter SqlExecuteSpeedInst = null;
        protected PerformanceCounter ConnectionUsedSpeedInst = null;

        //当前线程 和 数据库连接 对象的绑定关系，使其一一对应(可直接实现为全局变量)
        [ThreadStatic]
        public static DBConnection DefaultConnection;

        //有多少个线程共享当前的连接，当引用计数变为0的时候就判定为连接可以关闭
        private int _RefCount = 0;

        /// <summary>
        /// Nesting depth of BeginTransaction calls; only the outermost begin, commit or rollback
        /// reaches the real transaction.
        /// </summary>
        public int TransactionCount { get; internal set; }

        /// <summary>
        /// Starts true and is set true again by Disconnect; ReConnect sets it from the connection
        /// state, and OnOperationException picks free connections where it is false.
        /// </summary>
        internal bool Disconnected { get; set; }

        /// <summary>
        /// Keeps OnOperationException from running again while it is already handling an error.
        /// </summary>
        private bool IsProcessingException { get; set; }

        //统计一下当前的DB连接，究竟是被那些线程在使用
        private int _ThreadId = -1;

        //标记当前连接是否已经被使用
        private bool _isFree = true;

        /// <summary>
        /// The connection starts unowned (ThreadId -1), with no references and marked disconnected,
        /// and is tied to the pool it signals when freed.
        /// </summary>
        public DBConnection(string providerName, string connectionString, DBConnectionPool dbpool) : base(DBDataProviderFactory.GetDataProvider(providerName), connectionString)
        {
            this.ConnectionString = connectionString;
            this.DBConnectionPool = dbpool;
            this.ThreadId = -1;
            this.RefCount = 0;
            this.Disconnected = true;
            InitializePerformanceCounters();
        }

        public DBConnection(string providerName, string connectionString) : base(DBDataProviderFactory.GetDataProvider(providerName), connectionString)
        {
            this.ConnectionString = connectionString;
            this.ThreadId = -1;
            this.RefCount = 0;
            this.Disconnected = true;
            InitializePerformanceCounters();
        }

        protected virtual void InitializePerformanceCounters()
        {
            if (!PerformanceCounterEnabled) return;
            if (!String.IsNullOrWhiteSpace(PerformanceCategoryName) && !String.IsNullOrWhiteSpace(PerformanceInstanceName))
            {
                // An instance name ending in ':' such as 'Worker:' gives Global lifetime; 'Worker'
                // gives Process lifetime.
                PerformanceCounterInstanceLifetime lifetime = PerformanceInstanceName.EndsWith(":") ? PerformanceCounterInstanceLifetime.Global : PerformanceCounterInstanceLifetime.Process;
                DBCommitSpeedInst = new PerformanceCounter()
                {
                    InstanceLifetime = lifetime,
                    CategoryName = PerformanceCategoryName,
                    CounterName = PerformanceCounters.DBCommitSpeed.CounterName,
                    InstanceName = PerformanceInstanceName,
                    ReadOnly = false
                };
                SqlExecuteSpeedInst = new PerformanceCounter()
                {
                    InstanceLifetime = lifetime,
                    CategoryName = PerformanceCategoryName,
                    CounterName = PerformanceCounters.SqlExecuteSpeed.CounterName,
                    InstanceName = PerformanceInstanceName,
                    ReadOnly = false
                };
                ConnectionUsedSpeedInst = new PerformanceCounter()
                {
                    InstanceLifetime = lifetime,
                    CategoryName = PerformanceCategoryName,
                    CounterName = PerformanceCounters.ConnectionUsedSpeed.CounterName,
                    InstanceName = PerformanceInstanceName,
                    ReadOnly = false
                };
            }
        }

        ~DBConnection()
       {
       }

        /// <summary>
        /// 数据库连接的连接字符串
        /// </summary>
        public string ConnectionString { get; internal set; }

        /// <summary>
        /// 线程连接对象的所有者
        /// </summary>
        internal int ThreadId
        {
            get { return this._ThreadId; }
            set { this._ThreadId = value; }
        }

        /// <summary>
        /// 所有与这个连接相关绑定的线程数量
        /// </summary>
        internal int RefCount
        {
            get { return this._RefCount; }
            set { this._RefCount = value; }
        }

        /// <summary>
        /// 当前DB连接是否已经被使用
        /// </summary>
        public bool IsFree
        {
            get { return this._isFree; }
            // Setting the flag to true signals the pool's FreeEvent when a pool is attached;
            // setting it to false signals nothing.
            internal set
            {
                this._isFree = value;
                if (this._isFree && DBConnectionPool != null)
                {
                    DBConnectionPool.FreeEvent.Set();
                }
            }
        }

        public DbManager DbManager
        {
            get { return this; }
        }

        /// <summary>
        /// 这个数据库连接对象是可以被谁共享
        /// </summary>
        public DBConnectionPool DBConnectionPool { get; internal set; }

        private DBSqlQuery _sqlQuery;

        public DBSqlQuery SqlQuery
        {
            get
            {
                if (_sqlQuery == null)
                {
                    _sqlQuery = new DBSqlQuery(this);
                }
                return _sqlQuery;
            }
        }

        public override DbManager BeginTransaction(IsolationLevel il)
        {
            lock (this)
            {
                // Only the first BeginTransaction opens a real transaction; two nested calls leave
                // TransactionCount at 2 with one database transaction.
                if (++this.TransactionCount > 1) return this;
                return base.BeginTransaction(il);
            }
        }

        public override DbManager CommitTransaction()
        {
            lock (this)
            {
                if (TransactionCount <= 0) throw new Exception("没有可以提交的事务");
                // Inner commits only decrement: with a count of 2 the first commit leaves 1 and
                // returns, and the second reaches 0 and commits for real.
                if (TransactionCount > 0 && --this.TransactionCount != 0) return this;
                if (DBCommitSpeedInst != null) DBCommitSpeedInst.Increment();
                return base.CommitTransaction();
            }
        }

        public override DbManager RollbackTransaction()
        {
            lock (this)
            {
                if (this.TransactionCount <= 0) throw new Exception("没有可以回滚的事务");
                // Inner rollbacks likewise only decrement, so work is undone only when the
                // outermost rollback brings the count to 0; the commit counter counts these real
                // rollbacks too.
                if (this.TransactionCount > 0 && --this.TransactionCount > 0) return this;
                if (DBCommitSpeedInst != null) DBCommitSpeedInst.Increment();
                return base.RollbackTransaction();
            }
        }

        public bool ReConnect()
        {
            // Closes the underlying connection and sets Disconnected from the state left
            // afterwards; any exception is swallowed and reported as false.
            try
            {
                this.Connection.Close();
                this.Disconnected = !(this.Connection.State == ConnectionState.Open);
                return !Disconnected;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public void Release()
        {
            // Releases one reference; the connection is reset only once every holder has called
            // this.
            this.Dispose(true);
        }

        public void Disconnect()
        {
            // The copy is taken before closing, so whether Close succeeds or fails the object ends
            // up holding a fresh copy of its connection.
            IDbConnection _conn = this.CloneConnection();
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                WriteTraceLine("当前连接已失效，开始清除...", "DBAL");
                // A connection that cannot even be closed is dropped from the pool's list, under
                // the lock OnOperationException also takes on that list.
                lock (DBConnectionPool.Connections)
                {
                    DBConnectionPool.Connections.Remove(this);
                }
            }
            finally
            {
                this.Connection = _conn;
                this.Disconnected = true;
            }
        }

        //implement statement of public void Dispose()
        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal (disposing true, as from Release) touches the reference
            // count.
            if (!disposing) return;
            lock (this)
            {
                // Disposing more times than the connection was acquired is traced and otherwise
                // ignored.
                if (this.RefCount <= 0)
                {
                    if (WriteTraceLine != null) WriteTraceLine(String.Format("线程{0}正在释放的连接被释放过头了？？？", Thread.CurrentThread.ManagedThreadId), "DBAL");
                    return;
                }
                RefCount--;
                if (this.RefCount == 0)
                {
                    //释放DB连接
                    if (ConnectionUsedSpeedInst != null) ConnectionUsedSpeedInst.Increment();
                    try
                    {
                        // An open transaction here means a holder released without committing; it
                        // is only traced, and the rollback below deals with it.
                        if (this.TransactionCount > 0 || this.Transaction != null)
                        {
                            if (WriteTraceLine != null) WriteTraceLine("连接被释放，但是还有未处理完的事务.", "DBAL");
                        }
                        //假定当前线程abort或者fatal error 的情况下，连接有可能已经失效
                        //方法1:重连一次，比较麻烦
                        //方法2:清除连接池数据
                        if (Thread.CurrentThread.ThreadState == System.Threading.ThreadState.AbortRequested || (Environment.OSVersion.Platform == PlatformID.Win32NT && Marshal.GetExceptionCode() != 0))
                        {
                            Disconnect();
                        }
                        //有时候会因为连接断开而导致有的事务无法回滚（比如正在一半提交事务的时候，如果几个做到一半的事务提交进去怎么办？？？）
                        //还要考虑到并不是所有回滚均需要在Fatal Error的时候回滚
                        //需要小学以及数据库连接发生错误.
                        if (this.Transaction != null)
                        {
                            try
                            {
                                base.RollbackTransaction();
                            }
                            catch (Exception ex)
                            {
                                Disconnect();
                            }
                        }
                    }
                    finally
                    {
                        // This clears the slot of the thread calling Dispose. IsFree is set last
                        // so the pool is signalled only after the other state is reset.
                        DefaultConnection = null;
                        this.TransactionCount = 0;
                        this.ThreadId = -1;
                        this.IsFree = true;
                    }
                }
                if (this.RefCount < 0)
                {
                    this.TransactionCount = 0;
                    this.RefCount = 0;
                    this.ThreadId = -1;
                    this.IsFree = true;
                }
            }
        }

        protected override DbManager SetCommand(CommandAction commandAction, CommandType commandType, string commandText, params IDbDataParameter[] commandParameters)
        {
            // Checks the calling thread's DefaultConnection, not this object: it must exist and
            // its ThreadId must equal the current managed thread id, or the command is refused.
            if (DefaultConnection == null) throw new Exception(String.Format("当前线程并未获取数据库连接对象，线程：{0}", Thread.CurrentThread.ManagedThreadId));
            if (DefaultConnection.ThreadId != Thread.CurrentThread.ManagedThreadId) throw new Exception(String.Format("当前线程{0}正在使用的数据库连接可能并不属于它，它的所属线程：{1}", Thread.CurrentThread.ManagedThreadId, DefaultConnection.ThreadId));

            // Rewriting happens only with command text and at least one parameter; the first
            // parameter's prefix decides the direction for all of them.
            if (!String.IsNullOrWhiteSpace(commandText) && commandParameters != null && commandParameters.Length > 0)
            {
                //受限于Blt，故做如下转化，以达到兼容Oracle和MsSql2008的效果;
                switch (this.DataProvider.Name)
                {
                    case "Odp":
                        #region Odp
                        // '@' parameters are renamed to ':' and each old name in the text is
                        // replaced case-insensitively, e.g. '@Id' with 'where ID = @id' becomes
                        // ':Id' and 'where ID = :Id'.
                        if (commandParameters[0].ParameterName.StartsWith("@"))
                        {
                            foreach (IDbDataParameter sobjParm in commandParameters)
                            {
                                string oldParmName = sobjParm.ParameterName;
                                sobjParm.ParameterName = sobjParm.ParameterName.Replace("@", ":");
                                commandText = new System.Text.RegularExpressions.Regex(oldParmName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(commandText, sobjParm.ParameterName); ;
                            }
                        }
                        else
                        {
                            // If the parameters already use ':' but the first name is absent from
                            // the text, the text is assumed to use '@': '@Id' there becomes ':Id',
                            // and the parameters keep their names.
                            if (commandParameters[0].ParameterName.StartsWith(":") && !new System.Text.RegularExpressions.Regex(commandParameters[0].ParameterName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).IsMatch(commandText))
                            {
                                foreach (IDbDataParameter sobjParm in commandParameters)
                                {
                                    string newParmName = sobjParm.ParameterName.Replace(":", "@");
                                    commandText = new System.Text.RegularExpressions.Regex(newParmName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(commandText, sobjParm.ParameterName);
                                }
                            }
                        }
                        // Text containing ';' is wrapped in an anonymous PL/SQL block, e.g. 'a;
                        // b;' becomes 'begin a; b; end;'.
                        if (commandText.Contains(";"))
                        {
                            commandText = "begin " + commandText + " end;";
                        }
                        #endregion
                        break;
                    case "MsSql2008":
                        #region MsSql2008
                        // Mirrors the Odp case in the other direction: ':' parameters become '@'
                        // in both parameters and text, and ':' forms in the text are rewritten
                        // when the '@' names are missing.
                        if (commandParameters[0].ParameterName.StartsWith(":"))
                        {
                            foreach (IDbDataParameter sobjParm in commandParameters)
                            {

                                string oldParmName = sobjParm.ParameterName;
                                sobjParm.ParameterName = sobjParm.ParameterName.Replace(":", "@");
                                commandText = new System.Text.RegularExpressions.Regex(oldParmName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(commandText, sobjParm.ParameterName); ;
                            }
                        }
                        else
                        {

                            if (commandParameters[0].ParameterName.StartsWith("@") && !new System.Text.RegularExpressions.Regex(commandParameters[0].ParameterName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).IsMatch(commandText))
                            {
                                foreach (IDbDataParameter sobjParm in commandParameters)
                                {
                                    string newParmName = sobjParm.ParameterName.Replace("@", ":");
                                    commandText = new System.Text.RegularExpressions.Regex(newParmName, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(commandText, sobjParm.ParameterName);
                                }
                            }
                        }
                        #endregion
                        break;
                }
            }
            // Counted while the command is being set up, before it runs, so failed commands count
            // too.
            if (SqlExecuteSpeedInst != null) SqlExecuteSpeedInst.Increment();
            return base.SetCommand(commandAction, commandType, commandText, commandParameters);
        }

        protected override void OnAfterOperation(OperationType op)
        {
            base.OnAfterOperation(op);
            // Each time an Odp connection is opened, its session time zone is set.
            if (op == OperationType.OpenConnection && this.DataProvider.Name == "Odp")
            {
                this.SetCommand(@"ALTER SESSION SET TIME_ZONE = '+8:0'").ExecuteNonQuery();
            }
        }

        protected override void OnOperationException(OperationType op, BLToolkit.Data.DataException ex)
        {
            // On re-entry it returns at once, so an error raised while handling another one, for
            // example during Disconnect, is not handled again.
            if (IsProcessingException) return; else IsProcessingException = true;
            try
            {
                int ErrorNumber = -1;
                // -1 stands for an error without a number; reading Number is wrapped so a failure
                // there cannot stop the handling.
                try { ErrorNumber = ex.Number == null ? -1 : ex.Number.Value; }
                catch { }
                // The trace shows the SQL of the command used: the select command for prepare and
                // read operations, and the update command for updates.
                switch (op)
                {
                    case OperationType.PrepareCommand:
                        if (WriteTraceLine != null) WriteTraceLine(String.Format("预编译SQL语句出错，Connection HashCode: {3}，错误：{2}{0}，SQL语句：{1}", ex.Message, this.SelectCommand.CommandText, ErrorNumber, this.GetHashCode()), "DBAL");
                        break;
                    case OperationType.ExecuteNonQuery:
                    case OperationType.ExecuteReader:
                    case OperationType.Fill:
                    case OperationType.Read:
                        if (WriteTraceLine != null) WriteTraceLine(String.Format("数据操作[{0}]出错，Connection HashCode: {4}，错误：{3}-{1}，SQL语句：{2}", op.ToString(), ex.Message, this.SelectCommand.CommandText, ErrorNumber, this.GetHashCode()), "DBAL");
                        break;
                    case OperationType.Update:
                        if (WriteTraceLine != null) WriteTraceLine(String.Format("数据操作[{0}]出错，Connection HashCode: {4}，错误：{3}-{1}，SQL语句：{2}", op.ToString(), ex.Message, this.UpdateCommand.CommandText, ErrorNumber, this.GetHashCode()), "DBAL");
                        break;
                    default:
                        if (WriteTraceLine != null) WriteTraceLine(String.Format("数据操作[{0}]出错，Connection HashCode: {3}，错误：{2}-{1}", op.ToString(), ex.Message, ErrorNumber, this.GetHashCode()), "DBAL");
                        break;
                }
                // An error without a number skips the mapping and yields null, so it is handled
                // like a lost connection below.
                var _DataException = ErrorNumber == -1 ? null : DBALException.ParseBLToolkitDataException(this.DataProvider.Name, ex);
                // Only a duplicate-key error is thrown as a typed exception. A connection error
                // (the null and connection-error mappings) disconnects this connection and every
                // idle connected one in the pool; other errors leave the connections as they are.
                if (_DataException is DBPrimaryKeyDuplicate)
                {
                    if (_DataException != null) throw _DataException;
                }
                else if (_DataException == null || _DataException is DBConnectionException)
                {
                    if (this.DBConnectionPool != null)
                    {
                        lock (this.DBConnectionPool.Connections)
                        {
                            // ToList copies the selection before disconnecting, since Disconnect
                            // can remove entries from this same list.
                            this.DBConnectionPool.Connections
                                .Where(x => (x.IsFree && !x.Disconnected) || x == this)
                                .ToList().ForEach(x => {
                                    x.Disconnect();
                                });
                        }
                    }
                }
            }
            catch (DBALException)
            {
                // The duplicate-key exception passes straight out; the finally still clears the
                // guard, but the base handler below is not reached.
                throw;
            }
            catch(Exception error)
            {
                // Any other failure during handling is traced and this connection is discarded,
                // after which the base handler still runs.
                if (WriteTraceLine != null) WriteTraceLine(String.Format("OnOperationException: {0}, StackTrace: {1}", error.Message, error.StackTrace.ToString()), "DBAL");
                Disconnect();
            }
            finally
            {
                IsProcessingException = false;
            }
            // This is reached for unmapped errors, connection errors and failures during handling,
            // and the base handler receives the original error.
            base.OnOperationException(op, ex);
        }
    }
}
