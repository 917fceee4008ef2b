// Part of the middleware server stand-in (see Program.cs): EventBrokerSvc, the event broker.
// Each change the store makes is pushed at once, through the subscriber's callback channel, to
// every subscription whose table and filters match the row; a historical subscription is first
// sent the matching rows after its start id or time.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using NordaLix.Server.Contracts;

namespace MesServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventBrokerService : IEventBrokerContract
    {
        /// <summary>
        /// The proxy keeps a new subscription only once its subscribe call has returned, so the
        /// historical rows are sent this long after it.
        /// </summary>
        private const int ReplayDelayMs = 500;

        private readonly Store _store;
        private readonly Dictionary<string, Sub> _subs = new Dictionary<string, Sub>();

        public EventBrokerService(Store store)
        {
            _store = store;
        }

        #region IEventBrokerContract

        public bool SubscriptionCheck(string subscriptionId, string clientId)
        {
            lock (_subs)
            {
                Sub sub;
                return subscriptionId != null && _subs.TryGetValue(subscriptionId, out sub) && sub.Client == clientId;
            }
        }

        public void SubscribeToDataChange(string subscriptionId, string tableOrView, IList<Filter> filters,
                                          string dataChangeColumnName, DataChangeColumnType dataChangeColumnType,
                                          string clientId, string culture, string region, double ver, out int lastRowId)
        {
            Sub sub = Subscribe(subscriptionId, tableOrView, filters, dataChangeColumnName, dataChangeColumnType, clientId, culture, false);
            DateTime lastTime;
            Last(_store.Select(sub.Table, r => Store.Matches(r, sub.Filters, sub.Culture)), sub, out lastTime, out lastRowId);
        }

        public void SubscribeToDataChange(string subscriptionId, string tableOrView, IList<Filter> filters,
                                          string dataChangeColumnName, DataChangeColumnType dataChangeColumnType,
                                          DateTime utcStartTime, int startId,
                                          string clientId, string culture, string region, double ver)
        {
            Sub sub = Subscribe(subscriptionId, tableOrView, filters, dataChangeColumnName, dataChangeColumnType, clientId, culture, false);
            DataTable rows = _store.Select(sub.Table, r => Store.Matches(r, sub.Filters, sub.Culture) && After(r, sub, utcStartTime, startId));
            if (rows.Rows.Count > 0)
            {
                Task.Delay(ReplayDelayMs).ContinueWith(t => Send(sub, rows, true));
            }
        }

        public void SubscribeToDataDeletion(string subscriptionId, string table, string clientId, string culture,
                                            string region, double ver, out int lastRowId)
        {
            Subscribe(subscriptionId, table, null, "", DataChangeColumnType.DataInt, clientId, culture, true);
            lastRowId = 0;
        }

        /// <summary>
        /// Deleted rows are not kept, so there is nothing to replay: later deletions are sent.
        /// </summary>
        public void SubscribeToDataDeletion(string subscriptionId, string table, int startId, string clientId,
                                            string culture, string region, double ver)
        {
            Subscribe(subscriptionId, table, null, "", DataChangeColumnType.DataInt, clientId, culture, true);
        }

        public void UnsubscribeToDataChange(string subscriptionId, string clientId)
        {
            lock (_subs)
            {
                _subs.Remove(subscriptionId);
            }
        }

        /// <summary>
        /// Changes are pushed as the store makes them, so nothing is left to detect.
        /// </summary>
        public void DoEventDetection(string clientId)
        {
        }

        #endregion

        /// <summary>
        /// Called by the store for each changed (or deleted) row.
        /// </summary>
        public void Changed(DataTable row, bool deleted)
        {
            List<Sub> subs;
            lock (_subs)
            {
                subs = _subs.Values.Where(s => s.Table == row.TableName && s.Deletion == deleted).ToList();
            }
            foreach (Sub sub in subs.Where(s => deleted || Store.Matches(row.Rows[0], s.Filters, s.Culture)))
            {
                Send(sub, row.Copy(), false);
            }
        }

        private Sub Subscribe(string id, string tableOrView, IList<Filter> filters, string column,
                              DataChangeColumnType type, string clientId, string culture, bool deletion)
        {
            Sub sub = new Sub
            {
                Id = id,
                Client = clientId,
                TableOrView = tableOrView,
                Table = TableOf(tableOrView),
                Filters = (filters ?? new Filter[0]).ToDictionary(f => f.ColumnName, f => f.Value, StringComparer.OrdinalIgnoreCase),
                Column = column ?? "",
                Type = type,
                Culture = Store.Culture(culture),
                Deletion = deletion,
                Callback = OperationContext.Current.GetCallbackChannel<IDataChangeNotification>()
            };
            lock (_subs)
            {
                _subs[id] = sub;
            }
            return sub;
        }

        /// <summary>
        /// Sends the rows; a client that can no longer be reached loses its subscriptions.
        /// </summary>
        private void Send(Sub sub, DataTable rows, bool historical)
        {
            DateTime lastTime;
            int lastId;
            Last(rows, sub, out lastTime, out lastId);
            rows.TableName = sub.TableOrView;
            DataSet data = new DataSet();
            data.Tables.Add(rows);
            try
            {
                sub.Callback.DataChange(sub.Id, data, historical, lastTime, lastId);
            }
            catch (Exception)
            {
                lock (_subs)
                {
                    foreach (Sub gone in _subs.Values.Where(s => s.Client == sub.Client).ToList())
                    {
                        _subs.Remove(gone.Id);
                    }
                }
            }
        }

        /// <summary>
        /// "object.getall" names the object's table; any other "object.cmd" the table of that name.
        /// </summary>
        private static string TableOf(string tableOrView)
        {
            string name = tableOrView.ToLowerInvariant();
            return name.EndsWith(".getall") ? name.Substring(0, name.Length - ".getall".Length) : name;
        }

        /// <summary>
        /// The highest value of the change column among the rows: a time for a time column, an id
        /// for the others (none for a Guid column).
        /// </summary>
        private static void Last(DataTable rows, Sub sub, out DateTime lastTime, out int lastId)
        {
            lastTime = DateTime.MinValue;
            lastId = 0;
            if (!rows.Columns.Contains(sub.Column) || sub.Type == DataChangeColumnType.Guid)
            {
                return;
            }
            foreach (object value in rows.Rows.Cast<DataRow>().Select(r => r[sub.Column]).Where(v => !(v is DBNull)))
            {
                if (sub.Type == DataChangeColumnType.TimeColumn)
                {
                    lastTime = new[] { lastTime, Convert.ToDateTime(value, sub.Culture) }.Max();
                }
                else
                {
                    lastId = Math.Max(lastId, Convert.ToInt32(value, sub.Culture));
                }
            }
        }

        /// <summary>
        /// True for a row after the start time or id; without an ordered change column every row is.
        /// </summary>
        private static bool After(DataRow row, Sub sub, DateTime utcStartTime, int startId)
        {
            if (!row.Table.Columns.Contains(sub.Column) || row[sub.Column] is DBNull || sub.Type == DataChangeColumnType.Guid)
            {
                return true;
            }
            return sub.Type == DataChangeColumnType.TimeColumn
                ? Convert.ToDateTime(row[sub.Column], sub.Culture) > utcStartTime
                : Convert.ToInt64(row[sub.Column], sub.Culture) > startId;
        }

        private class Sub
        {
            public string Id;
            public string Client;
            public string TableOrView;
            public string Table;
            public Dictionary<string, string> Filters;
            public string Column;
            public DataChangeColumnType Type;
            public CultureInfo Culture;
            public bool Deletion;
            public IDataChangeNotification Callback;
        }
    }
}
