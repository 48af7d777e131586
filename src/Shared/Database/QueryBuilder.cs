/*
 * Builds the SQL text and bind data for SQLite statements. GetInsertAttriList turns column names
 * into parameter placeholders, and InsertDataQuery pairs those names with the placeholders,
 * suffixed by a row count, in one insert statement. CreateDataList turns each DTO's enumerated
 * values into the strings to bind. QueryAddHash makes a SHA-256 tag over a key, the query and
 * marker text, for the caller to append after its query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Shared.Database
{
	public class QueryBuilder : UnityEngine.MonoBehaviour
	{
		public static List<string> GetInsertAttriList(List<string> attriList, List<string> defaultList = null)
        {
			List<string> insertAttriList = new List<string>();
			for (int iter = 0; iter < attriList.Count; iter++)
			{
				if (Equals(attriList[iter], "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL") == false)
                {
					if (defaultList == null)
                    {
                        if (iter < attriList.Count - 1)
                        {
                            insertAttriList.Add("@" + attriList[iter]);
                        }
                        else
                        {
                            insertAttriList.Add("@Flags");
                        }
                    }
					else if (defaultList[iter].Equals("NULL"))
						insertAttriList.Add("@" + attriList[iter]);
                    else
                        insertAttriList.Add(defaultList[iter]);
                }
            }
			return insertAttriList;
        }
		
		/// <summary>
		/// The skip test reads nameList, but the loop runs over attriList's count. Each kept column
		/// becomes "name type", plus a quoted DEFAULT unless its default is "NULL".
		/// </summary>
		public static string CreateTableQuery(string tableName, List<string> attriList, List<string> nameList, List<string> defaultList)
        {
			string fullCreateQuery = "CREATE TABLE " + tableName + "(";
			for (int iter = 0; iter < attriList.Count; iter++)
			{
				if (Equals(nameList[iter], "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL"))
	                continue;
				fullCreateQuery += nameList[iter] + " " + attriList[iter];
				if (defaultList != null && defaultList[iter].Equals("NULL") == false)
					fullCreateQuery += " DEFAULT " + Utils.SafeAddQuotes(defaultList[iter]);
				if (iter != attriList.Count - 1)
					fullCreateQuery += ", ";
			}
			fullCreateQuery += ");";
			return fullCreateQuery;
        }

		public static string InsertDataQuery(string tableName, List<string> nameList, int cnt)
        {
			List<string> attriList = GetInsertAttriList(nameList);
			string fullQuery = "insert or ignore into " + tableName + "(";
			foreach (var name in nameList)
				fullQuery += name + ", ";
			fullQuery = fullQuery.Substring(0, fullQuery.Length - 2);
			fullQuery += ") VALUES (";
			foreach (var attri in attriList)
				fullQuery += attri + "_" + cnt + ", ";
			fullQuery = fullQuery.Substring(0, fullQuery.Length - 2);
			fullQuery += ");";
			return fullQuery;
		}

		/// <summary>
		/// Each row's values as text to bind: null as "NULL", true/false as 1/0, an enum as its number.
		/// </summary>
		public static List<List<string>> CreateDataList<T>(List<T> dtoList)
        {
			// Each dto must be IEnumerable, or the cast throws; the invariant culture writes 1.5
			// as "1.5" in every locale.
			return dtoList.Select(dto => ((IEnumerable)dto).Cast<object>().Select(value =>
				value == null ? "NULL"
				: value is bool flag ? (flag ? "1" : "0")
				: value is Enum ? Convert.ToInt32(value).ToString()
				: Convert.ToString(value, CultureInfo.InvariantCulture)).ToList()).ToList();
        }

		/// <summary>
		/// The query's hash tag. It starts with ";" so that SQLite ends the statement there and
		/// leaves the tag in the tail it does not run.
		/// </summary>
		public static string QueryAddHash(string query)
        {
			const string QueryHashTag = "<QH>";
			// The hash input is the key, "<QH>", the query and "<QH>", in that order.
			string hash = Utils.GetSha256Hash(SQLiteHelper.Define.DB_HASH_KEY + QueryHashTag + query + QueryHashTag);
			return ";" + SQLiteHelper.Define.DB_HASH_TAG + hash + SQLiteHelper.Define.DB_HASH_TAG;
        }
	}
}
