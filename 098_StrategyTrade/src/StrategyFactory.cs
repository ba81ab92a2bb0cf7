/*
 * Creates preset trade strategies by name and persists strategy workflows as XML written by one
 * shared DataContractSerializer. The records go to STRATEGY (one row per workflow, its
 * combination), STRATEGYDETAIL (one row per strategy), STRATEGYLOG and STRATEGYTEMPLATE through
 * pooled connections. PlaceWorkflow reads template XML with DeserializeWorkflow, numbers the
 * workflow and its strategies from a sequence row kept per AuthCode, inserts the rows and starts
 * the workflow; LoadWorkflows restarts the unfinished ones from their stored XML.
 * SaveDetailStrategy and SaveComboStrategy rewrite parameters and XML after a change, and
 * StopComboStrategy stamps finish times. A combination or detail number of -1 marks an unnumbered
 * workflow or strategy, and the save and stop methods skip those.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Database;
using Formula;
using StrategyTrade.Interfaces;
using System.Diagnostics;

namespace StrategyTrade
{
    public class StrategyFactory
    {
        /// <summary>
        /// Maps each preset name to a value typed object; CreateStrategy creates an instance only
        /// for values that are a Type.
        /// </summary>
        private static Dictionary<string, object> InnerStrategies = new Dictionary<string, object>();
        private static DataContractSerializer WorkflowSerializer;
        private static List<Type> SerializeTypes = new List<Type>();

        static StrategyFactory()
        {
            InnerStrategies["低买"] = typeof(LowBuyStrategy);
            InnerStrategies["追买"] = typeof(ChaseBuyStrategy);
            InnerStrategies["高卖"] = typeof(HighSellStrategy);
            InnerStrategies["追卖"] = typeof(ChaseSellStrategy);
            InnerStrategies["低买追买"] = typeof(LowBuyOrChaseBuyStrategy);
            InnerStrategies["追买追卖"] = typeof(ChaseBuyOrSellStrategy);
            InnerStrategies["低买高卖"] = typeof(LowBuyHighSellStrategy);
            InnerStrategies["追卖高卖"] = typeof(ChaseOrHighSellStrategy);
            InnerStrategies["移动买"] = typeof(MoveBuyStrategy);
            InnerStrategies["移动卖"] = typeof(MoveSellStrategy);
            InnerStrategies["括号单"] = typeof(BracketsStrategy);
            InnerStrategies["止损"] = typeof(StopLossStrategy);
            InnerStrategies["止盈"] = typeof(StopBenefitStrategy);

            SerializeTypes.Add(typeof(StrategyActivity));
            SerializeTypes.Add(typeof(StrategyWorkflow));
            // The serializer accepts StrategyActivity and StrategyWorkflow as known types, allows
            // up to 32767 objects per graph and ignores unknown extension data. It also preserves
            // object references, so shared objects and cycles are read back as the same instances.
            WorkflowSerializer = new DataContractSerializer(typeof(Workflow), SerializeTypes, 32767, true, true, null);
        }

        /// <summary>
        /// Empty; calling it makes the static constructor run, which fills the preset table and
        /// builds the serializer.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// The names of the preset strategies, as CreateStrategy takes them.
        /// </summary>
        public static IEnumerable<string> InnerStrategyNames
        {
            get { return InnerStrategies.Keys; }
        }

        /// <summary>
        /// A null type info or a blank name gives null. A name in the preset table gives a new
        /// instance of its type, made through the parameterless constructor, and any other name
        /// gives a plain TradeStrategy.
        /// </summary>
        public TradeStrategy CreateStrategy(StrategyTypeInfo sti)
        {
            if (sti == null || String.IsNullOrWhiteSpace(sti.Name))
            {
                return null;
            }
            TradeStrategy strategy = null;
            object value;
            if (InnerStrategies.TryGetValue(sti.Name, out value))
            {
                if (value is Type)
                {
                    strategy = Activator.CreateInstance((Type)value) as TradeStrategy;
                }
                else if (value is string)
                {
                }
            }
            else
            {
                strategy = new TradeStrategy();
            }
            return strategy;
        }

        /// <summary>
        /// Returns null when the workflow or its root is missing; otherwise it writes indented XML
        /// with a declaration into a string and drops repeated namespace declarations. Any
        /// exception is logged, traced and rethrown.
        /// </summary>
        public static string SerializeWorkflow(Workflow workflow)
        {
            if (workflow == null || workflow.Root == null)
            {
                return null;
            }
            try
            {
                StringBuilder builder = new StringBuilder();

                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                xws.NewLineOnAttributes = false;
                xws.ConformanceLevel = ConformanceLevel.Auto;
                xws.OmitXmlDeclaration = false;
                xws.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                using (XmlWriter xmlWriter = XmlWriter.Create(builder, xws))
                {
                    // Every read and write goes through the one static serializer while holding
                    // its lock.
                    lock (WorkflowSerializer)
                    {
                        WorkflowSerializer.WriteObject(xmlWriter, workflow);
                    }
                }
                return builder.ToString();
            }
            catch (Exception ex)
            {
                StrategyTrade.StrategyTradeCenter.LogHelper.LogErrMsg(ex, "策略序列化发生异常，原因：{0}", ex.Message);
                Trace.WriteLine(String.Format("策略序列化发生异常，原因：{0}", ex.Message));
                throw (ex);
            }
        }

        public static Workflow DeserializeWorkflow(string xml, bool asTemplate, string authCode, AccountBase account, string stkId, FormulaDataContext dataContext, object invokeControl = null)
        {
            if (String.IsNullOrWhiteSpace(xml))
            {
                return null;
            }
            Workflow workflow = null;
            lock (WorkflowSerializer)
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    // The string is turned into UTF-8 bytes for the reader; if the root object is
                    // not a Workflow, the result is null.
                    workflow = WorkflowSerializer.ReadObject(ms) as Workflow;
                }
            }
            if (workflow != null && workflow.Root != null)
            {
                // A template gets -1 numbers for the workflow and, below, for each strategy, so it
                // counts as unnumbered until PlaceWorkflow numbers it; until then the save and
                // stop methods ignore it.
                if (asTemplate)
                {
                    workflow.SequenceNo = -1;
                }
                workflow.AuthCode = authCode;
                // With no account, the account id is -1.
                workflow.AcctId = (account == null ? -1 : account.InternalAcctId);
                // Each strategy under the root gets the account, auth code, symbol, data context
                // and invoke control before Initialize is called, so all of them are set when
                // Initialize runs.
                foreach (StrategyActivity activity in workflow.Root.EnumChildActivity<StrategyActivity>())
                {
                    TradeStrategy strategy = activity.Strategy;

                    if (strategy != null)
                    {
                        if (asTemplate)
                        {
                            strategy.ComboNo = -1;
                            strategy.DetailNo = -1;
                        }
                        if (strategy.TypeInfo != null)
                        {
                            strategy.TypeInfo.Account = account;
                        }
                        strategy.AcctId = (account == null ? -1 : account.InternalAcctId);
                        strategy.Account = account;
                        strategy.AuthCode = authCode;
                        strategy.StkID = stkId;
                        strategy.SetDataContext(dataContext);
                        strategy.InvokeControl = invokeControl;

                        strategy.Initialize();
                    }
                }
            }

            return workflow;
        }

        /// <summary>
        /// Places a workflow (template XML) on a symbol for an account: it is read as a new
        /// workflow, numbered from StrategyTradeSequance, saved as a Strategy row with one
        /// StrategyDetail row per strategy, and started without waiting.
        /// </summary>
        public static Workflow PlaceWorkflow(string xml, string authCode, AccountBase account, string stkId, FormulaDataContext dataContext, object invokeControl = null)
        {
            Workflow workflow = DeserializeWorkflow(xml, true, authCode, account, stkId, dataContext, invokeControl);
            if (workflow == null || workflow.Root == null)
            {
                return null;
            }
            workflow.StkId = stkId;
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                // One sequence row per auth code holds the last combination and detail numbers
                // used; it is created when missing.
                STRATEGYTRADESEQUANCE seq = STRATEGYTRADESEQUANCE.Records.FirstOrDefault(x => x.AuthCode == authCode);
                if (seq == null)
                {
                    seq = new STRATEGYTRADESEQUANCE { AuthCode = authCode };
                    seq.Insert();
                }
                // Numbers are pre-incremented: a sequence at combination 4 and detail 10, with two
                // strategies, gives the workflow 5 and the strategies 11 and 12, and the row is
                // saved holding 5 and 12. Detail numbers run across all combinations of an auth
                // code, so AuthCode and DetailNo alone identify a detail row, as the lookups below
                // use.
                workflow.SequenceNo = ++seq.ComboStrategySequance;
                foreach (StrategyActivity activity in workflow.Root.EnumChildActivity<StrategyActivity>())
                {
                    TradeStrategy strategy = activity.Strategy;
                    // Its parameters take effect (the trigger's side: 止盈 and 追买 above it).
                    strategy.OnSetParameters();
                    strategy.ComboNo = workflow.SequenceNo;
                    strategy.DetailNo = ++seq.DetailStrategySequance;
                    // Parameters are stored as Name=Value pairs, each ended by ^; for example two
                    // parameters give "Price=10.5^Qty=100^".
                    new STRATEGYDETAIL
                    {
                        AuthCode = authCode,
                        DetailNo = strategy.DetailNo,
                        ComboNo = strategy.ComboNo,
                        Name = strategy.Name,
                        CreatedTime = StrategyTradeCenter.DateTimeHelper.Now,
                        Parameters = string.Concat(strategy.Parameters.Select(x => x.Name + "=" + x.Value + "^"))
                    }.Insert();
                }
                // The sequence row is saved before the workflow row is inserted, and the workflow
                // is serialized only after its strategies have been numbered.
                seq.Update();
                new STRATEGY
                {
                    AuthCode = authCode,
                    ComboNo = workflow.SequenceNo,
                    StkId = stkId,
                    AcctId = workflow.AcctId,
                    CreatedTime = StrategyTradeCenter.DateTimeHelper.Now,
                    XML = SerializeWorkflow(workflow)
                }.Insert();
            }
            workflow.Start(false);
            return workflow;
        }

        /// <summary>
        /// The user's unfinished workflows on a symbol (Strategy rows without a finish time), read
        /// back from their XML with their own numbers for the account each was placed for, and
        /// started without waiting; the combinations in except (already running here) are left.
        /// </summary>
        public static List<Workflow> LoadWorkflows(string authCode, string stkId, Func<long, AccountBase> account, FormulaDataContext dataContext, object invokeControl = null, ICollection<long> except = null)
        {
            List<STRATEGY> rows;
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                // A finish time at or before DateTime.MinValue marks an unfinished workflow;
                // StopComboStrategy sets the current time there, which leaves the workflow out of
                // later loads. Rows come in combination-number order.
                rows = STRATEGY.Records.Where(x => x.AuthCode == authCode && x.StkId == stkId && x.FinishiedTime <= DateTime.MinValue).OrderBy(x => x.ComboNo).ToList();
            }
            List<Workflow> workflows = new List<Workflow>();
            // A null except skips nothing.
            foreach (STRATEGY row in rows.Where(x => except == null || !except.Contains(x.ComboNo)))
            {
                // The account delegate is called with each row's account id, and a row whose XML
                // gives no workflow or root is skipped.
                Workflow workflow = DeserializeWorkflow(row.XML, false, authCode, account(row.AcctId), stkId, dataContext, invokeControl);
                if (workflow == null || workflow.Root == null)
                    continue;
                // The row's combination number replaces whatever number the XML carried.
                workflow.SequenceNo = row.ComboNo;
                workflow.StkId = stkId;
                workflow.Start(false);
                workflows.Add(workflow);
            }
            return workflows;
        }

        /// <summary>
        /// Saves a placed workflow as the user's template under a name, for the type of its
        /// symbol; a template of the same name and type is replaced. Placing the template numbers
        /// it anew (DeserializeWorkflow as a template).
        /// </summary>
        public static STRATEGYTEMPLATE SaveTemplate(Workflow workflow, string name, string description = null)
        {
            // A null workflow or root gives null XML, so the method returns null here, before the
            // symbol lookup.
            string xml = SerializeWorkflow(workflow);
            if (string.IsNullOrWhiteSpace(xml) || string.IsNullOrWhiteSpace(name))
            {
                return null;
            }
            // An unknown symbol is stored with SymbolType 0.
            SymbolInfoBase symbol = StrategyTradeCenter.Quotation.GetSymbol(workflow.StkId);
            STRATEGYTEMPLATE template = new STRATEGYTEMPLATE
            {
                AuthCode = workflow.AuthCode,
                SymbolType = symbol == null ? 0 : (int)symbol.SymbolType,
                Name = name.Trim(),
                CreatedTime = StrategyTradeCenter.DateTimeHelper.Now,
                Xml = xml,
                Description = description
            };
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                // AuthCode, SymbolType and the trimmed Name together identify a template: a
                // matching row is updated, otherwise a new one is inserted.
                if (STRATEGYTEMPLATE.Records.Any(x => x.AuthCode == template.AuthCode && x.SymbolType == template.SymbolType && x.Name == template.Name))
                    template.Update();
                else
                    template.Insert();
            }
            return template;
        }

        /// <summary>
        /// Does nothing for a null or unnumbered (-1) strategy. Otherwise it rewrites the detail
        /// row's parameters, logs the change, and then rewrites the workflow's XML through
        /// SaveComboStrategy.
        /// </summary>
        public static void SaveDetailStrategy(TradeStrategy strategy, Workflow workflow)
        {
            if (strategy == null || strategy.ComboNo < 0 || strategy.DetailNo < 0)
            {
                return;
            }
            try
            {
                using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
                {
                    STRATEGYDETAIL detail = STRATEGYDETAIL.Records.FirstOrDefault(x => x.AuthCode == strategy.AuthCode && x.DetailNo == strategy.DetailNo);
                    // sb builds the stored form (Name=Value^, as PlaceWorkflow writes it); builder
                    // builds the log text from each parameter's Title, with the pairs separated by
                    // full-width commas.
                    StringBuilder sb = new StringBuilder();
                    StringBuilder builder = new StringBuilder();

                    foreach (Formula.ScriptParameter item in strategy.Parameters)
                    {
                        sb.Append(item.Name + "=" + item.Value + "^");
                        builder.Append(item.Title + "=" + item.Value + "，");
                    }
                    // Only an existing detail row is updated and logged; when the row is missing
                    // nothing is written for it, but the workflow XML below is still rewritten.
                    if (detail != null)
                    {
                        STRATEGYDETAIL.Records.Where(x => x.AuthCode == strategy.AuthCode && x.DetailNo == strategy.DetailNo)
                            .Set(x => x.Parameters, sb.ToString()).Update();
                        // Log rows written here have Category 0 and Level 1, and their content
                        // holds the readable parameter list.
                        new STRATEGYLOG
                        {
                            AuthCode = strategy.AuthCode,
                            ComboNo = strategy.ComboNo,
                            DetailNo = strategy.DetailNo,
                            OccurTime = StrategyTradeCenter.DateTimeHelper.Now,
                            Category = 0,
                            Level = 1,
                            Content = string.Format("修改参数：{0}", builder.ToString())
                        }.Insert();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, traced and rethrown, so SaveComboStrategy is not reached
                // after a failure.
                StrategyTradeCenter.LogHelper.LogErrMsg(ex, "保存策略[{0}]信息发生异常，原因：{1}", strategy.Name, ex.Message);
                Trace.WriteLine(String.Format("保存策略[{0}]信息发生异常，原因：{1}", strategy.Name, ex.Message));
                throw (ex);
            }
            StrategyFactory.SaveComboStrategy(workflow);
        }

        /// <summary>
        /// For each strategy activity under the activity, sets status 2 and the current finish time
        /// on its detail row and adds a log row; strategies that are unnumbered or have no detail
        /// row are skipped.
        /// </summary>
        public static void StopDetailStrategy(Activity activity)
        {
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                foreach (StrategyActivity sa in activity.EnumChildActivity<StrategyActivity>())
                {
                    TradeStrategy strategy = sa.Strategy;

                    if (strategy != null && strategy.ComboNo >= 0 && strategy.DetailNo >= 0)
                    {
                        try
                        {
                            STRATEGYDETAIL detail = STRATEGYDETAIL.Records.FirstOrDefault(x => x.AuthCode == strategy.AuthCode && x.DetailNo == strategy.DetailNo);

                            if (detail != null)
                            {
                                STRATEGYDETAIL.Records.Where(x => x.AuthCode == strategy.AuthCode && x.DetailNo == strategy.DetailNo)
                                    .Set(x => x.Status, 2).Set(x => x.FinishiedTime, StrategyTradeCenter.DateTimeHelper.Now).Update();
                                new STRATEGYLOG
                                {
                                    AuthCode = strategy.AuthCode,
                                    ComboNo = strategy.ComboNo,
                                    DetailNo = detail.DetailNo,
                                    OccurTime = StrategyTradeCenter.DateTimeHelper.Now,
                                    Category = 0,
                                    Level = 1,
                                    Content = string.Format("{0}", "终止")
                                }.Insert();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one strategy is logged and traced but not rethrown, so
                            // the remaining strategies are still stopped.
                            StrategyTradeCenter.LogHelper.LogErrMsg(ex, "终止策略[{0}]发生异常，原因：{1}", strategy.Name, ex.Message);
                            Trace.WriteLine(String.Format("终止策略[{0}]发生异常，原因：{1}", strategy.Name, ex.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skips unnumbered workflows; otherwise it stamps the finish time on the combination row,
        /// which keeps LoadWorkflows from loading it again, and then stops its strategies, with
        /// StopDetailStrategy taking its own pooled connection inside this one.
        /// </summary>
        public static void StopComboStrategy(Workflow workflow)
        {
            if (workflow == null || workflow.Root == null || workflow.SequenceNo < 0)
            {
                return;
            }
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                STRATEGY.Records.Where(x => x.AuthCode == workflow.AuthCode && x.ComboNo == workflow.SequenceNo)
                    .Set(x => x.FinishiedTime, StrategyTradeCenter.DateTimeHelper.Now).Update();
                StopDetailStrategy(workflow.Root);
            }
        }

        /// <summary>
        /// Rewrites only the stored XML of a numbered workflow's combination row, found by AuthCode
        /// and SequenceNo; nothing is written when serialization gives null or blank XML.
        /// </summary>
        public static void SaveComboStrategy(Workflow workflow)
        {
            if (workflow == null || workflow.Root == null || workflow.SequenceNo < 0)
            {
                return;
            }
            string xml = SerializeWorkflow(workflow);
            if (string.IsNullOrWhiteSpace(xml))
            {
                return;
            }
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                STRATEGY.Records.Where(x => x.AuthCode == workflow.AuthCode && x.ComboNo == workflow.SequenceNo)
                    .Set(x => x.XML, xml).Update();
            }
        }
    }
}
