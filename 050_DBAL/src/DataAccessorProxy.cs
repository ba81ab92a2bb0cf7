/*
 * Creates a data accessor bound to the calling thread's DefaultConnection.
 */
using BLToolkit.Data;
using BLToolkit.DataAccess;

namespace DBAL
{
    public class DataAccessorProxy
    {
        public static T CreateInstance<T>() where T : DataAccessor
        {
            return (T)DataAccessor.CreateInstance<T>((DbManager)DBConnection.DefaultConnection);
        }
    }
}
