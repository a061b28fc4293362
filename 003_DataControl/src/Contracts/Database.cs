/*
 * Wraps a sqlite-net connection with typed helpers for reading and writing records through
 * IBusinessEntity. Search methods build SQL text against a table named data. Field names and sort
 * orders are checked against identifier patterns before they go into that SQL, and search values
 * are always passed as ? parameters. Date-range reads embed tick counts directly in the SQL, which
 * only matches because the default constructor stores DateTime values as ticks. The LINQ reads,
 * the save and the delete all lock one static object, shared by every instance and subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SQLite;

namespace DataControl.Contracts
{
    public class Database : SQLiteConnection
    {
        /// <summary>
        /// Static, so one lock is shared by every database subclass in the process, not one lock
        /// per connection.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Passing true stores DateTime columns as tick integers; GetItemsChanged compares against
        /// Ticks values and relies on this.
        /// </summary>
        public Database(String path)
            : base(path, true)
        {
        }

        public Database(String path, bool storeDateTimeAsTicks)
            : base(path, storeDateTimeAsTicks)
        {
        }

        public IEnumerable<T> GetItems<T>() where T : IBusinessEntity, new()
        {
            lock (locker)
            {
                // ToList runs the query inside the lock, so enumeration does not happen after the
                // lock is released.
                return (from i in Table<T>() select i).ToList();
            }
        }

        public IEnumerable<T> GetItems<T>(string strField, string strValue, string strOrderBy) where T : IBusinessEntity, new()
        {
            // Table-per-type mapping in sqlite-net names the table after the class (Data), and
            // SQLite matches table names without regard to case. A null strValue throws at
            // Contains on the next line.
            string strSQL = "select * from data where " + CheckFieldName(strField);

            // A % anywhere in the value switches to LIKE, so "Sm%" on Name builds "select * from
            // data where Name like ? COLLATE NOCASE", while "Smith" uses "= ?".
            if (strValue.Contains("%"))
            {
                strSQL += " like ?";
            }
            else
            {
                strSQL += " = ?";
            }
            // COLLATE NOCASE follows the comparison, so the match ignores case; the multi-field
            // search adds it after each comparison.
            strSQL += " COLLATE NOCASE ";

            // A null strOrderBy throws here at Trim, before CheckOrderBy is reached.
            if (strOrderBy.Trim() != "")
            {
                strSQL += " order by " + CheckOrderBy(strOrderBy);
            }

            return Query<T>(strSQL, new object[] { strValue });
        }

        public IEnumerable<T> GetItems<T>(string[] strField, string[] strValue, string strOrderBy) where T : IBusinessEntity, new()
        {
            // Each value binds to the ? of the field at the same index, so the two arrays must
            // line up one to one.
            if (strField.Length != strValue.Length)
            {
                throw new Exception("Feild and value lengths do not match for search");
            }

            string strSQL = "Select * from data where";

            // Example: fields {"Name","AccountNum"} and values {"A%","100"} give "Select * from
            // data where Name like ? COLLATE NOCASE  and  AccountNum = ? COLLATE NOCASE ". The
            // values array is then bound in that same order.
            for (int q = 0; q < strField.Length; q++)
            {
                if (q > 0)
                {
                    strSQL += " and ";
                }

                if (strValue[q].Contains("%"))
                {
                    strSQL += " " + CheckFieldName(strField[q]) + " like ?";
                }
                else
                {
                    strSQL += " " + CheckFieldName(strField[q]) + " = ?";
                }
                strSQL += " COLLATE NOCASE ";
            }

            // As in the single-field overload, an order of only spaces means no ordering.
            if (strOrderBy.Trim() == "")
            {
                return Query<T>(strSQL, strValue);
            }

            return Query<T>(strSQL + " order by " + CheckOrderBy(strOrderBy), strValue);
        }

        public IEnumerable<T> GetItemsChanged<T>(DateTime p_dtStart, DateTime p_dtMax) where T : IBusinessEntity, new()
        {
            // A record matches if either its create stamp or its change stamp falls inside the
            // inclusive range, in ticks.
            string strSQL = "select * from data where (CreateDateTime >= " + p_dtStart.Ticks + " and CreateDateTime <= " + p_dtMax.Ticks + " )  OR (ChangeDateTime >= " + p_dtStart.Ticks + " and ChangeDateTime <= " + p_dtMax.Ticks + " )";

            return Query<T>(strSQL, new object[] { "" });
        }

        public IEnumerable<T> GetItemsChanged<T>(DateTime p_dtStart, DateTime p_dtMax, string p_strOrder) where T : IBusinessEntity, new()
        {
            string strSQL = "select * from data where (CreateDateTime >= " + p_dtStart.Ticks + " and CreateDateTime <= " + p_dtMax.Ticks + " )  OR (ChangeDateTime >= " + p_dtStart.Ticks + " and ChangeDateTime <= " + p_dtMax.Ticks + " )";

            if (p_strOrder.Trim() != "")
            {
                strSQL += " order by " + CheckOrderBy(p_strOrder);
            }

            return Query<T>(strSQL, new object[] { "" });
        }

        private string DateToString(DateTime p_dt)
        {
            string strDate = p_dt.Year + "-";

            if (p_dt.Month < 10)
            {
                strDate += "0" + p_dt.Month + "-";
            }
            else
            {
                strDate += p_dt.Month + "-";
            }

            if (p_dt.Day < 10)
            {
                strDate += "0" + p_dt.Day + " ";
            }
            else
            {
                strDate += p_dt.Day + " ";
            }

            strDate += p_dt.Hour + ":";

            if (p_dt.Minute < 10)
            {
                strDate += "0" + p_dt.Minute + ":";
            }
            else
            {
                strDate += p_dt.Minute + ":";
            }

            if (p_dt.Second < 10)
            {
                strDate += "0" + p_dt.Second;
            }
            else
            {
                strDate += p_dt.Second;
            }

            return strDate;
        }

        /// <summary>
        /// Returns default(T), null for these classes, when no row has that id.
        /// </summary>
        public T GetItem<T>(int id) where T : IBusinessEntity, new()
        {
            lock (locker)
            {
                return Table<T>().Where(i => i.id == id).FirstOrDefault();
            }
        }

        public int SaveItem<T>(T item) where T : IBusinessEntity
        {
            return SaveItem<T>(item, false);
        }

        /// <summary>
        /// With blnSync false, the stamps are set here from the local clock and user. With blnSync
        /// true, the item's stamps and GUIDs are kept exactly as supplied, so synced data keeps the
        /// values it arrived with. The returned int is the rows-affected count from sqlite-net.
        /// </summary>
        public int SaveItem<T>(T item, bool blnSync) where T : IBusinessEntity
        {
            lock (locker)
            {
                // A nonzero id means the row already exists, so the whole record is rewritten by
                // key.
                if (item.id != 0)
                {
                    if (!blnSync)
                    {
                        // Stamps are shifted by the configured hour offset. For example, a
                        // TimeZoneDifference of 5 with a local time of 14:00 stores 09:00.
                        item.ChangeDateTime = DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference);
                        item.ChangeUser = GlobalFunctions.UserName;
                        item.ChangeMachine = GlobalFunctions.MachineName;
                    }
                    return Update(item);
                }

                if (!blnSync)
                {
                    // Create stamps and a new GUID are only assigned when the GUIDs value is null
                    // or empty. An item that already carries a GUIDs value keeps its existing
                    // create fields.
                    if (item.GUIDs == null || item.GUIDs == "")
                    {
                        item.GUIDs = GlobalFunctions.getNextGUIDs();
                        item.CreateDateTime = DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference);
                        item.CreateMachine = GlobalFunctions.MachineName;
                        item.CreateUser = GlobalFunctions.UserName;
                    }
                }
                // On insert, sqlite-net writes the new autoincrement key back into item.id.
                return Insert(item);
            }
        }

        public int DeleteItem<T>(T item) where T : IBusinessEntity
        {
            lock (locker)
            {
                return Delete(item);
            }
        }

        private static string CheckFieldName(string strField)
        {
            // The value must be one identifier, optionally padded with spaces. " Name " passes;
            // "Name;x" or "a.b" throws ArgumentException.
            if (strField == null || !Regex.IsMatch(strField, @"^\s*[A-Za-z_][A-Za-z0-9_]*\s*$"))
            {
                throw new ArgumentException("Invalid search field: " + strField);
            }
            return strField;
        }

        private static string CheckOrderBy(string strOrderBy)
        {
            // Only letters, digits, underscore, space and comma are allowed. "Name desc, id"
            // passes; anything with quotes, parentheses or semicolons throws ArgumentException.
            if (strOrderBy == null || !Regex.IsMatch(strOrderBy, @"^[A-Za-z0-9_ ,]*$"))
            {
                throw new ArgumentException("Invalid sort order: " + strOrderBy);
            }
            return strOrderBy;
        }
    }
}
