/*
 * Tests the BLToolkit-based database layer on a temporary SQLite file. A DBUpdater subclass
 * registers ordered schema steps, DBHelper creates a connection pool and brings the schema up to
 * date, and ModelBase records are inserted, updated and deleted through LINQ while a pool
 * connection is open. Each test gets its own file, which Dispose closes and deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BLToolkit.Data.Linq;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.Database
{
    /// <summary>
    /// Maps to the Lines table. AuthCode and Sequence together form the primary key, matching the
    /// CREATE step, so Update and InsertOrUpdate find a row by both values.
    /// </summary>
    [TableName(Name = "Lines")]
    public class LINE : ModelBase<LINE>
    {
        [PrimaryKey(0)] public string AuthCode { get; set; }
        [PrimaryKey(1)] public int Sequence { get; set; }
        public string Line { get; set; }
        public char Kind { get; set; }
    }

    public class LinesUpdater : DBUpdater
    {
        /// <summary>
        /// Registers this type's steps in the shared Actions and Versions tables. The steps run in
        /// the order added, so the ALTER needs the CREATE before it.
        /// </summary>
        static LinesUpdater()
        {
            Actions[typeof(LinesUpdater)] = new List<UpdateAction>();
            Versions[typeof(LinesUpdater)] = 0;
            AddUpdateAction(typeof(LinesUpdater), "CREATE TABLE Lines(AuthCode VARCHAR2(50) NOT NULL, Sequence int, Line VARCHAR2(500), primary key (AuthCode, Sequence));");
            AddUpdateAction(typeof(LinesUpdater), "alter table Lines add Kind tinyint;");
        }
    }

    // An older build of the same updater (same type name): it knew only the CREATE step.
    public static class OldBuild
    {
        /// <summary>
        /// Inside this class the nested name shadows the outer LinesUpdater, so typeof refers to
        /// the nested type, whose list holds only the CREATE step.
        /// </summary>
        public class LinesUpdater : DBUpdater
        {
            static LinesUpdater()
            {
                Actions[typeof(LinesUpdater)] = new List<UpdateAction>();
                Versions[typeof(LinesUpdater)] = 0;
                AddUpdateAction(typeof(LinesUpdater), "CREATE TABLE Lines(AuthCode VARCHAR2(50) NOT NULL, Sequence int, Line VARCHAR2(500), primary key (AuthCode, Sequence));");
            }
        }
    }

    public class DatabaseTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private DBConnectionPool pool;

        public void Dispose()
        {
            pool?.Dispose();
            File.Delete(file);
        }

        private List<LINE> Read()
        {
            // Records are queried while a pooled connection is held, and the list is materialised
            // before the using block closes it.
            using (pool.GetConnection())
                return LINE.Records.OrderBy(x => x.Sequence).ToList();
        }

        [Fact]
        public void LaterVersionRunsOnlyItsNewStepOnce()
        {
            // The old build creates the table without Kind. The first update must add only the
            // ALTER step, and the second must find nothing left to run, since running the ALTER
            // again would fail on the existing column.
            pool = DBHelper.CreateDBConnectionPool<OldBuild.LinesUpdater>(file);
            DBHelper.UpdateTableSchema<LinesUpdater>(pool);
            DBHelper.UpdateTableSchema<LinesUpdater>(pool);
            using (pool.GetConnection())
                new LINE { AuthCode = "A", Sequence = 1, Kind = 'U' }.Insert();
            Assert.Equal('U', Read().Single().Kind);
        }

        [Fact]
        public void InsertUpdateDeleteByCompositeKey()
        {
            pool = DBHelper.CreateDBConnectionPool<LinesUpdater>(file, 2);
            using (pool.GetConnection())
            {
                new LINE { AuthCode = "A", Sequence = 1, Line = "l1", Kind = 'U' }.Insert();
                LINE.Records.Insert(() => new LINE { AuthCode = "A", Sequence = 2, Line = "l2", Kind = 'D' });
                LINE.Records.Insert(() => new LINE { AuthCode = "B", Sequence = 1, Line = "b1" });

                // Only A1 has Kind 'U', so the set-based update touches one row and appends "!" to
                // its Line.
                Assert.Equal(1, LINE.Records.Where(x => x.AuthCode == "A" && x.Kind == 'U').Update(x => new LINE { Line = x.Line + "!" }));
                LINE.Records.Where(x => x.AuthCode == "A" && x.Sequence == 2).Set(x => x.Line, null).Update();
                var keys = new List<int> { 1 };
                // Deletes B1 through a list captured in the predicate.
                LINE.Records.Delete(x => x.AuthCode == "B" && keys.Contains(x.Sequence));
                var one = new LINE { AuthCode = "A", Sequence = 1, Line = "row", Kind = 'X' };
                // Replaces the whole A1 row by its key, so the "l1!" written above is overwritten
                // with "row" and Kind becomes 'X'.
                one.Update();

                // No C1 row exists yet, so the first call inserts it with "new". The second call
                // finds the key and applies the update, leaving "upd".
                Assert.Equal(1, LINE.Records.InsertOrUpdate(() => new LINE { AuthCode = "C", Sequence = 1, Line = "new" },
                    x => new LINE { Line = "upd" }, () => new LINE { AuthCode = "C", Sequence = 1 }));
                LINE.Records.InsertOrUpdate(() => new LINE { AuthCode = "C", Sequence = 1, Line = "new" },
                    x => new LINE { Line = "upd" }, () => new LINE { AuthCode = "C", Sequence = 1 });
            }
            // C1 was never given a Kind, so it reads back as '\0', which the Trim removes; this
            // yields "C1:upd".
            var rows = Read().Select(x => x.AuthCode + x.Sequence + ":" + (x.Line ?? "null") + x.Kind.ToString().Trim('\0'));
            Assert.Equal(new[] { "A1:rowX", "C1:upd", "A2:nullD" }, rows);
        }

        [Fact]
        public void UncommittedTransactionLeavesNoRow()
        {
            pool = DBHelper.CreateDBConnectionPool<LinesUpdater>(file);
            using (var conn = pool.GetConnection())
            {
                // The insert is visible inside the open transaction. The connection is then
                // disposed without a commit, so the row is gone when the table is read again.
                conn.BeginTransaction();
                new LINE { AuthCode = "A", Sequence = 1 }.Insert();
                Assert.Single(LINE.Records);
            }
            Assert.Empty(Read());
        }

        [Fact]
        public void CharFlagIsStoredAndReadAsOneCharacterText()
        {
            // Two updaters share one pool: the strategy-trade schema creates the file, and the
            // Lines table is then added to the same file.
            pool = DBHelper.CreateDBConnectionPool<global::StrategyTrade.EADBUpdater>(file);
            DBHelper.UpdateTableSchema<LinesUpdater>(pool);
            using (var conn = pool.GetConnection())
            {
                new global::StrategyTrade.STRATEGYTRADEINFO { AuthCode = "A", ComboNo = 1, DetailNo = 1, BSFlag = 'S', OCFlag = '1' }.Insert();
                // The flag comes back from a raw query as the one-letter string "S", and a LINQ
                // filter on the char value matches the same row.
                Assert.Equal("S", conn.SetCommand("SELECT BSFlag FROM StrategyTradeInfo").ExecuteScalar());
                Assert.Equal('1', global::StrategyTrade.STRATEGYTRADEINFO.Records.Where(x => x.BSFlag == 'S').ToList().Single().OCFlag);
                // In a tinyint column (Lines.Kind, as the order windows' flag columns) SQLite keeps a digit as its number.
                new LINE { AuthCode = "A", Sequence = 1, Kind = '5' }.Insert();
                Assert.Equal('5', LINE.Records.Where(x => x.Kind == '5').ToList().Single().Kind);
            }
        }
    }
}
