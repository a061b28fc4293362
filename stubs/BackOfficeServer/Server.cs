// Stands in for the back-office server, which cannot be had: its two ASP.NET SOAP services,
// Synchronize.asmx (getXML, sendXML, PostEODTime, PostLastGetTime, PostLastSendTime) and
// BusinessLogicWS.asmx (getDS, updateDS), answered over HttpListener as SOAP 1.1 document/literal
// in the namespace http://tempuri.org/. Its tables live in memory, loaded at start from data/*.xml
// (rows in the pull format: the element name is the table), and every answer is computed from them
// and from what handhelds send.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace BackOfficeServer
{
    public class Server : IDisposable
    {
        const string NS = "http://tempuri.org/", SoapNS = "http://schemas.xmlsoap.org/soap/envelope/";
        const string SchemaNS = "http://www.w3.org/2001/XMLSchema", DiffgramNS = "urn:schemas-microsoft-com:xml-diffgram-v1";
        static readonly CultureInfo US = new CultureInfo("en-US");
        static readonly StringComparison IC = StringComparison.OrdinalIgnoreCase;

        // A pushed group, SyncGetUpdatestbl<X> or SyncGetSyncUpdatestbl<X>, is stored in the table that
        // ApplyUpdates pulls <X> from. Groups with no pull (GeoTracking, InvoicePayments,
        // HandheldMileage) are kept in tbl<X>, which is not served.
        static readonly Dictionary<string, string> PushTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "Customer", "SyncTblCustomers" }, { "CustomerContact", "SyncTblCustomerContacts" },
            { "CustomerBillTo", "SyncTblCustomerBillTos" }, { "CustomerShipTo", "SyncTblCustomerShipTos" },
            { "CustomerShipToCabinet", "SyncTblCustomerShipToCabinets" }, { "Invoices", "SyncTblInvoices" },
            { "InvoiceCabinets", "SyncTblInvoicesCabinets" }, { "InvoiceCabinetProducts", "SyncTblInvoicesCabinetProducts" },
            { "Messages", "SyncTblMessages" }, { "HandheldRoutings", "SyncTblHandheldRoutings" },
            { "ProductLocations", "SyncTblProductLocations" }, { "ProductInventorys", "SyncTblProductInventorys" },
            { "TimeClock", "SyncTblTimeClocks" },
        };

        // The wsdl parameter names, by which arguments are read (a null string argument is left out
        // of the request).
        static readonly Dictionary<string, string[]> Params = new Dictionary<string, string[]> {
            { "getXML", new[] { "strXML" } }, { "sendXML", new[] { "strXML" } }, { "PostEODTime", new[] { "strXML" } },
            { "PostLastGetTime", new[] { "strXML" } }, { "PostLastSendTime", new[] { "strXML" } }, { "getDS", new[] { "strXML" } },
            { "updateDS", new[] { "formName", "parentGUIDs", "strXML", "ds", "userName", "strX" } },
        };

        // Table name -> rows; a row is field name -> text, in insertion order (fields are never removed).
        // Only tables named Sync… are served by getXML; User, Location and LocationTimes are not.
        readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);
        readonly object gate = new object();
        readonly HttpListener listener = new HttpListener();
        Thread loop;

        /// <summary>Where each request is logged (none by default).</summary>
        public TextWriter Log { get; set; }

        /// <summary>Loads data/*.xml (in file name order) and prepares http://127.0.0.1:port/ for each port.</summary>
        public Server(string dataFolder, params int[] ports)
        {
            foreach (int port in ports) listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            foreach (string file in Directory.GetFiles(dataFolder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                var doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlElement el in Elements(doc.DocumentElement)) Table(el.LocalName).Add(RowOf(el));
            }
        }

        public void Start()
        {
            listener.Start();
            loop = new Thread(Listen) { IsBackground = true, Name = "BackOfficeServer" };
            loop.Start();
        }

        public void Stop()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
            loop.Join(2000);
        }

        public void Dispose() { Stop(); }

        /// <summary>A copy of a table's rows, e.g. Rows("SyncTblInvoices") or Rows("LocationTimes").</summary>
        public List<Dictionary<string, string>> Rows(string table)
        {
            lock (gate)
                return tables.TryGetValue(table, out var t)
                    ? t.Select(r => new Dictionary<string, string>(r, StringComparer.OrdinalIgnoreCase)).ToList()
                    : new List<Dictionary<string, string>>();
        }

        /// <summary>Starts on 32323 and 32325 (or the ports after the first argument) with the data
        /// folder beside the exe (or the first argument). Enter stops it; with no input (stdin at its
        /// end, as when run in the background) it runs until killed.</summary>
        public static void Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            int[] ports = args.Length > 1 ? args.Skip(1).Select(int.Parse).ToArray() : new[] { 32323, 32325 };
            using (var server = new Server(data, ports) { Log = Console.Out })
            {
                server.Start();
                Console.WriteLine("BackOfficeServer: data " + Path.GetFullPath(data) + "; listening on "
                    + string.Join(", ", ports.Select(p => "http://127.0.0.1:" + p + "/")) + " (Enter stops it)");
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; } // stopped
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            bool sync = path.Equals("/Synchronize.asmx", IC);
            bool logic = path.Equals("/BusinessLogicWS.asmx", IC) || path.Equals("/JobTrakker/BusinessLogicWS.asmx", IC);
            byte[] body;
            try
            {
                NoDelay(ctx);
                if (!sync && !logic) { ctx.Response.StatusCode = 404; body = Encoding.UTF8.GetBytes("No service at " + path); }
                else if (ctx.Request.HttpMethod != "POST") body = Encoding.UTF8.GetBytes("BackOfficeServer: SOAP 1.1 service " + path);
                else
                {
                    var doc = new XmlDocument();
                    doc.Load(ctx.Request.InputStream);
                    XmlElement bodyEl = Elements(doc.DocumentElement).First(e => e.LocalName == "Body");
                    XmlElement op = Elements(bodyEl).First();
                    body = Envelope(w => Answer(w, op, sync));
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                }
            }
            catch (Exception ex)
            {
                Say("fault on " + path + ": " + ex.Message);
                ctx.Response.StatusCode = 500;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                body = Envelope(w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNS);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", ex.Message);
                    w.WriteEndElement();
                });
            }
            try
            {
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch { } // the client went away
        }

        // SoapHttpClientProtocol sends "Expect: 100-continue", and Mono's HttpListener writes its
        // "100 Continue" as a segment of its own; with Nagle on, the answer then waits for the
        // client's delayed ACK, about 30 ms a call (20 s for the 700 windows of a first pull).
        // Nagle is turned off on Mono's socket; elsewhere this does nothing.
        static void NoDelay(HttpListenerContext ctx)
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            try
            {
                object connection = ctx.GetType().GetProperty("Connection", hidden).GetValue(ctx);
                ((Socket)connection.GetType().GetField("sock", hidden).GetValue(connection)).NoDelay = true;
            }
            catch { }
        }

        /// <summary>Writes &lt;opResponse xmlns="http://tempuri.org/"&gt;&lt;opResult&gt;…&lt;/opResult&gt;…</summary>
        void Answer(XmlWriter w, XmlElement op, bool sync)
        {
            string name = op.LocalName;
            if (!Params.ContainsKey(name) || (name == "getDS" || name == "updateDS") == sync)
                throw new Exception("No operation " + name + " on this service");
            List<XmlElement> args = Elements(op).ToList();
            string[] names = Params[name];
            Func<int, XmlElement> arg = i => args.FirstOrDefault(a => a.LocalName.Equals(names[i], IC));
            Func<int, string> str = i => arg(i) == null ? null : arg(i).InnerText;

            w.WriteStartElement(name + "Response", NS);
            lock (gate)
            {
                switch (name)
                {
                    case "getXML": w.WriteElementString("getXMLResult", NS, GetXml(Doc(str(0)))); break;
                    case "sendXML": w.WriteElementString("sendXMLResult", NS, SendXml(Doc(str(0)))); break;
                    case "getDS": WriteDS(w, "getDSResult", GetDS(Doc(str(0)))); break;
                    case "updateDS":
                        DataSet ds = ReadDS(arg(3)); // null when the client sent none
                        w.WriteElementString("updateDSResult", NS, UpdateDS(str(0), ds ?? new DataSet(), str(4)));
                        if (ds != null) WriteDS(w, "ds", ds);
                        break;
                    default: Post(name, Doc(str(0))); w.WriteElementString(name + "Result", NS, ""); break;
                }
            }
            w.WriteEndElement();
        }

        // getXML: the served rows whose time falls in [StartTime, EndTime], oldest first, at most
        // ReturnMaxRows, then EndTime: the requested end, the last row's time when the cap cut the
        // window, and never later than the server's clock.
        string GetXml(XmlElement q)
        {
            string endText = Field(q, "EndTime");
            DateTime? start = Time(Field(q, "StartTime")), end = Time(endText);
            if (start == null || end == null) return "<NewDataSet><Error>getXML: unreadable StartTime or EndTime</Error></NewDataSet>";
            if (!int.TryParse(Field(q, "ReturnMaxRows"), out int max) || max < 1) max = 2000;
            DateTime now = Now(), last = end.Value < now ? end.Value : now;
            var rows = (from t in tables where t.Key.StartsWith("Sync", IC)
                        from r in t.Value
                        let at = RowTime(r)
                        where at >= start && at <= last
                        orderby at
                        select new { table = t.Key, row = r, at = at.Value }).ToList();
            if (end.Value > now) endText = Text(now);
            if (rows.Count > max)
            {
                rows.RemoveRange(max, rows.Count - max);
                endText = Text(rows[max - 1].at);
            }
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("NewDataSet");
                foreach (var x in rows)
                {
                    w.WriteStartElement(x.table);
                    foreach (var f in x.row) w.WriteElementString(f.Key, f.Value);
                    w.WriteEndElement();
                }
                w.WriteElementString("EndTime", endText);
                w.WriteEndElement();
            }
            Say("getXML " + Field(q, "LocationName") + " " + Field(q, "StartTime") + " - " + Field(q, "EndTime") + ": " + rows.Count + " rows, EndTime " + endText);
            return sb.ToString();
        }

        // sendXML: each pushed row is stored by GUIDs into its pull table; an older push does not
        // overwrite a newer row.
        string SendXml(XmlElement q)
        {
            int count = 0;
            foreach (XmlElement el in Elements(q))
            {
                Match m = Regex.Match(el.LocalName, "^SyncGet(?:Sync)?Updates(?:tbl)?(.+)$", RegexOptions.IgnoreCase);
                Dictionary<string, string> row = RowOf(el);
                if (!m.Success || string.IsNullOrEmpty(Get(row, "GUIDs"))) continue; // LocationName, CompanyGUID, … Company
                string group = m.Groups[1].Value;
                Upsert(PushTables.TryGetValue(group, out string table) ? table : "tbl" + group, row, true);
                count++;
            }
            Say("sendXML " + Field(q, "LocationName") + ": " + count + " rows stored");
            return "";
        }

        // PostEODTime, PostLastGetTime, PostLastSendTime: the time is recorded per location in the
        // LocationTimes table (EODTime, LastGetTime, LastSendTime).
        void Post(string op, XmlElement q)
        {
            string location = Field(q, "LocationName") ?? "";
            var row = NewRow();
            row["GUIDs"] = location;
            row["LocationName"] = location;
            if (op == "PostEODTime") row["EODTime"] = Field(q, "EODTime");
            else row[op.Substring(4)] = Field(q, "EndTime");
            Upsert("LocationTimes", row, false);
            Say(op + " " + location + ": " + (Field(q, "EODTime") ?? Field(q, "EndTime")));
        }

        // getDS: ValidateCommSettings returns the registered location's settings (or no row);
        // ReportSalesRepTotalsBetween returns InvoiceRep and SubTotal per rep, for a known user.
        DataSet GetDS(XmlElement q)
        {
            var ds = new DataSet("NewDataSet");
            DataTable t = ds.Tables.Add("Table");
            string call = Field(q, "Call");
            if (call == "ValidateCommSettings")
            {
                // A location matches by LocationName; a location registered with an HHCode also
                // needs that HHCode (with none, any handheld may take it).
                foreach (string c in new[] { "GUIDs", "LocationName", "HHCode", "CompanyGUID", "CompanyCode", "LocationCode" }) t.Columns.Add(c, typeof(string));
                t.Columns.Add("TimeZoneDifference", typeof(int));
                string location = Field(q, "LocationName"), hhCode = Field(q, "HHCode");
                Dictionary<string, string> loc = Table("Location").FirstOrDefault(r => !string.IsNullOrEmpty(location)
                    && location.Trim().Equals(Get(r, "LocationName"), IC) && (string.IsNullOrEmpty(Get(r, "HHCode")) || Get(r, "HHCode") == hhCode));
                if (loc != null)
                    t.Rows.Add(Get(loc, "GUIDs"), Get(loc, "LocationName"), hhCode, Get(loc, "CompanyGUID"), Get(loc, "CompanyCode"),
                        Get(loc, "LocationCode"), int.TryParse(Get(loc, "TimeZoneDifference"), out int tz) ? tz : 0);
                Say("getDS ValidateCommSettings " + location + "/" + hhCode + ": " + (loc != null ? "registered" : "unknown"));
            }
            else if (call == "ReportSalesRepTotalsBetween")
            {
                // Invoices created from StartDate through EndDate, both days included; deleted
                // (Inactive 1) invoices are left out. Wrong credentials give the table with no row.
                t.Columns.Add("InvoiceRep", typeof(string));
                t.Columns.Add("SubTotal", typeof(decimal));
                string user = Field(q, "UserName"), password = Field(q, "Password");
                bool known = Table("User").Any(r => !string.IsNullOrEmpty(user) && user.Equals(Get(r, "UserName"), IC) && Get(r, "Password") == password);
                DateTime? from = Time(Field(q, "StartDate")), to = Time(Field(q, "EndDate"));
                if (known && from != null && to != null)
                {
                    var sums = new SortedDictionary<string, decimal>(StringComparer.Ordinal);
                    foreach (var r in Table("SyncTblInvoices"))
                    {
                        DateTime? at = Time(Get(r, "CreateDateTime"));
                        if (Get(r, "Inactive") == "1" || at == null || at < from.Value.Date || at >= to.Value.Date.AddDays(1)) continue;
                        decimal.TryParse(Get(r, "Subtotal"), NumberStyles.Number, US, out decimal subtotal);
                        string rep = Get(r, "InvoiceRep") ?? "";
                        sums[rep] = (sums.TryGetValue(rep, out decimal sum) ? sum : 0) + subtotal;
                    }
                    foreach (var s in sums) t.Rows.Add(s.Key, s.Value);
                }
                Say("getDS ReportSalesRepTotalsBetween " + user + (known ? "" : " (refused)") + ": " + t.Rows.Count + " reps");
            }
            else Say("getDS " + call + ": unknown call, empty table");
            ds.AcceptChanges();
            return ds;
        }

        // updateDS: the DataSet's rows are stored by GUIDs in the table named by the form's tableName
        // (the Form row, else the FormGrid row), stamped with the server's time so the next pull
        // brings them; deleted rows become Inactive 1. Returns "" when stored.
        string UpdateDS(string formName, DataSet ds, string userName)
        {
            if (string.IsNullOrEmpty(userName) || !Table("User").Any(r => userName.Equals(Get(r, "UserName"), IC)))
                return "Error: unknown user " + userName;
            Func<string, string, string> tableOf = (formTable, field) =>
                Get(Table(formTable).FirstOrDefault(r => formName != null && formName.Equals(Get(r, "Form"), IC)) ?? NewRow(), field);
            string tableName = tableOf("SyncTblForm", "tableName");
            if (string.IsNullOrEmpty(tableName)) tableName = tableOf("SyncTblFormGrid", "TableName");
            if (string.IsNullOrEmpty(tableName)) return "Error: unknown form " + formName;
            string table = Resolve(tableName), now = Text(Now());
            int count = 0;
            foreach (DataTable dt in ds.Tables)
                foreach (DataRow dr in dt.Rows)
                {
                    var row = NewRow();
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        if (!dt.Columns.Contains("GUIDs")) continue;
                        row["GUIDs"] = Convert.ToString(dr["GUIDs", DataRowVersion.Original]);
                        row["Inactive"] = "1";
                    }
                    else
                        foreach (DataColumn c in dt.Columns)
                            if (!c.ColumnName.Equals("id", IC) && dr[c] != DBNull.Value) row[c.ColumnName] = Text(dr[c]);
                    if (string.IsNullOrEmpty(Get(row, "GUIDs"))) row["GUIDs"] = Guid.NewGuid().ToString();
                    if (string.IsNullOrEmpty(Get(row, "CreateDateTime"))) row["CreateDateTime"] = now;
                    row["ChangeDateTime"] = now;
                    row["ChangeUser"] = userName;
                    if (dr.RowState != DataRowState.Deleted)
                        foreach (string f in new[] { "GUIDs", "CreateDateTime", "ChangeDateTime", "ChangeUser" })
                            if (dt.Columns.Contains(f))
                                try { dr[f] = Convert.ChangeType(row[f], dt.Columns[f].DataType, US); } catch { }
                    Upsert(table, row, false);
                    count++;
                }
            ds.AcceptChanges();
            Say("updateDS " + formName + " -> " + table + ": " + count + " rows stored");
            return "";
        }

        // A form's tableName as the handheld names it (Customers, SingleCustomer) -> the server table.
        string Resolve(string name)
        {
            string bare = name.StartsWith("Single", IC) ? name.Substring(6) : name;
            foreach (string candidate in new[] { name, bare, "SyncTbl" + bare, "SyncTbl" + bare + "s", "SyncCust_" + bare })
                if (tables.ContainsKey(candidate)) return candidate;
            return "SyncTbl" + bare;
        }

        void Upsert(string table, Dictionary<string, string> row, bool keepNewer)
        {
            List<Dictionary<string, string>> rows = Table(table);
            Dictionary<string, string> old = rows.FirstOrDefault(r => Get(r, "GUIDs") == Get(row, "GUIDs"));
            if (old == null) rows.Add(row);
            else if (!keepNewer || !(RowTime(old) > RowTime(row)))
                foreach (var f in row) old[f.Key] = f.Value;
        }

        List<Dictionary<string, string>> Table(string name)
        {
            if (!tables.TryGetValue(name, out var rows)) tables[name] = rows = new List<Dictionary<string, string>>();
            return rows;
        }

        static Dictionary<string, string> NewRow() { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }

        // A row element's fields; the handheld's local id is not kept.
        static Dictionary<string, string> RowOf(XmlElement el)
        {
            Dictionary<string, string> row = NewRow();
            foreach (XmlElement f in Elements(el))
                if (!f.LocalName.Equals("id", IC)) row[f.LocalName] = f.InnerText;
            return row;
        }

        static string Get(Dictionary<string, string> row, string field) { return row.TryGetValue(field, out string v) ? v : null; }

        static IEnumerable<XmlElement> Elements(XmlNode node) { return node.ChildNodes.OfType<XmlElement>(); }

        // The last child of that name (ServiceCalls.getDS appends UserName and Password).
        static string Field(XmlElement q, string name)
        {
            XmlElement el = Elements(q).LastOrDefault(e => e.LocalName == name);
            return el == null ? null : el.InnerText;
        }

        static XmlElement Doc(string xml)
        {
            if (string.IsNullOrEmpty(xml)) throw new Exception("Empty request");
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        // A row's time: the later of ChangeDateTime and CreateDateTime (a row never changed since
        // it was made on a handheld carries ChangeDateTime 1/1/0001).
        static DateTime? RowTime(Dictionary<string, string> row)
        {
            DateTime? change = Time(Get(row, "ChangeDateTime")), create = Time(Get(row, "CreateDateTime"));
            return change == null || create > change ? create : change;
        }

        static DateTime? Time(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (DateTime.TryParse(text, US, DateTimeStyles.None, out DateTime d)) return d;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return null;
        }

        static string Text(DateTime d) { return d.ToString("M/d/yyyy h:mm:ss tt", US); }

        static string Text(object value) { return value is DateTime d ? Text(d) : Convert.ToString(value, CultureInfo.InvariantCulture); }

        static DateTime Now()
        {
            DateTime now = DateTime.Now;
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }

        // A DataSet travels as XmlSerializer writes it: the schema, then the diffgram.
        static DataSet ReadDS(XmlElement el)
        {
            if (el == null || el.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true") return null;
            var ds = new DataSet();
            XmlElement schema = el["schema", SchemaNS], diffgram = el["diffgram", DiffgramNS];
            if (schema != null) ds.ReadXmlSchema(new XmlNodeReader(schema));
            if (diffgram != null) ds.ReadXml(new XmlNodeReader(diffgram), XmlReadMode.DiffGram);
            return ds;
        }

        static void WriteDS(XmlWriter w, string element, DataSet ds)
        {
            w.WriteStartElement(element, NS);
            ds.WriteXmlSchema(w);
            ds.WriteXml(w, XmlWriteMode.DiffGram);
            w.WriteEndElement();
        }

        static byte[] Envelope(Action<XmlWriter> body)
        {
            var ms = new MemoryStream();
            using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNS);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, SchemaNS);
                w.WriteStartElement("soap", "Body", SoapNS);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return ms.ToArray();
        }

        void Say(string line)
        {
            TextWriter log = Log;
            if (log != null) log.WriteLine(DateTime.Now.ToString("T", US) + " " + line);
        }
    }
}
