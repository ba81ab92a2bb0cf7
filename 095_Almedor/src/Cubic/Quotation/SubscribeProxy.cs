/*
 * Keeps a set of symbols subscribed for one fixed list of fields, and passes their change events
 * on to the Update, SimulateUpdate and Init delegates only when an event touches at least one
 * chosen field. The field list must be set first, by the constructor or by a field-taking
 * Subscribe overload. Each subscribe call records a message array per QuotationCode, registers the
 * proxy with each new symbol through AddSubscribe, groups the symbols by their market's connection
 * service, and sends one subscribe request per connection through ConnectionCenter. The
 * synchronous path waits for each response. The async path stores its response callback per
 * QuotationCode, so a response that arrives after UnSubscribe or after a newer subscribe for the
 * same code is ignored. UnSubscribe undoes the registration, and Dispose unsubscribes every held
 * symbol and drops the delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using System.Diagnostics;
using Cubic.Connection;
using QuadeRia.Common.Helpers;
using NorraBex;

namespace Cubic.Quotation
{
    /// <summary>
    /// 订阅代理
    /// </summary>
    public class SubscribeProxy : IDisposable
    {
        /// <summary>
        /// The field list that every subscription of this proxy uses. Once symbols are held and
        /// this list is non-empty, the field-taking overloads refuse to replace it.
        /// </summary>
        private ICollection<SymbolField> _Fields;
        /// <summary>
        /// Symbols this proxy has taken on. Symbols are added before the network request is
        /// answered, and Dispose sets this to null.
        /// </summary>
        private HashSet<SymbolBase> MySymbols = new HashSet<SymbolBase>();
        /// <summary>
        /// Keyed by QuotationCode. A key means this proxy holds that code. The value comes from
        /// QueryFieldMessage(_Fields) and is later passed to UpdateEventArgs and GetFields. Because
        /// the key is added before any request is sent, a second symbol with the same code is
        /// skipped.
        /// </summary>
        private Dictionary<string, string[]> SubscribeMessages = new Dictionary<string, string[]>();
        /// <summary>
        /// Holds the newest async response callback for each QuotationCode. UnSubscribe sets
        /// entries to null, so a pending response whose callback no longer matches its entry is
        /// discarded. Every access is guarded by the dictionary's SyncRoot.
        /// </summary>
        private Dictionary<string, Action<ResponseItem>> SubscribeAsyncCallbacks = new Dictionary<string, Action<ResponseItem>>();

        /// <summary>
        /// Raised from a symbol's Update event, but only when at least one updated field is marked
        /// in FieldMark.
        /// </summary>
        public Action<object, UpdateEventArgs> Update;

        /// <summary>
        /// Raised from a symbol's SimulateUpdate event, using the same field filter as Update.
        /// </summary>
        public Action<object, UpdateEventArgs> SimulateUpdate;

        /// <summary>
        /// 关联的商品订阅完毕的回调
        /// </summary>
        public Action<object, UpdateEventArgs> Init;

        /// <summary>
        /// 初始化一个订阅代理
        /// </summary>
        public SubscribeProxy(ICollection<SymbolField> fields = null)
            : base()
        {
            // With null fields, FieldMark and _Fields stay null. A later Subscribe without fields
            // then throws until a field-taking overload sets them.
            this.IsDisposed = false;
            if (fields != null)
            {
                // The mask is indexed by the numeric value of each SymbolField, so every value
                // must be below SymbolBase.FieldCount. For example, a field whose value is 3 sets
                // FieldMark[3] to true.
                this.FieldMark = new bool[SymbolBase.FieldCount];
                foreach (var item in fields)
                {
                    this.FieldMark[(uint)item] = true;
                }
                this._Fields = fields;
            }
        }

        /// <summary>
        /// 同步订阅单个商品
        /// </summary>
        public void Subscribe(SymbolBase symbol, ICollection<SymbolField> fields, Timeout timeout = Timeout.Short)
        {
            // A null symbol is ignored without error. Otherwise the call goes on as a one-element
            // batch.
            if (symbol == null) return;
            this.Subscribe(new SymbolBase[] { symbol }, fields, timeout);
        }

        /// <summary>
        /// 订阅单个商品
        /// </summary>
        public void SubscribeAsync(SymbolBase symbol, ICollection<SymbolField> fields, Action<SubscribeProxy> callback = null, Timeout timeout = Timeout.Short)
        {
            // A null symbol is ignored. The callback is passed on unchanged to the batch overload.
            if (symbol == null) return;
            this.SubscribeAsync(new SymbolBase[] { symbol }, fields, callback, timeout);
        }

        /// <summary>
        /// 同步订阅单个商品
        /// </summary>
        public void Subscribe(SymbolBase symbol, Timeout timeout = Timeout.Short)
        {
            // This overload relies on fields already being set; the batch overload throws if they
            // are not.
            if (symbol == null) return;
            this.Subscribe(new SymbolBase[] { symbol }, timeout);
        }

        /// <summary>
        /// 订阅单个商品
        /// 在使用完成后，再调用UnSubscribe来解订阅
        /// </summary>
        public void SubscribeAsync(SymbolBase symbol, Action<SubscribeProxy> callback = null, Timeout timeout = Timeout.Short)
        {
            // A null symbol is ignored. Otherwise the request is delegated to the async batch
            // overload.
            if (symbol == null) return;
            this.SubscribeAsync(new SymbolBase[] { symbol }, callback, timeout);
        }

        /// <summary>
        /// 同步订阅多个商品
        /// </summary>
        public void Subscribe(ICollection<SymbolBase> symbols, ICollection<SymbolField> fields, Timeout timeout = Timeout.Short)
        {
            // The field set cannot change while symbols are held, because their SubscribeMessages
            // entries were built from the old fields. When MySymbols is empty, the fields may be
            // replaced.
            if (this.MySymbols != null && this._Fields != null && this.MySymbols.Any() && this._Fields.Count > 0)
                throw new SubscribeException("不应该重新指定订阅字段");
            // The mask is rebuilt from scratch, so these fields replace any given to the
            // constructor. The fields argument is enumerated here and must not be null.
            this.FieldMark = new bool[SymbolBase.FieldCount];
            foreach (var item in fields)
            {
                this.FieldMark[(uint)item] = true;
            }
            this._Fields = fields;
            // The fields are kept even when no symbols are given, so a call with an empty
            // collection only sets the fields.
            if (symbols == null || symbols.Count == 0) return;
            this.Subscribe(symbols, timeout);
        }

        /// <summary>
        /// 订阅多个商品
        /// </summary>
        public void SubscribeAsync(ICollection<SymbolBase> symbols, ICollection<SymbolField> fields, Action<SubscribeProxy> callback = null, Timeout timeout = Timeout.Short)
        {
            // Same guard as the synchronous overload: the fields may be replaced only while no
            // symbols are held.
            if (this.MySymbols != null && this._Fields != null && this.MySymbols.Any() && this._Fields.Count > 0)
                throw new SubscribeException("不应该重新指定订阅字段");
            this.FieldMark = new bool[SymbolBase.FieldCount];
            foreach (var item in fields)
            {
                this.FieldMark[(uint)item] = true;
            }
            this._Fields = fields;
            // Fields are stored before the empty check, so a call with no symbols still changes
            // the mask used by later subscribes.
            if (symbols == null || symbols.Count == 0) return;
            this.SubscribeAsync(symbols, callback, timeout);
        }

        /// <summary>
        /// 同步多个商品
        /// </summary>
        /// <remarks>需要在订阅之前指定订阅的字段</remarks>
        public void Subscribe(ICollection<SymbolBase> symbols, Timeout timeout = Timeout.Short)
        {
            // Locking on this serialises subscribe and unsubscribe calls with the async callbacks'
            // reads of SubscribeMessages.
            lock (this)
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                if (this.SubscribeMessages == null || this._Fields == null || this._Fields.Count == 0)
                    throw new Exception("需要指定订阅的字段");
                // The whole batch runs inside a ProcessTime scope whose label carries the number
                // of symbols requested.
                using (var pt = new ProcessTime(string.Format("商品订阅({0}只)", symbols.Count), false, 5))
                {
                    // Only symbols whose QuotationCode is not yet in SubscribeMessages are
                    // subscribed. The entry is written at once, so a repeated code in the same
                    // batch is skipped too. Example: for [A, A, B] with A already held, only B is
                    // sent.
                    List<SymbolBase> SymbolsNeedSub = new List<SymbolBase>();
                    foreach (var item in symbols)
                    {
                        if (item == null) continue;
                        if (!this.SubscribeMessages.ContainsKey(item.QuotationCode))
                        {
                            this.SubscribeMessages[item.QuotationCode] = SymbolBase.QueryFieldMessage(this._Fields);
                            SymbolsNeedSub.Add(item);
                            // AddSubscribe(this, true) runs before the request. AddSubscribe(this,
                            // false) runs after the response, and its return value decides whether
                            // event handlers are attached.
                            item.AddSubscribe(this, true);
                        }
                    }
                    SymbolsNeedSub.ForEach(x => this.MySymbols.Add(x));

                    // Symbols are grouped by Market.ConnectionService so each connection gets one
                    // request. A symbol with a null Market is still recorded as held, but it is
                    // sent nowhere and gets no Init.
                    Dictionary<NorraBex.Service, List<SymbolBase>> SymbolForConn = new Dictionary<Service, List<SymbolBase>>();
                    foreach (var item in SymbolsNeedSub)
                    {
                        if (item.Market == null) continue;
                        var conn = item.Market.ConnectionService;
                        List<SymbolBase> l;
                        if (SymbolForConn.TryGetValue(item.Market.ConnectionService, out l))
                        {
                            if (!l.Contains(item))
                                l.Add(item);
                        }
                        else
                        {
                            List<SymbolBase> nsbs = new List<SymbolBase>();
                            nsbs.Add(item);
                            SymbolForConn.Add(item.Market.ConnectionService, nsbs);
                        }
                    }
                    // Response is declared outside the try block so the catch handler can attach
                    // the last response to the SubscribeException.
                    ResponseItem Response = null;

                    try
                    {
                        // 每一个连接对应一个订阅服务
                        foreach (var item in SymbolForConn)
                        {
                            // Response is reset for each connection, so one connection's response
                            // is never applied to another connection's symbols.
                            Response = null;
                            var subItems = new List<SubscribeItemEx>();
                            foreach (var s in item.Value)
                            {
                                // GetSubscribeItem may yield nothing. If a connection has no
                                // items, no request is sent, Response stays null, and its symbols
                                // are still initialised from their current state.
                                var sbItems = s.GetSubscribeItem(this);
                                if (sbItems != null && sbItems.Length > 0)
                                    subItems.AddRange(sbItems);
                            }
                            if (subItems.Count > 0)
                            {
                                Response = ConnectionCenter.ConnCenter.Subscribe(item.Key, subItems, timeout);
                                // A null Response passes this check. A failed or empty response
                                // throws and stops all remaining connections.
                                if (Response != null && (!Response.IsSuccess || Response.Package == null || Response.Package.Message == null || Response.Package.Message.ResponseFailed()))
                                    throw new SubscribeException(Response);

                            }

                            foreach (var s in item.Value)
                            {
                                if (Response != null)
                                    s.InitAllResponse(Response);
                                // Handlers are attached only when AddSubscribe(this, false)
                                // returns true. Init is raised either way, using this symbol's
                                // stored message array.
                                if (s.AddSubscribe(this, false))
                                {
                                    s.Update += this.Symbol_Update;
                                    s.SimulateUpdate += this.symb_SimulateUpdate;
                                }
                                this.Symbol_Init(s, new UpdateEventArgs(SubscribeMessages[s.QuotationCode], s.GetFields(SubscribeMessages[s.QuotationCode])));
                            }



                        }
                    }
                    catch (SubscribeException ex)
                    {
                        LogHelper.LogErrMsg(ex, "同步订阅过程发生异常: {0}", ex.Message);
                        // Every symbol newly added in this call is unsubscribed, including those
                        // on connections that already succeeded, and the original
                        // SubscribeException is rethrown.
                        this.UnSubscribe(SymbolsNeedSub);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(ex, "同步订阅过程发生异常: {0}", ex.Message);
                        this.UnSubscribe(SymbolsNeedSub);
                        // Other exceptions are wrapped with the last response. The inner exception
                        // is dropped when its message is empty.
                        throw new SubscribeException(Response, string.IsNullOrEmpty(ex.Message)?null:ex);
                    }
                }
            }
        }

        /// <summary>
        /// 订阅多个商品
        /// 在使用完成后，再调用UnSubscribe来解订阅
        /// </summary>
        public void SubscribeAsync(ICollection<SymbolBase> symbols, Action<SubscribeProxy> callback = null, Timeout timeout = Timeout.Short)
        {
            // Same locking as the synchronous overload. The response callbacks built below run
            // later, outside this lock, and take it again on their own.
            lock (this)
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                if (this.SubscribeMessages == null || this._Fields == null || this._Fields.Count == 0)
                    throw new Exception("需要指定订阅的字段");
                using (var pt = new ProcessTime(string.Format("商品订阅({0}只)", symbols.Count), false, 5))
                {
                    List<SymbolBase> SymbolsNeedSub = new List<SymbolBase>();
                    foreach (var item in symbols)
                    {
                        if (item == null) continue;
                        // Unlike the synchronous overload, an empty QuotationCode throws here,
                        // before this symbol is recorded.
                        if (string.IsNullOrEmpty(item.QuotationCode))
                            throw new Exception(string.Format("取不到用来订阅的商品代码{0}", item.ServerCode));
                        if (!this.SubscribeMessages.ContainsKey(item.QuotationCode))
                        {
                            this.SubscribeMessages[item.QuotationCode] = SymbolBase.QueryFieldMessage(this._Fields);
                            SymbolsNeedSub.Add(item);
                            item.AddSubscribe(this, true);
                        }
                    }
                    SymbolsNeedSub.ForEach(x => this.MySymbols.Add(x));

                    // Same grouping by connection service as the synchronous path. Symbols whose
                    // Market is null are recorded as held but never requested.
                    Dictionary<NorraBex.Service, List<SymbolBase>> SymbolForConn = new Dictionary<Service, List<SymbolBase>>();
                    foreach (var item in SymbolsNeedSub)
                    {
                        if (item.Market == null) continue;
                        var conn = item.Market.ConnectionService;
                        List<SymbolBase> l;
                        if (SymbolForConn.TryGetValue(item.Market.ConnectionService, out l))
                        {
                            if (!l.Contains(item))
                                l.Add(item);
                        }
                        else
                        {
                            List<SymbolBase> nsbs = new List<SymbolBase>();
                            nsbs.Add(item);
                            SymbolForConn.Add(item.Market.ConnectionService, nsbs);
                        }
                    }

                    try
                    {
                        // Tracks the connections still waiting for a result. Each completion
                        // removes its own connection, and the completion that empties the list may
                        // run the user callback. Example: with two connections, the first result
                        // leaves one entry and the second leaves none, so the callback runs then.
                        List<Service> conns = SymbolForConn.Keys.ToList();
                        // 每一个连接对应一个订阅服务
                        foreach (var item in SymbolForConn)
                        {
                            var symbs = item.Value;
                            var conn = item.Key;
                            var subItems = new List<SubscribeItemEx>();
                            // Keeps each symbol's own subscribe items, so a symbol dropped before
                            // the response arrives can be unsubscribed by exactly those items.
                            var symbolsubitem = new Dictionary<SymbolBase, SubscribeItemEx[]>();
                            foreach (var s in symbs)
                            {
                                var sbItems = s.GetSubscribeItem(this);
                                if (sbItems != null && sbItems.Length > 0)
                                {
                                    subItems.AddRange(sbItems);
                                    symbolsubitem[s] = sbItems;
                                }
                            }

                            if (subItems.Count > 0)
                            {
                                Action<ResponseItem> subscribeAsyncCallback = null;
                                // The variable is declared null first so the lambda can refer to
                                // itself when it compares against SubscribeAsyncCallbacks.
                                subscribeAsyncCallback = ri =>
                                {
                                    // If the proxy was disposed before the response arrived, the
                                    // whole request on this connection is undone and processing
                                    // stops. Connection errors from that undo are ignored.
                                    if (this.IsDisposed)
                                    {
                                        try
                                        {
                                            ConnectionCenter.ConnCenter.Unsubscribe(conn, subItems);
                                        }
                                        catch (ConnectionExceptionBase) { }
                                        return;
                                    }
                                    try
                                    {
                                        if (ri != null)
                                        {
                                            // On a failed response, only symbols whose callback
                                            // entry is missing or still this callback are
                                            // unsubscribed. Symbols taken over by a newer
                                            // SubscribeAsync keep the newer request.
                                            if (!ri.IsSuccess || ri.Package == null || ri.Package.Message == null || ri.Package.Message.ResponseFailed())
                                            {
                                                LogHelper.LogErrMsg(new SubscribeException(ri), "异步订阅发生异常");
                                                List<SymbolBase> owned;
                                                lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                                                {
                                                    owned = symbs.Where(x=> !this.SubscribeAsyncCallbacks.ContainsKey(x.QuotationCode) || this.SubscribeAsyncCallbacks[x.QuotationCode] == subscribeAsyncCallback).ToList();
                                                }
                                                this.UnSubscribe(owned);
                                                return;
                                            }
                                        }
                                        List<SymbolBase> needupdate = new List<SymbolBase>();
                                        try
                                        {
                                            var reUnscribeItems = new List<SubscribeItemEx>();
                                            foreach (var s in symbs)
                                            {
                                                string[] Messages;
                                                bool isCurrent;
                                                bool hasMessages;
                                                // The callback takes lock(this) and then SyncRoot,
                                                // in the same order as UnSubscribe, which takes
                                                // SyncRoot while already holding lock(this).
                                                lock (this)
                                                {
                                                    lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                                                    {
                                                        isCurrent = this.SubscribeAsyncCallbacks.ContainsKey(s.QuotationCode) && this.SubscribeAsyncCallbacks[s.QuotationCode] == subscribeAsyncCallback;
                                                    }
                                                    hasMessages = this.SubscribeMessages.TryGetValue(s.QuotationCode, out Messages);
                                                }

                                                // 判断当前回调是否有效，如果否则跳过
                                                if (!isCurrent)
                                                    continue;

                                                // The callback is still current but the code has
                                                // left SubscribeMessages, so this request's items
                                                // for the symbol are queued to be unsubscribed again
                                                // on the server.
                                                if (!hasMessages)
                                                {
                                                    SubscribeItemEx[] subs;
                                                    if (symbolsubitem.TryGetValue(s, out subs))
                                                        reUnscribeItems.AddRange(subs);
                                                    continue;
                                                }

                                                if (ri != null)
                                                    s.InitAllResponse(ri);
                                                // When AddSubscribe(this, false) returns false, the
                                                // symbol gets no handlers and no Init, and its items
                                                // from this request are unsubscribed.
                                                if (s.AddSubscribe(this, false))
                                                {
                                                    needupdate.Add(s);
                                                    s.Update += this.Symbol_Update;
                                                    s.SimulateUpdate += this.symb_SimulateUpdate;
                                                }
                                                else
                                                {
                                                    SubscribeItemEx[] subs;
                                                    if (symbolsubitem.TryGetValue(s, out subs))
                                                        reUnscribeItems.AddRange(subs);
                                                    continue;
                                                }
                                                Symbol_Init(s, new UpdateEventArgs(Messages, s.GetFields(Messages)));
                                            }
                                            // The extra unsubscribes are sent as one batch per
                                            // connection, and connection errors from it are
                                            // ignored.
                                            if (reUnscribeItems.Count > 0)
                                            {
                                                try
                                                {
                                                    ConnectionCenter.ConnCenter.Unsubscribe(conn, reUnscribeItems);
                                                }
                                                catch (ConnectionExceptionBase) { }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            LogHelper.LogErrMsg(ex, "异步订阅结果处理发生异常，原因：{0}", ex.Message);
                                            return;
                                        }


                                        bool conntolen = false;
                                        lock (conns)
                                        {
                                            conns.Remove(conn);
                                            conntolen = conns.Count == 0;
                                        }
                                        // The user callback runs only when this was the last
                                        // connection to finish and at least one symbol got
                                        // handlers in this response. An exception from the
                                        // callback is logged, not thrown.
                                        if (needupdate.Count > 0 && conntolen && callback != null)
                                        {
                                            try
                                            {
                                                callback(this);
                                            }
                                            catch (Exception ex)
                                            {
                                                LogHelper.LogErrMsg(ex, "异步订阅回调处理发生异常，原因：{0}", ex.Message);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Once the proxy is disposed, errors during response
                                        // handling are dropped without logging.
                                        if (this.IsDisposed)
                                            return;
                                        LogHelper.LogErrMsg(ex, "异步订阅结果处理发生异常，原因：{0}", ex.Message);
                                    }
                                };
                                // The callback is stored for every symbol of the connection before
                                // the request is sent, so even a fast response finds itself
                                // current. Any earlier callback for the same code is overwritten.
                                lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                                {
                                    foreach (var s in symbs)
                                    {
                                        this.SubscribeAsyncCallbacks[s.QuotationCode] = subscribeAsyncCallback;
                                    }
                                }
                                // The request is sent with this callback and the method returns
                                // without waiting. Results are handled entirely in the lambda
                                // above.
                                ConnectionCenter.ConnCenter.SubscribeAsync(conn, subItems, subscribeAsyncCallback, timeout);
                            }
                            else
                            {
                                // With no subscribe items there is no request. The symbols are
                                // registered now and initialised later, and they still count
                                // toward the list of pending connections.
                                foreach (var s in symbs)
                                {
                                    s.AddSubscribe(this, false);
                                }
                                // The work is queued on CommonDispatcher, so Init and the user
                                // callback run after this method returns. Handlers are attached to
                                // every symbol still in SubscribeMessages, and here the callback
                                // needs no newly hooked symbol.
                                CommonDispatcher.Dispatcher.BeginInvoke(() =>
                                    {
                                        if (this.IsDisposed) return;
                                        string[] Messages;
                                        foreach (var s in symbs)
                                        {
                                            if (this.SubscribeMessages.TryGetValue(s.QuotationCode, out Messages))
                                            {
                                                s.Update += Symbol_Update;
                                                s.SimulateUpdate += symb_SimulateUpdate;
                                                Symbol_Init(s, new UpdateEventArgs(Messages, s.GetFields(Messages)));
                                            }
                                        }
                                        bool conntolen;
                                        lock (conns)
                                        {
                                            conns.Remove(conn);
                                            conntolen = conns.Count == 0;
                                        }
                                        if (conntolen && callback != null)
                                        {
                                            try
                                            {
                                                callback(this);
                                            }
                                            catch (Exception ex)
                                            {
                                                LogHelper.LogErrMsg(ex, "异步订阅回调处理发生异常，原因：{0}", ex.Message);
                                            }
                                        }
                                    });
                            }
                        }
                    }
                    catch (ConnectionExceptionBase)
                    {
                        // Connection exceptions pass through unchanged, without rollback. Other
                        // exceptions unsubscribe the symbols added in this call and are wrapped.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(ex, "异步订阅发生异常: {0}", ex.Message);
                        this.UnSubscribe(SymbolsNeedSub);
                        throw new Exception("异步订阅发送异常", ex);
                    }
                }
            }
        }

        /// <summary>
        /// A boolean mask indexed by the numeric SymbolField value and built from _Fields. All
        /// three event relays use it as their filter, and Dispose(true) sets it to null.
        /// </summary>
        private bool[] FieldMark;

        /// <summary>
        /// 回调时进行的初始化
        /// </summary>
        private void Symbol_Init(object sender, UpdateEventArgs e)
        {
            // Init is raised at most once per event, as soon as any updated field is marked, and
            // never after dispose. Example: if UpdateFields is {1, 4} and only mark 4 is set, Init
            // is called once.
            if (this.Init == null || this.IsDisposed) return;
            try
            {
                foreach (var item in e.UpdateFields)
                {
                    if (FieldMark[(uint)item])
                    {
                        this.Init(sender, e);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from a handler is logged, unless the proxy has been disposed in the
                // meantime, in which case it is dropped.
                if (this.IsDisposed)
                    return;
                LogHelper.LogErrMsg(ex, "订阅应答处理异常，原因：{0}", ex.Message);
            }
        }

        /// <summary>
        /// Relays a symbol's live push to Update, using the same field-mask filter and the same
        /// error handling as Symbol_Init.
        /// </summary>
        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            if (this.Update == null || this.IsDisposed) return;
            try
            {
                foreach (var item in e.UpdateFields)
                {
                    if (FieldMark[(uint)item])
                    {
                        this.Update(sender, e);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.IsDisposed)
                    return;
                LogHelper.LogErrMsg(ex, "订阅推送处理异常，原因：{0}", ex.Message);
            }
        }


        /// <summary>
        /// Relays simulated pushes to SimulateUpdate, using the same field filter and error
        /// handling as the live path.
        /// </summary>
        private void symb_SimulateUpdate(object sender, UpdateEventArgs e)
        {
            if (this.SimulateUpdate == null || this.IsDisposed) return;
            try
            {
                foreach (var item in e.UpdateFields)
                {
                    if (FieldMark[(uint)item])
                    {
                        this.SimulateUpdate(sender, e);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.IsDisposed)
                    return;
                LogHelper.LogErrMsg(ex, "虚拟订阅推送处理异常，原因：{0}", ex.Message);
            }
        }

        public List<SymbolBase> Symbols
        {
            get
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                // Returns a copy, so callers can enumerate it while subscriptions change. Throws
                // once the proxy is disposed.
                return this.MySymbols.ToList();
            }
        }

        /// <summary>
        /// Returns the message array stored for the symbol's QuotationCode, or null when this proxy
        /// does not hold that code. The Symbol argument must not be null.
        /// </summary>
        public string[] GetSubscribeMessages(SymbolBase Symbol)
        {
            if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
            string[] Messages;
            if (this.SubscribeMessages.TryGetValue(Symbol.QuotationCode, out Messages))
            {
                return Messages;
            }
            return null;
        }

        /// <summary>
        /// 解订阅某个具体的商品
        /// </summary>
        public void UnSubscribe(ICollection<SymbolBase> symbols)
        {
            lock (this)
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                // Without fields nothing could have been subscribed, so the call returns silently.
                // A null or empty collection is also a no-op.
                if (this.SubscribeMessages == null || this._Fields == null || this._Fields.Count == 0 || symbols == null || symbols.Count == 0)
                    return;
                List<SymbolBase> Symbols = new List<SymbolBase>();
                foreach (var item in symbols)
                {
                    if (item == null) continue;
                    // Only symbols whose entry existed are unhooked and sent to the server. The
                    // callback entry is nulled for every given symbol, which makes any pending
                    // async response for it stale.
                    if (this.SubscribeMessages.Remove(item.QuotationCode))
                    {
                        Symbols.Add(item);
                    }
                    lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                    {
                        this.SubscribeAsyncCallbacks[item.QuotationCode] = null;
                    }
                }
                foreach (var symb in Symbols)
                {
                    symb.Update -= this.Symbol_Update;
                    symb.SimulateUpdate -= this.symb_SimulateUpdate;
                    this.MySymbols.Remove(symb);
                }


                // Symbols are grouped by connection service as in subscribe, and RemoveSubscribe
                // supplies the items each symbol drops.
                Dictionary<NorraBex.Service, List<SymbolBase>> SymbolForConn = new Dictionary<Service, List<SymbolBase>>();
                foreach (var item in Symbols)
                {
                    if (item.Market == null) continue;
                    var conn = item.Market.ConnectionService;
                    List<SymbolBase> l;
                    if (SymbolForConn.TryGetValue(item.Market.ConnectionService, out l))
                    {
                        if (!l.Contains(item))
                            l.Add(item);
                    }
                    else
                    {
                        List<SymbolBase> nsbs = new List<SymbolBase>();
                        nsbs.Add(item);
                        SymbolForConn.Add(item.Market.ConnectionService, nsbs);
                    }
                }
                // 每一个连接对应一个订阅服务
                foreach (var item in SymbolForConn)
                {
                    var subItems = new List<SubscribeItemEx>();
                    foreach (var s in item.Value)
                    {
                        var sbItems = s.RemoveSubscribe(this);
                        if (sbItems != null && sbItems.Length > 0)
                            subItems.AddRange(sbItems);
                    }
                    if (subItems.Count > 0)
                    {
                        try
                        {
                            // Errors are logged for each connection and not rethrown, so the
                            // remaining connections are still processed.
                            ConnectionCenter.ConnCenter.Unsubscribe(item.Key, subItems);

                        }
                        catch (ConnectionExceptionBase ex)
                        {
                            LogHelper.LogErrMsg(ex, "因为连线中心的异常导致解订阅出错，原因：{0}", ex.Message);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "解订阅出错，原因：{0}", ex.Message);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 解订阅某个具体的商品
        /// </summary>
        public void UnSubscribe(SymbolBase symbol)
        {
            // Unlike the batch overload, RemoveSubscribe runs even when the code was not held, and
            // errors from Unsubscribe reach the caller.
            lock (this)
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                if (this.SubscribeMessages == null || this._Fields == null || this._Fields.Count == 0 || symbol == null)
                    return;
                if (this.SubscribeMessages.Remove(symbol.QuotationCode))
                {
                    symbol.Update -= this.Symbol_Update;
                    symbol.SimulateUpdate -= this.symb_SimulateUpdate;
                    this.MySymbols.Remove(symbol);
                    lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                    {
                        this.SubscribeAsyncCallbacks[symbol.QuotationCode] = null;
                    }
                }
                if (symbol.Market == null) return;
                var conn = symbol.Market.ConnectionService;
                var subItems = symbol.RemoveSubscribe(this);
                if (subItems != null && subItems.Length > 0)
                    ConnectionCenter.ConnCenter.Unsubscribe(symbol.Market.ConnectionService, new List<SubscribeItemEx>(subItems));
            }
        }

        /// <summary>
        /// Unsubscribes a snapshot of MySymbols, then clears all three collections. This also
        /// removes the null callback entries that UnSubscribe leaves behind.
        /// </summary>
        public void UnSubscribeAll()
        {
            lock (this)
            {
                if (this.IsDisposed) throw new ObjectDisposedException("SubscribeProxy");
                if (this.MySymbols != null)
                    this.UnSubscribe(this.MySymbols.ToList());
                this.MySymbols.Clear();
                if (this.SubscribeMessages != null)
                    this.SubscribeMessages.Clear();
                lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                {
                    this.SubscribeAsyncCallbacks.Clear();
                }
            }
        }

        /// <summary>
        /// Set only by Dispose. Most public members throw ObjectDisposedException once it is true,
        /// and the event relays and async callbacks check it to drop late work.
        /// </summary>
        public bool IsDisposed
        {
            get;
            private set;
        }

        #region IDisposable 成员
        /// <summary>
        /// The finalizer takes the Dispose(false) path.
        /// </summary>
        ~SubscribeProxy()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                // A proxy finalised while it still holds symbols breaks into an attached debugger,
                // which signals that Dispose was never called.
                if (!disposing && this.MySymbols != null && this.MySymbols.Any() && Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                if (this.MySymbols != null)
                {
                    try
                    {
                        // The unsubscribe runs before IsDisposed is set, because UnSubscribe
                        // throws ObjectDisposedException once the flag is true. Connection errors
                        // are ignored here.
                        this.UnSubscribe(this.MySymbols.ToList());
                    }
                    catch (ConnectionExceptionBase) { }
                }
                if (disposing)
                {
                    // The mask is cleared only on explicit Dispose. The finalizer path leaves it
                    // in place.
                    this.FieldMark = null;
                }
                this.MySymbols = null;
                if (this.SubscribeMessages != null)
                    this.SubscribeMessages.Clear();
                lock (((System.Collections.ICollection)SubscribeAsyncCallbacks).SyncRoot)
                {
                    this.SubscribeAsyncCallbacks.Clear();
                }
                // The map is cleared before it is set to null, so anything still holding a
                // reference to the old dictionary sees it empty.
                this.SubscribeMessages = null;

                // The three public delegates are dropped, so the proxy no longer holds references
                // to subscriber handlers.
                this.Update = null;
                this.SimulateUpdate = null;
                this.Init = null;
                // The flag is set last, after all cleanup that calls guarded members has finished.
                this.IsDisposed = true;
            }
        }
        #endregion
    }
}
