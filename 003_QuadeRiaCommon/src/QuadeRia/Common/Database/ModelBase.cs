using System;
using System.Runtime.CompilerServices;
using BLToolkit.Data.Linq;

namespace QuadeRia.Common.Database
{
    /// <summary>
    /// A row of the table T maps to; all of it runs on the connection the current thread holds
    /// (DBConnectionPool.GetConnection).
    /// </summary>
    public abstract class ModelBase<T> where T : ModelBase<T>
    {
        static ModelBase()
        {
            // T's static constructor brings its table up to date; ModelBase<T>.Records alone would not run it.
            RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
        }

        public static Table<T> Records
        {
            get { return DBConnection.Current.GetTable<T>(); }
        }

        public int Insert()
        {
            return DBConnection.Current.Insert((T)this);
        }

        /// <summary>Inserts the row and returns the identity the table gave it.</summary>
        public int InsertWithIdentity()
        {
            return Convert.ToInt32(DBConnection.Current.InsertWithIdentity((T)this));
        }

        public int Update()
        {
            return DBConnection.Current.Update((T)this);
        }

        public int Delete()
        {
            return DBConnection.Current.Delete((T)this);
        }
    }
}
