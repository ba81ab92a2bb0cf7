/*
 * Classifies data errors by provider name and error number, and defines the typed exceptions used
 * for duplicate keys. The parse method returns the original error, a typed wrapper, or null, and
 * the connection's error handler acts on which of these it gets.
 */
using System;
using System.Collections.Generic;
using BLToolkit.Data;

namespace DBAL
{
    public class DBALException : DataException
    {
        internal static DataException ParseBLToolkitDataException(string providerName, DataException dataError)
        {
            // Without a provider name or an error number nothing can be classified, so the
            // original error is returned unchanged; a null input comes back as null.
            if (String.IsNullOrWhiteSpace(providerName) || dataError == null || !dataError.Number.HasValue) return dataError;
            if (providerName == "MsSql2008")
            {
                // A null result is a signal rather than an exception: the caller treats it, like a
                // DBConnectionException, as a broken connection.
                switch (dataError.Number.GetValueOrDefault())
                {
                    case 10060: return null;//如果远程服务器配置了连接池话，有时采样该命令尝试连接时会返回该错误码
                    case 10061: return null;//如果远程服务器配置了连接池话，有时采样该命令尝试连接时会返回该错误码
                    case 10054: return new DBConnectionException(dataError.Message, dataError);
                    case 2627: return new DBPrimaryKeyDuplicate(dataError.Message, dataError);//违反PRIMARY KEY 约束
                }
            }
            if (providerName == "Odp")
            {
                switch (dataError.Number.GetValueOrDefault())
                {
                    case 1: return new DBPrimaryKeyDuplicate(dataError.Message, dataError);//违反唯一约束条件
                    case 3135://与SQL SERVER SHUTDOWN SQLNET 3114的组合使用,表示SQL SERVER 已经关闭
                    case 3113:
                        return new DBConnectionException(dataError.Message, dataError);//数据库关闭与数据库的连接
                    case 3114: //未连接到Oracle数据库
                        return null;
                }
            }
            return dataError;
        }

        public DBALException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public DBALException(string message, DataException innerException) : base(message, innerException)
        {
        }
    }

    public class DBPrimaryKeyDuplicate : DBALException
    {
        public DBPrimaryKeyDuplicate(string message, DataException innerException) : base(message, innerException)
        {
        }
    }
}
