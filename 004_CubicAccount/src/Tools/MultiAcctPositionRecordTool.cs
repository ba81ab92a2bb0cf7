/*
 * Keeps one observable list of position records, drawn from several accounts, that match a
 * caller-supplied predicate. Add copies an account's matching positions into RecordList on the
 * dispatcher and subscribes to its PositionChanged. Each later non-quote change is re-tested
 * against the predicate, which inserts, removes or keeps the record, and this class then raises
 * its own PositionChanged with the resulting change type. Clear unsubscribes from every account
 * and empties both lists. Dispose also drops this class's own subscribers.
 */
using QuadeRia.Common;
using Cubic.Account.Position;
using Cubic.Quotation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cubic.Account.Tools
{
    public class MultiAcctPositionRecordTool
    {

        readonly List<AccountInfo> AcctList = new List<AccountInfo>();
        public readonly ObservableCollection<PositionRecordBase> RecordList = new RWObservableCollection<PositionRecordBase>();
        readonly Func<PositionRecordBase, bool> QueryFunc;

        public MultiAcctPositionRecordTool(Func<PositionRecordBase, bool> func)
        {
            // A null predicate is refused here because both Add and the change handler call it
            // unguarded.
            if (null == func) throw new Exception("func");
            this.QueryFunc = func;
        }

        public void Add(long internalacctid)
        {
            AccountInfo acctinfo = AccountCenter.Instance.GetAccount(internalacctid);
            if (null != acctinfo) this.Add(acctinfo);
        }

        public void Add(AccountInfo acctID)
        {
            if (null == acctID) return;
            // Repeat and not-yet-login-checked accounts are skipped, so each account is copied and
            // subscribed at most once.
            if (this.AcctList.Contains(acctID)) return;
            if (!acctID.IsLoginCheck) return;


            // The list is filled and the handler attached inside this dispatcher call; AcctList is
            // updated only after the call.
            CommonDispatcher.Dispatcher.Invoke(new Action(delegate
            {

                foreach (var orderinfo in acctID.Position.Positions)
                {
                    if (this.QueryFunc(orderinfo))
                    {
                        this.RecordList.Add(orderinfo);
                    }
                }


                acctID.Position.PositionChanged += Position_PositionChanged;

            }));

            this.AcctList.Add(acctID);

        }


        public void Add(IEnumerable<AccountInfo> acctIDs)
        {
            if (null == acctIDs) return;
            foreach (var item in acctIDs)
            {
                this.Add(item);
            }
        }

        public void Add(IEnumerable<long> acctIDs)
        {
            if (null == acctIDs) return;
            foreach (var item in acctIDs)
            {
                this.Add(item);
            }
        }

        public void Clear()
        {
            foreach (var item in this.AcctList)
            {

                item.Position.PositionChanged -= Position_PositionChanged;
            }
            this.RecordList.Clear();
            this.AcctList.Clear();
        }

        public void Dispose()
        {

            this.Clear();
            ca = null;
        }

        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            if (e.IsOnlyQuotation) return;
            // Stays null when a position is neither listed nor matching; in that case no event is
            // raised.
            PositionChangeType? changetype = null;
            CommonDispatcher.Dispatcher.Invoke(new Action(delegate
            {
                if (this.RecordList.Contains(e.Position))
                {
                    if (this.QueryFunc(e.Position))
                    {
                        changetype = PositionChangeType.Update;
                    }
                    else
                    {
                        // Example: a listed position that now fails the predicate is removed, and
                        // Remove is forwarded.
                        this.RecordList.Remove(e.Position);
                        changetype = PositionChangeType.Remove;
                    }
                }
                else
                {
                    if (this.QueryFunc(e.Position))
                    {
                        // Newly matching positions go to the front of the list, not the end.
                        this.RecordList.Insert(0, e.Position);
                        changetype = PositionChangeType.Add;
                    }
                }
            }));

            if (changetype.HasValue)
            {
                // Copying the delegate keeps a concurrent unsubscribe from nulling it between the
                // check and the call.
                var handler = this.ca;
                if (handler != null)
                {
                    // IsOnlyQuotation is passed on, but it is always false here because quote-only
                    // changes returned earlier.
                    handler(this, new PositionChangeArgs(e.Position, changetype.Value, e.IsOnlyQuotation));
                }
            }
        }

        /// <summary>
        /// Backing delegate for PositionChanged; Dispose sets it to null.
        /// </summary>
        EventHandler<PositionChangeArgs> ca;
        public event EventHandler<PositionChangeArgs> PositionChanged
        {
            add { this.ca += value; }
            remove { this.ca -= value; }
        }
    }
}
