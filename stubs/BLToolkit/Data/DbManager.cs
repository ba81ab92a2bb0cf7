// Stands in for BLToolkit.Data.DbManager (BLToolkit is not served): one ADO.NET connection with its
// current command and transaction; raw SQL with parameters, object insert/update/delete by the
// mapping attributes, and GetTable<T> for LINQ. The SQL it writes is SQLite's.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BLToolkit.Data.Linq;
using BLToolkit.DataAccess;

namespace BLToolkit.Data
{
    public class DbManager : IDisposable
    {
        public DbManager(IDbConnection connection)
        {
            Connection = connection;
        }

        public IDbConnection Connection { get; private set; }
        public IDbTransaction Transaction { get; private set; }
        public IDbCommand Command { get; private set; }

        private IDbConnection Open()
        {
            if (Connection.State != ConnectionState.Open) Connection.Open();
            return Connection;
        }

        public virtual DbManager BeginTransaction()
        {
            Transaction = Open().BeginTransaction();
            return this;
        }

        public virtual DbManager CommitTransaction()
        {
            Transaction.Commit();
            Transaction.Dispose();
            Transaction = null;
            return this;
        }

        public virtual DbManager RollbackTransaction()
        {
            Transaction.Rollback();
            Transaction.Dispose();
            Transaction = null;
            return this;
        }

        public DbManager SetCommand(string commandText, params IDbDataParameter[] commandParameters)
        {
            Command?.Dispose();
            Command = Open().CreateCommand();
            Command.Transaction = Transaction;
            Command.CommandText = commandText;
            foreach (var p in commandParameters ?? new IDbDataParameter[0]) Command.Parameters.Add(p);
            return this;
        }

        /// <summary>A new parameter, for the next SetCommand.</summary>
        public IDbDataParameter Parameter(string parameterName, object value)
        {
            var p = Open().CreateCommand().CreateParameter();
            p.ParameterName = parameterName;
            p.Value = ToDb(value);
            return p;
        }

        /// <summary>The current command's parameter of that name.</summary>
        public IDbDataParameter Parameter(string parameterName)
        {
            return (IDbDataParameter)Command.Parameters[parameterName];
        }

        /// <summary>One parameter "@Member" per mapped member of obj, with its value.</summary>
        public IDbDataParameter[] CreateParameters(object obj)
        {
            return ObjectMap.Get(obj.GetType()).Columns.Select(c => Parameter("@" + c.Name, c.GetValue(obj, null))).ToArray();
        }

        public DbManager Prepare()
        {
            Command.Prepare();
            return this;
        }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Command.ExecuteScalar();
        }

        /// <summary>Reads every row of the current command into a T, column to member by name.</summary>
        public List<T> ExecuteList<T>()
        {
            var map = ObjectMap.Get(typeof(T));
            var list = new List<T>();
            using (var reader = Command.ExecuteReader())
            {
                var members = Enumerable.Range(0, reader.FieldCount).Select(i => map.Column(reader.GetName(i))).ToArray();
                while (reader.Read())
                {
                    var item = (T)Activator.CreateInstance(typeof(T), true);
                    for (int i = 0; i < members.Length; i++)
                        if (members[i] != null) members[i].SetValue(item, FromDb(Value(reader, i, members[i].PropertyType), members[i].PropertyType), null);
                    list.Add(item);
                }
            }
            return list;
        }

        public Table<T> GetTable<T>()
        {
            return new Table<T>(this);
        }

        public int Insert<T>(T obj)
        {
            var map = ObjectMap.Get(typeof(T));
            var columns = map.Columns.Where(c => c != map.Identity).ToList();
            return Execute(map.InsertSql(columns.Select(c => c.Name)), columns.Select(c => c.GetValue(obj, null)).ToList());
        }

        public object InsertWithIdentity<T>(T obj)
        {
            Insert(obj);
            // The identity is read with last_insert_rowid() whatever the connection is; BLToolkit
            // takes the identity SQL from the data provider of the database in use.
            return SetCommand("SELECT last_insert_rowid()").ExecuteScalar();
        }

        public int InsertBatch<T>(IEnumerable<T> list)
        {
            return list.Sum(item => Insert(item));
        }

        public int Update<T>(T obj)
        {
            var map = ObjectMap.Get(typeof(T));
            var sets = map.Columns.Where(c => !map.Keys.Contains(c) && c != map.Identity).ToList();
            var args = sets.Concat(map.KeyList()).Select(c => c.GetValue(obj, null)).ToList();
            var set = string.Join(", ", sets.Select((c, i) => "[" + c.Name + "] = @p" + i));
            return Execute("UPDATE [" + map.Table + "] SET " + set + " WHERE " + map.KeyWhere(sets.Count), args);
        }

        public int Delete<T>(T obj)
        {
            var map = ObjectMap.Get(typeof(T));
            return Execute("DELETE FROM [" + map.Table + "] WHERE " + map.KeyWhere(0), map.KeyList().Select(c => c.GetValue(obj, null)).ToList());
        }

        internal int Execute(string sql, IList<object> args)
        {
            return SetCommand(sql, Parameters(args)).ExecuteNonQuery();
        }

        internal IDbDataParameter[] Parameters(IList<object> args)
        {
            return args.Select((a, i) => Parameter("@p" + i, a)).ToArray();
        }

        /// <summary>An enum is stored as its number, as predicates compare it; a char as a one-character string.</summary>
        internal static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            if (value is char) return value.ToString();
            return value;
        }

        /// <summary>A char is read as the text stored, whatever number type its column declares; a number stored there is a digit (0-9) or its code.</summary>
        private static object Value(IDataReader reader, int i, Type type)
        {
            if ((Nullable.GetUnderlyingType(type) ?? type) != typeof(char) || reader.IsDBNull(i)) return reader.GetValue(i);
            try { return reader.GetString(i); }
            catch (InvalidCastException) { return reader.GetValue(i); }
        }

        internal static object FromDb(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull) return t.IsValueType && t == type ? Activator.CreateInstance(type) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ChangeType(value, Enum.GetUnderlyingType(t), CultureInfo.InvariantCulture));
            if (t == typeof(char) && value is string s) return s.Length == 0 ? '\0' : s[0];
            // A digit written as text to a number column (tinyint) is kept by SQLite as its number.
            if (t == typeof(char)) { var n = Convert.ToInt32(value); return n >= 0 && n <= 9 ? (char)('0' + n) : (char)n; }
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            Command?.Dispose();
            Connection.Dispose();
        }
    }

    /// <summary>Table and columns of a model type, read from its attributes (a column per read/write property).</summary>
    internal class ObjectMap
    {
        private static readonly ConcurrentDictionary<Type, ObjectMap> maps = new ConcurrentDictionary<Type, ObjectMap>();

        public static ObjectMap Get(Type type)
        {
            return maps.GetOrAdd(type, t => new ObjectMap(t));
        }

        private ObjectMap(Type type)
        {
            var table = type.GetCustomAttribute<TableNameAttribute>(true);
            Table = table != null && table.Name != null ? table.Name : type.Name;
            // Every public read/write property is a column under its own name, and fields are not
            // mapped; BLToolkit also maps public fields and honours attributes such as MapField
            // and MapIgnore, which rename or skip members.
            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0).ToList();
            Keys = Columns.Where(p => p.IsDefined(typeof(PrimaryKeyAttribute), true)).OrderBy(p => p.GetCustomAttribute<PrimaryKeyAttribute>(true).Order).ToList();
            Identity = Columns.FirstOrDefault(p => p.IsDefined(typeof(IdentityAttribute), true));
        }

        public string Table { get; private set; }
        public List<PropertyInfo> Columns { get; private set; }
        public List<PropertyInfo> Keys { get; private set; }
        public PropertyInfo Identity { get; private set; }

        public PropertyInfo Column(string name)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public List<PropertyInfo> KeyList()
        {
            if (Keys.Count == 0) throw new InvalidOperationException(Table + ": no primary key is mapped");
            return Keys;
        }

        /// <summary>"[K0] = @pN AND ..." for the keys, numbered from first.</summary>
        public string KeyWhere(int first)
        {
            return string.Join(" AND ", KeyList().Select((c, i) => "[" + c.Name + "] = @p" + (first + i)));
        }

        public string InsertSql(IEnumerable<string> columns)
        {
            var names = columns.ToList();
            return "INSERT INTO [" + Table + "] (" + string.Join(", ", names.Select(n => "[" + n + "]")) + ") VALUES (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")";
        }
    }
}
