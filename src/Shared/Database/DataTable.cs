/*
 * Holds query results in memory: a DataTable keeps an ordered list of column names and a list of
 * DataRows, and each row is a dictionary from column name to value, filled by position.
 */
using System.Collections.Generic;

namespace Shared.Database
{
    public class DataRow : Dictionary<string, object>
    {
        public DataRow()
        {
        }

        /// <summary>
        /// A row of the given columns, each taking the value at its position.
        /// </summary>
        public DataRow(List<string> columns, List<object> values)
        {
            // Loops over the values, so columns needs at least values.Count entries; if a column
            // name repeats, the later value wins.
            for (var i = 0; i < values.Count; i++)
                this[columns[i]] = values[i];
        }

        public object this[string column]
        {
            get
            {
                // A missing column returns a new plain object rather than throwing; use Get to
                // choose the fallback.
                return TryGetValue(column, out object value) ? value : new object();
            }

            set
            {
                base[column] = value;
            }
        }

        public object Get(string key, object defaultValue)
        {
            return TryGetValue(key, out object value) ? value : defaultValue;
        }

    }

    public class DataTable
    {
        public List<string> Columns { get; set; }
        public List<DataRow> Rows { get; set; }

        public DataRow this[int row]
        {
            get
            {
                return Rows[row];
            }
        }

        public void AddRow(object[] values)
        {
            // Columns and Rows must be set first; Add throws on a repeated column name, and the
            // partial row then stays in Rows.
            Rows.Add(new DataRow());
            for (var column = 0; column < values.Length; column++)
                Rows[Rows.Count - 1].Add(Columns[column], values[column]);
        }
    }
}
