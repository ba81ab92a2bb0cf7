/*
 * Client-side access to a remote monitoring service over the shared connection center. Each
 * request method builds an SMCommonREQ. Its SMReqAction names the server operation, and its
 * SMReqParameterStr, when needed, holds the DataContract-serialized argument. sendRequest posts
 * it, and the reply handler deserializes SMResponseStr into the expected result, usually a Tuple
 * of a value and a FaultException. Results reach callers through invoke on the common dispatcher,
 * and failure turns missing, failed or error replies into a FaultException. Server status instead
 * arrives as broadcasts through subscribe, with the delegate kept in subCallback so unsubscribe
 * can remove that same instance.
 */
using System;
using System.Collections.Generic;
using Mgmt.Models;
using System.ServiceModel;
using Cubic.Connection;
using System.Net;
using Mgmt.Utilities;
using Protocol;
using QUABETRO;
using QuadeRia.Common;
using static NorraBex.Service;

namespace Cubic.SystemMonitorWindow 
{
    class DataService : IDataService
    {
        public DataService()
        {
            // Field initializers run before this body, so the null set on _connCenter below is
            // replaced here by the shared connection center. Every request and subscription of
            // this instance uses it.
            _connCenter = ConnectionCenter.ConnCenter;
        }

        /// <summary>
        /// Service descriptor passed to every request, subscribe and unsubscribe call.
        /// </summary>
        private ConstService _constSerive = ConstService.Query;
        private ConnectionCenter _connCenter = null;

        #region Server CRUD

        /// <summary>
        /// Takes no argument. On any failure the callback gets a null list together with a fault.
        /// </summary>
        public void GetAllServerInfos(Action<IEnumerable<ServerInfo>, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            // The action string must match an operation the server knows. This one takes no
            // parameter, so SMReqParameterStr stays unset.
            req.SMReqAction = (StringField)"GetAllServerInfos";

            // Runs when the connection center hands back the reply. ans is declared outside the
            // branches so both else paths can pass whatever was read, possibly still null, to
            // failure.
            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    // If the reply succeeded but carries an ErrorMessage or is not an SMCommonANS,
                    // the callback receives a fault.
                    if (ans != null && ans.ErrorMessage == null)
                    {
                        // The server packs its result and its own fault into one Tuple, so a
                        // server-side fault reaches the callback as Item2 even though the
                        // transport succeeded.
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<List<ServerInfo>, FaultException>)) as Tuple<List<ServerInfo>, FaultException>;
                        
                            // invoke runs only the callback on the common dispatcher; the
                            // deserialization above stays on the thread that delivered the reply.
                            invoke(() =>
                            {
                                callback.Invoke(resp.Item1, resp.Item2);
                            });                     
                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    // This branch also runs when response is null.
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }

            });

            // Returns right after posting. The result arrives later via responseCallback, within
            // the short timeout used in sendRequest.
            sendRequest(req, responseCallback);

        }

        public void TryAddServerInfo(ServerInfo serverInfo, Action<ServerInfo, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"AddServerInfo";

            // The whole ServerInfo is serialized, so the server receives every member the
            // DataContract exposes.
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverInfo);
            
            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<int,FaultException>)) as Tuple<int, FaultException>;

                        // The server's Item1 is the new ID. It is written into the caller's own
                        // ServerInfo before the callback, which receives that same instance, so
                        // the caller's reference sees the ID too.
                        serverInfo.ServerID = resp.Item1;

                        invoke(() =>
                        {
                            callback.Invoke(serverInfo, resp.Item2);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }

            });

            sendRequest(req, responseCallback);

        }

        public void TryAddServerInfos(IEnumerable<ServerInfo> serverInfos, Action<IEnumerable<ServerInfo>, FaultException> callback)
        {
            // The server defines no batch action (092 RequestAction), so each server is sent as its
            // own AddServerInfo; the callback runs once, after the last answer, with the first fault.
            var list = new List<ServerInfo>(serverInfos);
            // Counts outstanding answers. Example: three servers start it at 3, each answer
            // decrements it, and only the answer that brings it to 0 calls callback. With an empty
            // list no request is sent and callback is never called.
            int pending = list.Count;
            FaultException fault = null;
            // list is a copy, so serverInfos is enumerated once, and the final callback receives
            // the same objects whose ServerID each successful answer filled in.
            foreach (var serverInfo in list)
            {
                TryAddServerInfo(serverInfo, (saved, ex) =>
                {
                    // Each inner callback already runs through invoke on the dispatcher. The first
                    // non-null fault in arrival order is kept, and later ones are dropped.
                    if (fault == null)
                        fault = ex;
                    // Interlocked keeps the countdown exact whichever thread decrements it. The
                    // final callback is called directly, already on the dispatcher through the
                    // inner invoke.
                    if (System.Threading.Interlocked.Decrement(ref pending) == 0)
                        callback.Invoke(list, fault);
                });
            }
        }

        public void TryRemoveServerInfo(int serverId, Action<FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"RemoveServerInfo";

            // Only the integer ID is sent. The reply body deserializes to a single FaultException,
            // with no result value.
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverId);

            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        // callEx is null when SMResponseStr does not yield a FaultException. It is
                        // passed through as is, while failed or error replies go through failure
                        // instead.
                        var callEx = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(FaultException)) as FaultException;

                        invoke(() =>
                        {
                            callback.Invoke(callEx);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(failure(response, ans)));
                }

            });

            sendRequest(req, responseCallback);
            
        }

        public void TryModifyServerInfo(ServerInfo serverInfo, Action<FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"ModifyServerInfo";

            // Sends the full ServerInfo. As with removal, the reply carries only a FaultException.
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverInfo);


            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var callEx = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(FaultException)) as FaultException;

                        invoke(() =>
                        {
                            callback.Invoke(callEx);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(failure(response, ans)));
                }

            });

            sendRequest(req, responseCallback);
        }

        #endregion

        public void GetServersPerfCounterDefinitions(int serverId, Action<IEnumerable<CounterCategoryDefinitionWithCounters>, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"GetCounterDefinitions";

            // Definitions are requested for the one server whose ID is serialized here.
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverId);

            // A failed or null response reaches the callback as a fault.
            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<List<CounterCategoryDefinitionWithCounters>, FaultException>)) as Tuple<List<CounterCategoryDefinitionWithCounters>, FaultException>;
                        invoke(() =>
                        {
                            callback.Invoke(resp.Item1, resp.Item2);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }


            });

            sendRequest(req, responseCallback);
        }

        public void GetBasicSystemInfo(int serverId, Action<BasicSystemInfo, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            // The server matches on this action string, which differs from the method name.
            req.SMReqAction = (StringField)"GetServerSysInfo";

            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverId);

            // As with counter definitions, a failed or null response is reported as a fault.
            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<BasicSystemInfo, FaultException>)) as Tuple<BasicSystemInfo, FaultException>;
                        invoke(() =>
                        {
                            callback.Invoke(resp.Item1, resp.Item2);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }


            });

            sendRequest(req, responseCallback);
        }

        /// <summary>
        /// Replaces subCallback with a new delegate and subscribes it. A second call overwrites the
        /// field, so unsubscribe then removes only the latest delegate.
        /// </summary>
        public void SubscirbeServerStatus(Action<ServerStatusSubscriptionResponse, FaultException> callback)
        {
            subCallback = new Action<BroadcastItem>(Item =>
            {
                Protocol.Package pk = Item.Package;

                // Broadcasts whose message is not a status answer are ignored. A status answer
                // always reaches callback with a null fault.
                SMServerStatusSubcriptionANS ans = pk.Message as SMServerStatusSubcriptionANS;

                if (ans != null)
                {
                    var values = SerializationHelper.DataContractDeserialize(ans.SMServerStatusStr,
                        typeof(ServerStatusSubscriptionResponse)) as ServerStatusSubscriptionResponse;

                    invoke(() =>
                    {
                        callback.Invoke(values, null);
                    });
                }
            });

            subscribe(subCallback);
        }

        public void UnsubscribeServerStatus()
        {
            // Removes the subscription using the same service, topic strings and delegate instance
            // that subscribe registered.
            unsubscribe(subCallback);
        }

        /// <summary>
        /// Kept so UnsubscribeServerStatus can hand back the exact delegate; null until
        /// SubscirbeServerStatus runs.
        /// </summary>
        private Action<BroadcastItem> subCallback = null;

        /// <summary>
        /// Posts icon positions and returns; no result or fault is passed back to the caller.
        /// </summary>
        public void SaveTopology(List<ServerIconPosition> serverPositions)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"SaveServerIconPositon";
            // With null positions, SMReqParameterStr stays unset and the request goes out with
            // only the action name.
            if(serverPositions != null)
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(serverPositions);

            var responseCallback = new Action<ResponseItem>(response =>
            {

            });

            sendRequest(req, responseCallback);

        }

        public void LoadTopology(Action<List<ServerIconPosition>, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            // No parameter is sent. The reply is a Tuple of a position list and a fault.
            req.SMReqAction = (StringField)"LoadServerIconPositon";
          

            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<List<ServerIconPosition>, FaultException>)) as Tuple<List<ServerIconPosition>, FaultException>;

                        invoke(() =>
                        {
                            callback.Invoke(resp.Item1, resp.Item2);
                        });

                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }
            });


            sendRequest(req, responseCallback);
        }

        #region Search Servers

        public void SearchServers(IPAddress ip, Action<IEnumerable<ServerInfo>, FaultException> callback)
        {
            SMCommonREQ req = new SMCommonREQ();

            req.SMReqAction = (StringField)"SearchServers";

            // The IPAddress is DataContract-serialized as the parameter. The reply is a Tuple of a
            // ServerInfo list and a fault, as in GetAllServerInfos.
            req.SMReqParameterStr = (LongBinaryField)SerializationHelper.DataContractSerializeToBytes(ip);

            var responseCallback = new Action<ResponseItem>(response =>
            {
                SMCommonANS ans = null;

                if (response != null && response.IsSuccess)
                {
                    ans = response.Package.Message as SMCommonANS;

                    if (ans != null && ans.ErrorMessage == null)
                    {
                        var resp = SerializationHelper.DataContractDeserialize(ans.SMResponseStr,
                            typeof(Tuple<List<ServerInfo>, FaultException>)) as Tuple<List<ServerInfo>, FaultException>;

                        invoke(() =>
                        {
                            callback.Invoke(resp.Item1, resp.Item2);
                        });
                    }
                    else
                    {
                        invoke(() => callback.Invoke(null, failure(response, ans)));
                    }
                }
                else
                {
                    invoke(() => callback.Invoke(null, failure(response, ans)));
                }

            });

            sendRequest(req, responseCallback);
        }
        #endregion

        #region Helper Methods

        void sendRequest(SMCommonREQ req, Action<ResponseItem> responseCallback)
        {
            // Every request method funnels through here, so all of them share one service
            // descriptor and Timeout.Short.
            _connCenter.RequestAsync(_constSerive, req, responseCallback, Timeout.Short);
        }

        void subscribe(Action<BroadcastItem> subCallback)
        {
            // subscribe and unsubscribe use the same service and topic strings, so change both
            // together.
            _connCenter.SubscribeAsync(_constSerive, "SERVERSTATUS9001", "SYSMESSAGE", subCallback, null, 0);
        }

        void unsubscribe(Action<BroadcastItem> subCallback)
        {
            _connCenter.Unsubscribe(_constSerive, "SERVERSTATUS9001", "SYSMESSAGE", subCallback);
        }

        void invoke(Action action)
        {
            // Every result callback goes through here, so callers receive results on the common
            // dispatcher rather than on the thread that delivered the reply.
            CommonDispatcher.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Builds the fault for each unsuccessful path, checked in order. A missing response gives
        /// a fixed no-reply message. A reply that arrived but was not an SMCommonANS, or that
        /// carried an ErrorMessage, gives the server's ErrMsg, or a fixed generic message when
        /// there is none. Any other response gives its own ErrorMessage text.
        /// </summary>
        private FaultException failure(ResponseItem response, SMCommonANS ans)
        {
            if (response == null)
                return new FaultException("没有收到应答消息。");
            // Reached only when the transport succeeded but ans was unusable; ans may be null
            // here.
            if (response.IsSuccess)
                return new FaultException(ans != null && ans.ErrorMessage != null && ans.ErrorMessage.ErrMsg != null ? (string)ans.ErrorMessage.ErrMsg : "应答消息异常!");
            // Transport-level failure: ans was never read, so only the response's own error text
            // is used.
            return new FaultException(response.ErrorMessage);
        }
        #endregion
    }
}
