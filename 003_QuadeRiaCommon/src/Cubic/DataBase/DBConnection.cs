/*
 * Shares one process-wide SQLite connection among callers and marks it as in use with a static
 * flag that other callers wait on. Callers set the connection string once, then call
 * GetUserConnection. It waits until the flag is clear, sets it, and hands back a wrapper only if
 * the shared connection is or becomes Open. Dispose on the wrapper clears the flag without closing
 * the connection. The query methods pass the held connection to SQLiteHelper, and CloseConnection
 * disposes the shared connection itself.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading;

/********************************
 * 説明
 *  ユーザー向けの操作なので、通常はクローズしない。
 *  代わりに、ロック中かをチェックします。
 * 使用方法
*     //スレッドセーフに接続オブジェクトを取得
 *      DBConnection conn = DBConnection.GetUserConnection();
 *      if (conn == null)
 *      {
 *          return null;
 *      }
 *      //挿入クエリを実行します
 *      conn.ExecuteNonQuery(query, null);
 *      //使用ロックを解除（必須）
 *      conn.Dispose();
 * ******************************/

namespace Cubic.DataBase
{
    /// <summary>
    /// The connection string can be applied only once, because IsUserFirst turns false after the
    /// first SetUserConnectionString call. Every instance wraps the single static UserConn.
    /// </summary>
    class DBConnection : IDisposable
    {
        //接続オブジェクトのホルダー
        private SQLiteConnection conn;

        //ユーザーのデフォルト接続オブジェクト
        private static readonly SQLiteConnection UserConn = new SQLiteConnection();
        //接続オブジェクトが使用中かどうかを示すロックフラグ
        private static bool IsUserLock = false;
        //接続オブジェクトを最初に設定する場合（文字列と初期化）
        private static bool IsUserFirst = true;

        /// <summary>
        /// ユーザの接続情報の設定
        /// </summary>
        /// <param name="connectionString">接続文字列</param>
        public static void SetUserConnectionString(string connectionString)
        {
            //接続オブジェクトが存在し、設定が最初の場合
            if (UserConn != null && IsUserFirst)
            {
                //接続情報を更新
                UserConn.ConnectionString = connectionString;
                //最初の設定フラグをクリア
                IsUserFirst = false;
            }
        }

        /// <summary>
        /// ユーザー接続を開く（接続を開く）
        /// </summary>
        public static void OpenUserConnection()
        {
            //ユーザー接続があり閉じている場合
            if (UserConn != null && UserConn.State != ConnectionState.Open)
            {
                //DBに接続する
                UserConn.Open();
            }
        }

        /// <summary>
        /// ユーザー向け接続オブジェクトを取得
        /// 
        /// ユーザー向けへの接続は、アプリケーションの終了まで、常に切断しない 
        /// ロックフラグを設定し、他のスレッドはロックが解除されるまで待機します。
        /// 使用後は必ずDisposeでロックを解除してください。
        /// </summary>
        /// <returns></returns>
        public static DBConnection GetUserConnection()
        {
            //結果の戻り値
            DBConnection retConn = null;
            //型オブジェクトを使用して、スレッドロックを設定します
            lock (typeof(DBConnection))
            {
                //ロックフラグがtrueの間は、解除されるまで待機する
                while (IsUserLock)
                {
                    //100ミリ秒待つ
                    Thread.Sleep(100);
                }
                //ロックフラグを設定する
                IsUserLock = true;
            }
            //接続を確立するカウントを作成
            int connectCnt = 0;
            // If any branch throws, for example when Open fails, the finally still runs with
            // retConn null and clears the flag. Without it, later callers would wait forever in
            // the sleep loop.
            try
            {
            //ユーザー接続情報スイッチ(一回しか実行されない)
            switch (UserConn.State)
            {
                // A broken connection is closed and reopened up to three times, sleeping 100 ms
                // after each attempt. For example, if it opens on the second try, connectCnt is 2
                // and the loop stops. If Open throws instead, the exception leaves the method.
                case ConnectionState.Broken:
                    //1つずつ増やしながら、DBに3回再接続
                    do
                    {
                        //接続情報のクローズ
                        UserConn.Close();
                        //データベースを開く
                        UserConn.Open();
                        //接続回数を増やす
                        connectCnt++;
                        //次回の接続の前にスリープ
                        Thread.Sleep(100);
                    } while (UserConn.State != ConnectionState.Open && connectCnt < 3);
                    //データベースの接続が成功しているかどうかをチェックします
                    if (UserConn.State == ConnectionState.Open)
                    {
                        //成功が戻り値を作成する接続情報を設定する
                        retConn = new DBConnection(UserConn);
                    }
                    else
                    {
                        //失敗nullのリターン値
                        retConn = null;
                    }
                    // retConn is either a wrapper or null here, and the finally block below acts
                    // on that.
                    break;
                // A closed connection goes through the same close, open and sleep cycle as a
                // broken one. Calling Close first on an already closed connection comes before
                // each Open.
                case ConnectionState.Closed:
                    //1つずつ増やしながら、DBに3回再接続
                    do
                    {
                        //接続情報のクローズ
                        UserConn.Close();
                        //データベースを開く
                        UserConn.Open();
                        //接続回数を増やす
                        connectCnt++;
                        //次回の接続の前にスリープ
                        Thread.Sleep(100);
                    } while (UserConn.State != ConnectionState.Open && connectCnt < 3);
                    //データベースの接続が成功しているかどうかをチェックします
                    if (UserConn.State == ConnectionState.Open)
                    {
                        //成功が戻り値を作成する接続情報を設定する
                        retConn = new DBConnection(UserConn);
                    }
                    else
                    {
                        //失敗nullのリターン値
                        retConn = null;
                    }
                    // On failure retConn stays null, so the finally block releases the flag for
                    // the next caller.
                    break;
                // For transitional states the method waits rather than reopening. It polls the
                // state five times and sleeps 100 ms each time it is not Open, which adds up to
                // about 500 ms at most.
                case ConnectionState.Connecting:
                case ConnectionState.Executing:
                case ConnectionState.Fetching:
                    // The loop always runs its five passes. The check after the loop, on the final
                    // state, decides what is returned.
                    for (connectCnt = 0; connectCnt < 5; connectCnt++)
                    {
                        //データベースの状態が開いている場合は接続に成功しました
                        if (UserConn.State == ConnectionState.Open)
                        {
                            //成功が戻り値を作成する接続情報を設定する
                            retConn = new DBConnection(UserConn);
                        }
                        else
                        {
                            //失敗100ミリ秒待つ
                            Thread.Sleep(100);
                        }
                    }
                    //データベースの接続が成功しているかどうかをチェックします
                    if (UserConn.State == ConnectionState.Open)
                    {
                        //成功が戻り値を作成する接続情報を設定する
                        retConn = new DBConnection(UserConn);
                    }
                    else
                    {
                        //失敗nullのリターン値
                        retConn = null;
                    }
                    // A connection still not Open after polling gives null.
                    break;
                // An already open connection is wrapped right away, with no retry or wait.
                case ConnectionState.Open:
                    //場合は正常に接続され、接続を返すだけ
                    retConn = new DBConnection(UserConn);
                    break;
                // Any other state value gives null, which also releases the flag.
                default:
                    //デフォルトnullのリターン値
                    retConn = null;
                    break;
            }
            }
            finally
            {
                //接続オブジェクトを返さない場合はロックフラグをクリア
                if (retConn == null)
                {
                    // The flag is cleared here only when no wrapper is handed out. When one is
                    // returned, the flag stays set until the caller's Dispose.
                    IsUserLock = false;
                }
            }
            //データベース接続オブジェクトを返す
            return retConn;
        }

        /// <summary>
        /// ユーザー向け接続の切断
        /// </summary>
        public static void CloseConnection()
        {
            //ユーザーの接続が空でない場合
            if (UserConn != null)
            {
                //データベース接続情報のクローズ
                UserConn.Dispose();
            }
        }

        /// <summary>
        /// 接続オブジェクトを保持する
        /// </summary>
        private DBConnection(SQLiteConnection conn)
        {
            // The wrapper keeps a reference to the shared connection. GetUserConnection is the
            // only caller, so this is always UserConn.
            this.conn = conn;
        }

        /// <summary>
        /// IDisposableインタフェース用の使用済みメソッド
        /// </summary>
        public void Dispose()
        {
            //使用している接続オブジェクトがユーザのデフォルトオブジェクト場合ロックフラグをクリア
            if (this.conn.Equals(UserConn))
            {
                // Only the flag is cleared and the connection stays open for the next
                // GetUserConnection caller. A second Dispose just clears the flag again.
                IsUserLock = false;
            }
        }

        /// <summary>
        /// DataSet用の結果を返す
        /// </summary>
        /// <param name="commandText">SQL文</param>
        /// <param name="paramList">? のパラメーター</param>
        /// <returns>DataSet</returns>
        public DataSet ExecuteDataSet(string commandText, object[] paramList)
        {
            // Runs the query on the shared connection, with paramList supplying the values for the
            // ? placeholders, and returns SQLiteHelper's DataSet.
            return SQLiteHelper.ExecuteDataSet(conn, commandText, paramList);
        }

        /// <summary>
        ///  結果と変更された行数を返し、行を返さない
        /// </summary>
        /// <param name="commandText">SQL文</param>
        /// <param name="paramList">? のパラメーター</param>
        /// <returns>行数</returns>
        public int ExecuteNonQuery(string commandText, object[] paramList)
        {
            // Runs a statement that returns no rows and passes on SQLiteHelper's affected-row
            // count.
            return SQLiteHelper.ExecuteNonQuery(conn, commandText, paramList);
        }

        /// <summary>
        /// 単一の取得結果用
        /// </summary>
        /// <param name="commandText">SQL文</param>
        /// <param name="paramList">? のパラメーター</param>
        /// <returns>結果の最初の行の最初の列のみ、他の列や行は無視されます</returns>
        public object ExecuteScalar(string commandText, object[] paramList)
        {
            // Returns whatever SQLiteHelper.ExecuteScalar yields for the same connection and
            // parameters.
            return SQLiteHelper.ExecuteScalar(conn, commandText, paramList);
        }
    }
}
