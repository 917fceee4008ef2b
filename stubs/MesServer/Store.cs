// Part of the middleware server stand-in (see Program.cs): the rows, kept in memory in one
// DataTable per object, and what the XML commands, reads and SQL reads do with them. A command
// that cannot be done answers result -1 with an error description and number.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fact.Common;

namespace MesServer
{
    /// <summary>
    /// The server's data. A table's keys are its primary key; rows of an exec command that is not
    /// one of the five writes are kept in the table "&lt;object&gt;.&lt;cmd&gt;", which is also
    /// the table that the named read (msgtype getspec) of that command reads.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// The keys of the objects that the libraries write, as "object:key,key"; a leading + marks
        /// the id that the server generates on add. A table from the data file that is not named
        /// here keeps the primary key that the file's schema gives it.
        /// </summary>
        private const string KeyTable =
            "characteristic:+char_id qm_spec:+qm_spec_id sample:+sample_id sample_freq:+freq_id sample_plan:+plan_id " +
            "result:+row_id sample_attr:sample_id,attr_id result_attr:sample_id,char_id,value_no,attr_id " +
            "char_attr_link:char_id,attr_id qm_spec_attr_link:qm_spec_id,attr_id qm_spec_rule_link:qm_spec_id,rule_id " +
            "qm_spec_char_link:qm_spec_id,char_id sample_char_link:sample_id,char_id sample_plan_freq_link:plan_id,freq_id " +
            "job_exec:ent_id,job_pos oee_exec:ent_id util_exec:ent_id";

        private const string LastEditAt = "last_edit_at";

        private static readonly Regex SelectSql = new Regex(
            @"^\s*select\s+\*\s+from\s+([\w.]+)(?:\s+where\s+(.+?))?(?:\s+order\s+by\s+(.+?))?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly DataSet _data = new DataSet("mes");
        private readonly Dictionary<string, string> _generated = new Dictionary<string, string>();
        private readonly Dictionary<string, List<Action>> _transactions = new Dictionary<string, List<Action>>();

        /// <summary>
        /// The undo log of the command that is running; a transaction open for its client takes
        /// the log over when the command succeeds.
        /// </summary>
        private List<Action> _undo;

        /// <summary>
        /// Raised under the store's lock for each row added or changed (false) or deleted (true),
        /// with a copy of the row in a table of the same name.
        /// </summary>
        public event Action<DataTable, bool> Changed;

        public Store(string dataFile)
        {
            if (dataFile != null)
            {
                _data.ReadXml(dataFile);
                foreach (DataTable table in _data.Tables)
                {
                    table.TableName = table.TableName.ToLowerInvariant();
                }
            }
            foreach (string entry in KeyTable.Split(' '))
            {
                string[] parts = entry.Split(':');
                DataTable table = _data.Tables[parts[0]] ?? _data.Tables.Add(parts[0]);
                List<DataColumn> keys = new List<DataColumn>();
                foreach (string key in parts[1].Split(','))
                {
                    string name = key.TrimStart('+');
                    if (name != key)
                    {
                        _generated[parts[0]] = name;
                    }
                    keys.Add(table.Columns[name] ?? table.Columns.Add(name, name != key ? typeof(int) : typeof(string)));
                }
                if (table.PrimaryKey.Length == 0)
                {
                    table.PrimaryKey = keys.ToArray();
                }
            }
        }

        #region Commands

        /// <summary>
        /// Runs an exec command, or each request of a batch (msgtype execbatch) in order, as one:
        /// a request that fails undoes the batch's earlier ones. The reply holds result 0, the
        /// identities generated and last_edit_at (ISO-8601), or result -1 with the error.
        /// </summary>
        public string Exec(string xml, string clientId, CultureInfo culture)
        {
            lock (_data)
            {
                List<Action> transaction;
                _transactions.TryGetValue(clientId, out transaction);
                _undo = new List<Action>();
                try
                {
                    Request request = new Request(xml);
                    DateTime now = DateTime.Now;
                    now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                    XMLResultBuilder reply = new XMLResultBuilder(0);
                    if (request.MsgType == "execbatch")
                    {
                        foreach (XmlElement each in request.Root.SelectNodes("request"))
                        {
                            Run(new Request(each), culture, now, reply);
                        }
                    }
                    else
                    {
                        Run(request, culture, now, reply);
                    }
                    reply.AddResult(LastEditAt, now.ToString("s", CultureInfo.InvariantCulture));
                    if (transaction != null)
                    {
                        transaction.AddRange(_undo);
                    }
                    return reply.Xml;
                }
                catch (Exception e)
                {
                    List<Action> undo = _undo;
                    _undo = null;
                    for (int i = undo.Count - 1; i >= 0; i--)
                    {
                        undo[i]();
                    }
                    int number = e is CommandException ? ((CommandException)e).Number : 4;
                    return new XMLResultBuilder(-1, e.Message, number, "MesServer").Xml;
                }
                finally
                {
                    _undo = null;
                }
            }
        }

        /// <summary>
        /// Runs one request: add, update, updatespecific (which adds the row when its key is not
        /// there), delete and deleteall change the object's table; any other command is kept as a
        /// row of "&lt;object&gt;.&lt;cmd&gt;". An add, or another command that sends no key of an
        /// object whose key the server generates, gets a new id as its identity.
        /// </summary>
        private void Run(Request request, CultureInfo culture, DateTime now, XMLResultBuilder reply)
        {
            DataTable table = _data.Tables[request.Object];
            DataRow row;
            string id;
            switch (request.Cmd)
            {
                case "add":
                    row = NewRow(Keyed(table, request.Object), request, culture, now);
                    if (_generated.TryGetValue(table.TableName, out id))
                    {
                        row[id] = NextId(request.Object, id);
                        reply.AddResult("identity", row[id].ToString());
                    }
                    Add(row);
                    break;
                case "update":
                case "updatespecific":
                    row = Find(Keyed(table, request.Object), request, culture);
                    if (row != null)
                    {
                        Columns(table, request);
                        Change(row, r => Fill(r, request, culture, now));
                    }
                    else if (request.Cmd == "updatespecific")
                    {
                        Add(NewRow(table, request, culture, now));
                    }
                    else
                    {
                        throw new CommandException(2, "No " + request.Object + " row has the key sent");
                    }
                    break;
                case "delete":
                    row = Find(Keyed(table, request.Object), request, culture);
                    if (row == null)
                    {
                        throw new CommandException(2, "No " + request.Object + " row has the key sent");
                    }
                    Remove(row);
                    break;
                case "deleteall":
                    if (table != null)
                    {
                        foreach (DataRow match in table.Select().Where(r => Matches(r, request.Params, culture)))
                        {
                            Remove(match);
                        }
                    }
                    break;
                default:
                    string name = request.Object + "." + request.Cmd;
                    row = NewRow(_data.Tables[name] ?? _data.Tables.Add(name), request, culture, now);
                    if (_generated.TryGetValue(request.Object, out id) && !request.Params.ContainsKey(id))
                    {
                        if (!row.Table.Columns.Contains(id))
                        {
                            row.Table.Columns.Add(id, typeof(int));
                        }
                        row[id] = NextId(request.Object, id);
                        reply.AddResult("identity", row[id].ToString());
                    }
                    Add(row);
                    break;
            }
        }

        /// <summary>
        /// A getall or getbykey read returns the object's rows, a getspec read the rows of
        /// "&lt;object&gt;.&lt;cmd&gt;", that match the filters sent; a last_created_at_utc filter
        /// keeps the rows whose created_at_utc is later. A getbysql read answers its SQL.
        /// </summary>
        public DataSet Read(string xml, CultureInfo culture)
        {
            Request request = new Request(xml);
            if (request.MsgType == "getbysql")
            {
                return Sql(request.Params["sql"]);
            }
            string name = request.MsgType == "getspec" ? request.Object + "." + request.Cmd : request.Object;
            string text;
            DateTime? after = request.Params.TryGetValue("last_created_at_utc", out text) ? Convert.ToDateTime(text, culture) : (DateTime?)null;
            return InSet(Select(name, r => Matches(r, request.Params, culture) && (after == null || CreatedAfter(r, after.Value, culture))));
        }

        /// <summary>
        /// Answers SELECT * FROM table [WHERE ...] [ORDER BY ...] through DataTable.Select; given a
        /// request XML, the SQL of its sql element.
        /// </summary>
        public DataSet Sql(string sql)
        {
            if (sql.TrimStart().StartsWith("<"))
            {
                sql = new Request(sql).Params["sql"];
            }
            Match match = SelectSql.Match(sql);
            if (!match.Success)
            {
                throw new InvalidOperationException("Only SELECT * FROM <table> [WHERE ...] [ORDER BY ...] is understood: " + sql);
            }
            lock (_data)
            {
                DataTable table = _data.Tables[match.Groups[1].Value.ToLowerInvariant()];
                if (table == null)
                {
                    throw new InvalidOperationException("Unknown table " + match.Groups[1].Value);
                }
                return InSet(Copy(table, table.Select(match.Groups[2].Value, match.Groups[3].Value)));
            }
        }

        /// <summary>
        /// A copy of the rows of the named table that match; an empty table when there is none.
        /// </summary>
        public DataTable Select(string name, Func<DataRow, bool> match)
        {
            lock (_data)
            {
                DataTable table = _data.Tables[name];
                if (table == null)
                {
                    return new DataTable(name);
                }
                return Copy(table, table.Rows.Cast<DataRow>().Where(match));
            }
        }

        /// <summary>
        /// True when every filter that names a column of the row's table equals that column's
        /// value, written in the client's culture as the client writes it (null as "").
        /// </summary>
        public static bool Matches(DataRow row, IDictionary<string, string> filters, CultureInfo culture)
        {
            foreach (KeyValuePair<string, string> filter in filters)
            {
                if (row.Table.Columns.Contains(filter.Key) && Convert.ToString(row[filter.Key], culture) != filter.Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the row was created after the time given: its created_at_utc is later. A
        /// table without that column does not bound its rows by time.
        /// </summary>
        private static bool CreatedAfter(DataRow row, DateTime time, CultureInfo culture)
        {
            return !row.Table.Columns.Contains("created_at_utc")
                || (!(row["created_at_utc"] is DBNull) && Convert.ToDateTime(row["created_at_utc"], culture) > time);
        }

        /// <summary>
        /// The client's culture, in which it writes its values; the invariant one for a name
        /// that is empty or unknown.
        /// </summary>
        public static CultureInfo Culture(string name)
        {
            try
            {
                return CultureInfo.GetCultureInfo(name ?? "");
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Opens an undo log for the client; a second start begins a new one.
        /// </summary>
        public void StartTransaction(string clientId)
        {
            lock (_data)
            {
                _transactions[clientId] = new List<Action>();
            }
        }

        /// <summary>
        /// Commit drops the client's undo log; abort first undoes its changes, last first.
        /// </summary>
        public void EndTransaction(string clientId, bool commit)
        {
            lock (_data)
            {
                List<Action> log;
                if (!_transactions.TryGetValue(clientId, out log))
                {
                    throw new InvalidOperationException("No transaction is open for client " + clientId);
                }
                _transactions.Remove(clientId);
                for (int i = log.Count - 1; i >= 0 && !commit; i--)
                {
                    log[i]();
                }
            }
        }

        #endregion

        #region Rows

        private void Add(DataRow row)
        {
            row.Table.Rows.Add(row);
            Log(() => Remove(row));
            Raise(row, false);
        }

        private void Change(DataRow row, Action<DataRow> edit)
        {
            object[] old = row.ItemArray;
            row.BeginEdit();
            try
            {
                edit(row);
                row.EndEdit();
            }
            catch
            {
                row.CancelEdit();
                throw;
            }
            Log(() => Change(row, r => r.ItemArray = old));
            Raise(row, false);
        }

        private void Remove(DataRow row)
        {
            DataTable table = row.Table;
            object[] old = row.ItemArray;
            Raise(row, true);
            table.Rows.Remove(row);
            Log(() =>
            {
                DataRow back = table.NewRow();
                back.ItemArray = old;
                Add(back);
            });
        }

        private void Log(Action undo)
        {
            if (_undo != null)
            {
                _undo.Add(undo);
            }
        }

        private void Raise(DataRow row, bool deleted)
        {
            Action<DataTable, bool> changed = Changed;
            if (changed != null)
            {
                changed(Copy(row.Table, new[] { row }), deleted);
            }
        }

        private DataTable Keyed(DataTable table, string name)
        {
            if (table == null || table.PrimaryKey.Length == 0)
            {
                throw new CommandException(1, "The keys of object '" + name + "' are not known");
            }
            return table;
        }

        private static DataRow Find(DataTable table, Request request, CultureInfo culture)
        {
            object[] key = table.PrimaryKey.Select(c =>
            {
                string text;
                if (!request.Params.TryGetValue(c.ColumnName, out text))
                {
                    throw new CommandException(3, "The key " + c.ColumnName + " of " + table.TableName + " was not sent");
                }
                return Value(c, text, culture);
            }).ToArray();
            return table.Rows.Find(key);
        }

        private static DataRow NewRow(DataTable table, Request request, CultureInfo culture, DateTime now)
        {
            Columns(table, request);
            DataRow row = table.NewRow();
            Fill(row, request, culture, now);
            return row;
        }

        /// <summary>
        /// Adds a text column for each parameter the table lacks, and last_edit_at.
        /// </summary>
        private static void Columns(DataTable table, Request request)
        {
            foreach (string name in request.Params.Keys.Where(n => !table.Columns.Contains(n)))
            {
                table.Columns.Add(name, typeof(string));
            }
            if (!table.Columns.Contains(LastEditAt))
            {
                table.Columns.Add(LastEditAt, typeof(DateTime));
            }
        }

        /// <summary>
        /// Sets the parameters sent; last_edit_at is the server's: the time of this command.
        /// </summary>
        private static void Fill(DataRow row, Request request, CultureInfo culture, DateTime now)
        {
            foreach (KeyValuePair<string, string> param in request.Params.Where(p => p.Key != LastEditAt))
            {
                row[param.Key] = Value(row.Table.Columns[param.Key], param.Value, culture);
            }
            row[LastEditAt] = now;
        }

        /// <summary>
        /// The text the client sent, as the column's type; empty text is null.
        /// </summary>
        private static object Value(DataColumn column, string text, CultureInfo culture)
        {
            if (text.Length == 0)
            {
                return DBNull.Value;
            }
            return column.DataType == typeof(string) ? text : Convert.ChangeType(text, column.DataType, culture);
        }

        /// <summary>
        /// One more than the highest id in the object's table and in its tables "&lt;object&gt;.&lt;cmd&gt;".
        /// </summary>
        private int NextId(string objectName, string column)
        {
            int next = 1;
            foreach (DataTable table in _data.Tables)
            {
                if ((table.TableName == objectName || table.TableName.StartsWith(objectName + ".")) && table.Columns.Contains(column))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (!(row[column] is DBNull))
                        {
                            next = Math.Max(next, Convert.ToInt32(row[column], CultureInfo.InvariantCulture) + 1);
                        }
                    }
                }
            }
            return next;
        }

        /// <summary>
        /// A table of the same columns holding copies of the rows.
        /// </summary>
        private static DataTable Copy(DataTable table, IEnumerable<DataRow> rows)
        {
            DataTable copy = table.Clone();
            foreach (DataRow row in rows)
            {
                copy.ImportRow(row);
            }
            return copy;
        }

        private static DataSet InSet(DataTable table)
        {
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        #endregion

        /// <summary>
        /// An XML request as 001's builders write it: object, msgtype and cmd, and its parameters
        /// or filters under the element named after the object, under "filter", or on the request.
        /// </summary>
        private class Request
        {
            private static readonly string[] NotParams = { "object", "msgtype", "cmd", "validate", "session_id", "filter" };

            public readonly XmlElement Root;
            public readonly string Object;
            public readonly string MsgType;
            public readonly string Cmd;
            public readonly Dictionary<string, string> Params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public Request(string xml) : this(Load(xml))
            {
            }

            public Request(XmlElement root)
            {
                Root = root;
                Object = Text(root, "object");
                MsgType = Text(root, "msgtype");
                Cmd = Text(root, "cmd");
                XmlElement parent = root[Object] ?? root["filter"] ?? root;
                foreach (XmlElement param in parent.ChildNodes.OfType<XmlElement>())
                {
                    if (param.Name != Object && !NotParams.Contains(param.Name))
                    {
                        Params[param.Name.ToLowerInvariant()] = param.InnerText;
                    }
                }
            }

            private static XmlElement Load(string xml)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return doc.DocumentElement;
            }

            private static string Text(XmlElement root, string name)
            {
                XmlElement element = root[name];
                if (element == null)
                {
                    throw new CommandException(3, "The request has no " + name);
                }
                return element.InnerText.Trim().ToLowerInvariant();
            }
        }

        private class CommandException : Exception
        {
            public readonly int Number;

            public CommandException(int number, string message) : base(message)
            {
                Number = number;
            }
        }
    }
}
