/*
 * Loads the server's table of named constants once into a static, sorted list and answers lookups
 * against it. InitGlobalConst asks the version helper whether the "GlobalConst" category changed
 * on the server. If it did, it fetches the full set, rewrites the local GLOBALCONST table and
 * marks the version current; otherwise it rebuilds the list from that local table. The static
 * lookups then translate between an entry's interior id and its display name within one constant
 * name, and they depend on InitGlobalConst having filled the list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BLToolkit.Data;
using BLToolkit.Data.Linq;
using QUABETRO;
using Cubic.Connection;
using Cubic.GlobalInfo.DBModels;

namespace Cubic.GlobalInfo
{
    public class GlobalConst : QuadeRia.Common.NotifyObjectBase
    {
        /// <summary>
        /// Shared cache for all lookups, ordered by ConstName then SortSerial. It stays null until
        /// InitGlobalConst succeeds, and the lookups read it without a null check, so every lookup
        /// except a blank-name GetGlobalConstDataList call throws before then.
        /// </summary>
        private static List<GlobalConst> GlobalConstDatas;

        public string ConstName { get; private set; }
        public string InteriorId { get; private set; }
        public string DisplayName { get; private set; }
        public string Memo { get; private set; }
        public int SortSerial { get; private set; }

        /// <summary>
        /// 获取服务器的常量数据
        /// </summary>
        public static bool InitGlobalConst()
        {
            // A second call does nothing: once the list exists it is not reloaded in this process,
            // even if the server version changes later.
            if (GlobalConstDatas != null)
            {
                return true;
            }

            using (var sysConn = GlobalContext.SystemDB.GetConnection())
            {
                // Runs the table's Initialize under an open system connection, before either
                // branch reads or writes GLOBALCONST records.
                DBModels.GLOBALCONST.Initialize();
            }

            List<GlobalConst> gcs = new List<GlobalConst>();
            bool isServerUpdateGlobalConst = VersionControlHelper.Instance.IsServerCategoryNeedUpdate("GlobalConst");
            if (isServerUpdateGlobalConst)
            {
                Protocol.QRYGlobalConstANS ans = RequestCenter.ReqCenter.Request<Protocol.QRYGlobalConstANS>(
                    new Protocol.QRYGlobalConstREQ());
                // A missing answer or group aborts before the local table is touched, so the
                // stored rows and the stored version stay as they were.
                if (ans == null || ans.GROUPGlobalConstGroup == null)
                {
                    throw new Exception("常量数据查询结果不能为空！");
                }
                using (var db = GlobalContext.SystemDB.GetConnection())
                {

                    // Deleting all rows and then inserting each one inside a single transaction
                    // replaces the local copy wholesale. The same loop fills gcs, so the in-memory
                    // list matches the rows written.
                    db.BeginTransaction();
                    DBModels.GLOBALCONST.Records.Delete();

                    foreach (var item in ans.GROUPGlobalConstGroup)
                    {
                        gcs.Add(new GlobalConst()
                            {
                                DisplayName = item.constDisplayName,
                                InteriorId = item.interiorId,
                                ConstName = item.globalConst,
                                Memo = item.memo,
                                SortSerial = item.sortSerial
                            });
                        var row = new DBModels.GLOBALCONST()
                        {
                            DisplayName = item.constDisplayName,
                            InteriorId = item.interiorId,
                            ConstName = item.globalConst,
                            Memo = item.memo,
                            SortSerial = item.sortSerial
                        };
                        row.Insert();
                    }
                    db.CommitTransaction();
                }
                // Recorded only after the commit. If anything above throws, the version stays
                // stale and the next InitGlobalConst call fetches from the server again, because
                // the cache is still null.
                VersionControlHelper.Instance.UpdateServerCategoryVersion("GlobalConst");
            }
            else
            {
                using (var conn = GlobalContext.SystemDB.GetConnection())
                {
                    foreach (var item in (DBModels.GLOBALCONST.Records).ToList())
                    {
                        gcs.Add(new GlobalConst()
                            {
                                DisplayName = item.DisplayName,
                                InteriorId = item.InteriorId,
                                ConstName = item.ConstName,
                                Memo = item.Memo,
                                SortSerial = item.SortSerial
                            });
                    }
                }
            }

            // Sorting by ConstName then SortSerial puts every per-name subset in SortSerial order.
            // For example, rows (Side,2), (Dir,1), (Side,1) become (Dir,1), (Side,1), (Side,2).
            GlobalConstDatas = new List<GlobalConst>(gcs.OrderBy(x => x.ConstName).ThenBy(x => x.SortSerial));
            // Every path that completes returns true; failures surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// 空的特殊情况
        /// </summary>
        public static GlobalConst GetBlankGlobalConst()
        {
            // Returns a new placeholder on each call. Its empty fields make ToString yield an
            // empty string, and its SortSerial is -1.
            return new GlobalConst()
            {
                ConstName = string.Empty,
                DisplayName = string.Empty,
                InteriorId = string.Empty,
                Memo = string.Empty,
                SortSerial = -1
            };
        }

        /// <summary>
        /// 根据常量名称获取对应的常量的列表
        /// </summary>
        public static List<GlobalConst> GetGlobalConstDataList(string constName)
        {
            // A null, empty or blank name returns an empty list without reading the cache.
            // Otherwise names compare exactly and case-sensitively, and the result is a new list
            // in SortSerial order that callers may change without affecting the cache.
            if (!string.IsNullOrWhiteSpace(constName))
            {
                return GlobalConstDatas.Where(x => x.ConstName == constName).ToList();
            }
            return new List<GlobalConst>();
        }

        /// <summary>
        /// 根据常量名称和常量ID获取对应的常量记录
        /// </summary>
        public static GlobalConst GetGlobalConst(string constName, string interiorId)
        {
            // Returns null when no entry has both the name and the id; if there are duplicates,
            // the first in sorted order wins.
            return GlobalConstDatas.FirstOrDefault(x => x.ConstName == constName && x.InteriorId == interiorId);
        }

        /// <summary>
        /// 将常量ID转换为常量名称
        /// 如果ID不存在返回null
        /// </summary>
        public static string TransGlobalConstById(string constName, string interiorId)
        {
            var entry = GlobalConstDatas.FirstOrDefault(x => x.ConstName == constName && x.InteriorId == interiorId);            
            if (entry == null)
            {
                return null;
            }
            return entry.DisplayName;
        }

        /// <summary>
        /// 将常量名称转换为常量ID
        /// 主要用于输入框场景
        /// 如果名称不存在返回null
        /// </summary>
        public static string TransGlobalConstByDisplayName(string constName, string displayName)
        {
            // Reverse of TransGlobalConstById. If two entries under one name share a display name,
            // the one with the lower SortSerial supplies the id.
            var entry = GlobalConstDatas.FirstOrDefault(x => x.ConstName == constName && x.DisplayName == displayName);
            if (entry == null)
            {
                return null;
            }
            return entry.InteriorId;
        }

        /// <summary>
        /// 私有构造方法
        /// </summary>
        private GlobalConst()
        {

        }

        /// <summary>
        /// Joins id and name with a dash only when both have visible text: "1" and "Buy" give
        /// "1-Buy", while "1" with a null name gives just "1".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(InteriorId) && !string.IsNullOrWhiteSpace(DisplayName))
            {
                return string.Format("{0}-{1}", InteriorId, DisplayName);
            }
            else
            {
                return string.Format("{0}{1}", InteriorId, DisplayName);
            }
        }
    }
}
