using System.Collections.Generic;
using System.Linq;
using Shared.Master;

namespace Shared.Database
{
    /// <summary>
    /// Table access for the DAOs, over SQLiteHelper. Values go to the database as bound text.
    /// </summary>
    public class DataBaseManager : Singleton<DataBaseManager>
    {
        private static SQLiteHelper Db => SQLiteHelper.Instance;

        public IEnumerable<DataRow> Access(string table)
        {
            return Db.GetAllData(table).Rows;
        }

        /// <summary>
        /// Makes the table, or adds the columns it lacks.
        /// </summary>
        public void CreateTable(string table, List<string> names, List<string> attrs, List<string> defaults)
        {
            Db.CreateTable(table, attrs, names, defaults);
        }

        /// <summary>
        /// Writes the row over the one with the same key, or adds it, after making the table.
        /// </summary>
        public void Update(string table, List<string> names, List<string> attrs, List<string> defaults, List<object> values)
        {
            CreateTable(table, names, attrs, defaults);
            var query = "INSERT OR REPLACE INTO " + table + "(" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.Select(_ => "?")) + ");";
            Db.ExecuteWithValues(query, QueryBuilder.CreateDataList(new List<List<object>> { values })[0]);
        }

        /// <summary>
        /// The row is found by its key, which the values carry, so the row number adds nothing.
        /// </summary>
        public void Update(string table, List<string> names, List<string> attrs, List<string> defaults, List<object> values, int rowNumber)
        {
            Update(table, names, attrs, defaults, values);
        }

        public void InsertEvenNoExist(string table, List<object> values)
        {
            InsertEvenNoExist(table, new List<List<object>> { values });
        }

        /// <summary>
        /// Adds the rows whose key the table does not hold yet; the table must exist.
        /// </summary>
        public void InsertEvenNoExist(string table, List<List<object>> rows)
        {
            var names = Db.GetAllData(table).Columns;
            Db.InsertData(table, QueryBuilder.GetInsertAttriList(names), names, rows);
        }

        public void Insert(string table, List<object> values)
        {
            InsertEvenNoExist(table, values);
        }
    }
}
