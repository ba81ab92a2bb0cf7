/*
 * Tracks pending requests in one process-wide table keyed by request ID, so that a response can be
 * matched back to its callback, timeout and connection. AddRequestRecord assigns an ID if needed,
 * stores the record and starts its stopwatch. PopRequestRecord removes the record and stops the
 * stopwatch. All table access locks on the dictionary's SyncRoot.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;

namespace Cubic.Connection
{
  internal class RequestRecord
  {
    internal static List<RequestRecord> AllRecords
    {
      get
      {
        lock (((ICollection)RequestRIDTable).SyncRoot)
          return RequestRIDTable.Values.ToList();
      }
    }

    /// <summary>
    /// 添加请求记录，如果要使用自动生成RID，那么要先定义变量为0
    /// </summary>
    internal static uint AddRequestRecord(MPSConnection conn, ref uint rid, Action<ResponseItem> callback, int millisecondsTimeout)
    {
      // 自动生成 
      if (rid == 0)
      {
        lock (requestidlock)
        {
          // The counter starts at 0, so the first generated ID is 1; after uint.MaxValue it resets
          // to 0 and hands out 0.
          if (RID == uint.MaxValue) RID = 0;
          else RID++;
          rid = RID;
        }
      }
      var rd = new RequestRecord(rid, callback, millisecondsTimeout, conn);
      // Assigning through the indexer replaces any record already stored under the same ID.
      lock (((ICollection)RequestRIDTable).SyncRoot)
        RequestRIDTable[rid] = rd;
      rd.Watch.Start();
      return rid;
    }

    /// <summary>
    /// Returns null when the ID is absent, for example when the record was already popped.
    /// </summary>
    internal static RequestRecord PopRequestRecord(uint RID)
    {
      RequestRecord record = null;
      lock (((ICollection)RequestRIDTable).SyncRoot)
      {
        if (RequestRIDTable.TryGetValue(RID, out record))
        {
          record.Watch.Stop();
          RequestRIDTable.Remove(RID);
        }
      }
      return record;
    }

    private readonly Stopwatch Watch = new Stopwatch();
    private RequestRecord(uint recordID, Action<ResponseItem> callback, int timeout, MPSConnection conn)
    {
      RecordID = recordID;
      Callback = callback;
      Timeout = timeout;
      Connection = conn;
    }
    /// <summary>
    /// Truncates to whole milliseconds, so 12.9 ms reads as 12.
    /// </summary>
    internal int ElapsedMilliseconds { get { return (int)Watch.Elapsed.TotalMilliseconds; } }

    internal readonly uint RecordID;
    internal readonly Action<ResponseItem> Callback;
    internal readonly int Timeout;
    internal readonly MPSConnection Connection;

    #region private
    private static readonly Dictionary<uint, RequestRecord> RequestRIDTable = new Dictionary<uint, RequestRecord>();
    private static readonly object requestidlock = new object();
    private static uint RID = 0;
    #endregion
  }
}
