/*
 * Builds a process-wide cache of technical indicators from two server queries, offers copy helpers
 * for indicators and their parameters, and compares category versions across the server and two
 * local databases. On first access, or whenever the cache is empty, the indicator list is filled
 * in two steps: the group query first creates one indicator per distinct name, then the formula
 * query attaches each formula to the indicator with the same name. VersionControlHelper is a
 * singleton: Initialize must run before Instance is used, and its constructor reads the server
 * versions once. The IsServerCategoryNeedUpdate/UpdateServerCategoryVersion pair works on the
 * system database against those cached server versions. The
 * IsLocalCategoryNeedUpdate/UpdateLocalCategoryVersion pair works on the user database against a
 * version the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo.DBModels;
using Protocol;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 技术指标
    /// </summary>
    public class TechIndicator : NotifyObjectBase
    {
        /// <summary>
        /// 所有结构数列
        /// </summary>
        private static ObservableCollection<TechIndicator> _TechIndicators;

        /// <summary>
        /// 所有结构数列（只读）
        /// </summary>
        public static IEnumerable<TechIndicator> TechIndicators
        {
            // An empty collection counts as not loaded, so if the server returned nothing the next
            // read sends both queries again.
            get
            {
                if (_TechIndicators == null || _TechIndicators.Count == 0)
                {
                    _TechIndicators = new ObservableCollection<TechIndicator>();
                    // With no request center the new empty collection is returned, and the
                    // following read tries again.
                    if (RequestCenter.ReqCenter != null)
                    {
                        //---查询公式组代码
                        QRYTechIndicatorREQ groupReq = new QRYTechIndicatorREQ();
                        QRYTechIndicatorANS groupAns = null;
                        try
                        {
                            // The `as` cast also yields null when the reply is of another type,
                            // which is handled the same way as a failed request.
                            groupAns = RequestCenter.ReqCenter.Request(groupReq, Connection.Timeout.Short) as QRYTechIndicatorANS;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogDebugMsg("查询技术分析公式组失败：{0}", ex.Message);
                        }
                        if (groupAns != null)
                        {
                            foreach (var item in groupAns.IndicatorGroupGroup.Items)
                            {
                                if (item == null)
                                    continue;
                                // Group names are kept unique: the first item with a given name
                                // wins, and later items with that name, even with a different
                                // IndicatorType, are ignored.
                                if (_TechIndicators.Count(oo => oo.IndicatorName == item.IndicatorName) == 0)
                                {
                                    TechIndicator indicator = new TechIndicator()
                                    {
                                        IndicatorName = item.IndicatorName,
                                        IndicatorType = item.IndicatorType
                                    };
                                    _TechIndicators.Add(indicator);
                                }
                            }
                        }
                        //---查询所有公式
                        QRYTechIndicatorFormulaREQ formulaReq = new QRYTechIndicatorFormulaREQ();
                        formulaReq.ActionFlag = '1';
                        QRYTechIndicatorFormulaANS formulaAns = null;
                        try
                        {
                            formulaAns = RequestCenter.ReqCenter.Request(formulaReq, Connection.Timeout.Short) as QRYTechIndicatorFormulaANS;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogDebugMsg("查询技术分析公式失败：{0}", ex.Message);
                        }
                        if (formulaAns != null)
                        {
                            foreach (var item in formulaAns.TechIndicatorFormulaGroup.Items)
                            {
                                if (item == null)
                                    continue;
                                if (_TechIndicators.Count(oo => oo.IndicatorName == item.IndicatorName) == 1)
                                {
                                    // Each formula gets its own parameter list. If its parameter
                                    // group is null, the formula ends up with an empty Parameters
                                    // collection.
                                    List<TechIndicatorParameter> paraList = new List<TechIndicatorParameter>();
                                    if (item.TechIndicatorParameterGroup != null)
                                    {
                                        foreach (var p in item.TechIndicatorParameterGroup.Items)
                                        {
                                            if (p == null)
                                                continue;
                                            // Parameters that come from the server are marked as
                                            // neither user-defined nor modifiable.
                                            paraList.Add(new TechIndicatorParameter
                                            {
                                                IsAllowModify = false,
                                                IsUser = false,
                                                MaxParameter = p.MaxParameter,
                                                MinParameter = p.MinParameter,
                                                ParameterDefault = p.ParameterDefault,
                                                ParameterId = p.ParameterId,
                                                ParameterName = p.ParameterName
                                            });
                                        }
                                    }
                                    // First cannot throw here because the check above has just
                                    // found exactly one indicator with this name.
                                    _TechIndicators.First(o => o.IndicatorName == item.IndicatorName).
                                        Formulas.Add(new TechIndicatorFormula
                                        {
                                            FormulaDesc = item.formulaDesc,
                                            FormulaName = item.formulaName,
                                            FormulaId = item.formulaId,
                                            FormulaScript = item.FormulaScript,
                                            IsAllowModify = false,
                                            IsUser = false,
                                            LineDrawMethod = item.lineDrawMethod,
                                            MasterMap = item.MasterMap,
                                            Memo = item.memo,
                                            PasswordFlag = item.PasswordFlag,
                                            Parameters = new ObservableCollection<TechIndicatorParameter>(paraList)
                                        });
                                }
                            }
                        }
                    }
                }
                // The cached collection instance itself is returned, so every caller sees the same
                // objects.
                return _TechIndicators;
            }
        }

        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName { get; set; }

        /// <summary>
        /// 指标类型
        /// </summary>
        public int IndicatorType { get; set; }

        /// <summary>
        /// 公式队列
        /// </summary>
        public ObservableCollection<TechIndicatorFormula> Formulas { get; set; }

        /// <summary>
        /// 实例化技术指标
        /// </summary>
        public TechIndicator()
        {
            // Formulas starts out non-null so the loader can add to it directly.
            this.Formulas = new ObservableCollection<TechIndicatorFormula>();
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        public TechIndicator Clone()
        {
            // MemberwiseClone copies IndicatorName and IndicatorType but shares the Formulas
            // collection. That collection is replaced below so that adding to or removing from the
            // copy's list leaves the original's list unchanged.
            TechIndicator n = MemberwiseClone() as TechIndicator;
            //复制公式参数
            ObservableCollection<TechIndicatorFormula> newFormulas = new ObservableCollection<TechIndicatorFormula>();
            foreach (TechIndicatorFormula formula in n.Formulas)
            {
                newFormulas.Add(formula.Clone());
            }
            n.Formulas = newFormulas;
            return n;
        }
    }

    /// <summary>
    /// 结构参数
    /// </summary>
    public class TechIndicatorParameter
    {
        /// <summary>
        /// 参数ID
        /// </summary>
        public int ParameterId { get; set; }

        /// <summary>
        /// 参数名称
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// 最小参数
        /// </summary>
        public double MinParameter { get; set; }

        /// <summary>
        /// 最大参数
        /// </summary>
        public double MaxParameter { get; set; }

        /// <summary>
        /// 默认参数
        /// </summary>
        public double ParameterDefault { get; set; }

        /// <summary>
        /// 是否是用户自定义
        /// </summary>
        public bool IsUser { get; set; }

        /// <summary>
        /// 是否允许修改
        /// </summary>
        public bool IsAllowModify { get; set; }

        /// <summary>
        /// 深拷贝
        /// </summary>
        public TechIndicatorParameter Clone()
        {
            // All properties here are value types or strings, so this memberwise copy shares no
            // mutable state with the source.
            return this.MemberwiseClone() as TechIndicatorParameter;
        }
    }

    /// <summary>
    /// 版本控制辅助类
    /// </summary>
    public class VersionControlHelper
    {
        /// <summary>
        /// 保存服务器上所有类型目录的版本
        /// </summary>
        private readonly Dictionary<string, string> ServerVersions = new Dictionary<string, string>();

        /// <summary>
        /// The constructor is private, so only Initialize creates instances. Any exception is
        /// swallowed and leaves ServerVersions empty or partly filled. A repeated CategoryName
        /// makes Add throw, which keeps only the entries added before it. A category missing from
        /// the dictionary is later reported as needing an update.
        /// </summary>
        private VersionControlHelper()
        {
            try
            {
                //向服务器请求所有版本信息
                var ans = Connection.ConnectionHelper.Request<QRYVersionControlANS>(
                    Connection.ConnectionCenter.ConnCenter,
                    NorraBex.Service.ConstService.Query,
                    new QRYVersionControlREQ(), Connection.Timeout.Short);
                if (ans != null && ans.GROUPVersionControlGroup != null)
                {
                    foreach (var item in ans.GROUPVersionControlGroup)
                    {
                        //将每个版本信息存放到缓存中
                        ServerVersions.Add(item.CategoryName, item.Version);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 服务器端工作空间是否需要更新
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public bool IsServerCategoryNeedUpdate(string categoryName)
        {
            // Throws ArgumentException with the parameter name as its message for null, empty or
            // whitespace input.
            if (string.IsNullOrWhiteSpace(categoryName))
            {
                throw new ArgumentException("categoryName");
            }
            bool isNeedUpdate = false;
            using (GlobalContext.SystemDB.GetConnection())
            {
                //到数据库中查找是否存在符合该条件的记录
                VERSIONCONTROL record = VERSIONCONTROL.Records.FirstOrDefault(x => x.CategoryName == categoryName);
                // Three cases decide the result. With no local row, it returns true. With a row
                // but no server entry, it returns true. With both, it compares them, for example a
                // local "3" against a server "4" gives true, and "4" against "4" gives false. The
                // comparison is exact string equality, so "4" and "4.0" also count as different.
                if (record != null)
                {
                    string serverVersion;
                    if (ServerVersions.TryGetValue(categoryName, out serverVersion))
                    {
                        //如果与服务器上的版本不同，则认为需要更新
                        isNeedUpdate = record.Version != serverVersion;
                    }
                    else
                    {
                        isNeedUpdate = true;
                    }
                }
                else
                {
                    //如果不存在，则认为该条记录需要更新
                    isNeedUpdate = true;
                }
            }
            return isNeedUpdate;
        }

        /// <summary>
        /// 更新本地类型目录的版本
        /// </summary>
        /// <param name="categoryName">目录类型名</param>
        public void UpdateServerCategoryVersion(string categoryName)
        {
            if (string.IsNullOrWhiteSpace(categoryName))
            {
                throw new ArgumentException("categoryName");
            }
            string version;
            // If the server reported no version for this category, nothing is written, and
            // IsServerCategoryNeedUpdate keeps returning true for it.
            if (!ServerVersions.TryGetValue(categoryName, out version))
                return;
            //将服务器上的目录版本保存到本地数据库
            using (GlobalContext.SystemDB.GetConnection())
            {
                // BLToolkit upsert: the first lambda is the row inserted when no row matches, the
                // second sets Version on an existing row, and the third gives the key that is
                // matched, which is CategoryName.
                VERSIONCONTROL.Records.InsertOrUpdate(
                    () => new VERSIONCONTROL
                    {
                        CategoryName = categoryName,
                        Version = version
                    },
                    x => new VERSIONCONTROL
                    {
                        Version = version
                    }, () => new VERSIONCONTROL
                    {
                        CategoryName = categoryName
                    });
            }
        }

        /// <summary>
        /// 本地工作空间是否需要更新
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool IsLocalCategoryNeedUpdate(string categoryName, string version)
        {
            // Unlike the server variant, the version to compare against comes from the caller, so
            // both arguments are required.
            if (string.IsNullOrWhiteSpace(categoryName))
            {
                throw new ArgumentException("categoryName");
            }
            if (string.IsNullOrWhiteSpace(version))
            {
                throw new ArgumentException("version");
            }
            bool isNeedUpdate = false;
            // Reads the user database rather than the system database, so these versions are kept
            // separately for each user context.
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                //到数据库中查找是否存在符合该条件的记录
                LOCALVERSIONCONTROL record = LOCALVERSIONCONTROL.Records.FirstOrDefault(x => x.CategoryName == categoryName);
                // Exact string comparison with the caller's version. A missing row also returns
                // true, so the first call for any category asks for an update.
                if (record != null)
                {
                    //如果与指定的版本不同，则认为需要更新
                    isNeedUpdate = record.Version != version;
                }
                else
                {
                    //如果不存在，则认为该条记录需要更新
                    isNeedUpdate = true;
                }
            }
            return isNeedUpdate;
        }

        /// <summary>
        /// 更新本地类型目录的版本
        /// </summary>
        /// <param name="categoryName">目录类型名</param>
        /// <param name="version">版本号</param>
        public void UpdateLocalCategoryVersion(string categoryName, string version)
        {
            if (string.IsNullOrWhiteSpace(categoryName))
            {
                throw new ArgumentException("categoryName");
            }
            if (string.IsNullOrWhiteSpace(version))
            {
                throw new ArgumentException("version");
            }
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                // Same upsert as the server variant, but it writes the caller-supplied version
                // into LOCALVERSIONCONTROL in the user database.
                LOCALVERSIONCONTROL.Records.InsertOrUpdate(
                    () => new LOCALVERSIONCONTROL
                    {
                        CategoryName = categoryName,
                        Version = version
                    },
                    x => new LOCALVERSIONCONTROL
                    {
                        Version = version
                    }, () => new LOCALVERSIONCONTROL
                    {
                        CategoryName = categoryName
                    });
            }
        }

        #region 帮助类成员
        /// <summary>
        /// Instance stays null until Initialize is called, and it is set back to null by
        /// Uninitialize.
        /// </summary>
        public static VersionControlHelper Instance { get; private set; }

        public static void Initialize()
        {
            // Clearing the old instance first means that calling Initialize again builds a new
            // instance, which queries the server versions again.
            Uninitialize();
            Instance = new VersionControlHelper();
        }

        public static void Uninitialize()
        {
            if (Instance != null)
            {
                // Dispose has no body, so the only effect here is clearing Instance.
                Instance.Dispose();
                Instance = null;
            }
        }

        private void Dispose()
        {

        }
        #endregion
    }
}
