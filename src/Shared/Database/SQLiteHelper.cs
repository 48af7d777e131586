using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Shared.Master;
using UnityEngine;

namespace Shared.Database
{
    public class SQLiteHelper : Singleton<SQLiteHelper>
    {
        public static class Define
        {
            public static readonly string DB_NAME = "Master.sqlite";
            public static readonly string DB_HASH_KEY = "YOUR_DB_HASH_KEY";
            public static readonly string DB_HASH_TAG = "<HT>";
            public static readonly string DB_MISUSE_TAG = "<MT>";
            public static string DatabasePath => Application.persistentDataPath + "/" + DB_NAME;
            public static readonly int SQLITE_OK = 0;
            public static readonly int SQLITE_ERROR = 1;
            public static readonly int SQLITE_INTERVAL = 1000;
            public static readonly int SQLITE_ROW = 100;
            public static readonly int SQLITE_DONE = 101;
            public const int SQLITE_INTEGER = 1;
            public const int SQLITE_FLOAT = 2;
            public const int SQLITE_TEXT = 3;
            public const int SQLITE_BLOB = 4;
            public const int SQLITE_NULL = 5;
        }

        private enum TableState
        {
            NOT_EXIST_TABLE,
            EXIST_TABLE,
            ERROR_PREPARE_SQL,
            ERROR_EXECUTE_SQL,
            ERROR_UNKNOWN
        }
        
        System.IntPtr DatabasePtr;

        const string Dllimport = "sqlcipher";
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_open", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_open(string filename, out System.IntPtr db);
        
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_close", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_close(System.IntPtr db);
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_prepare_v2", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_prepare_v2(System.IntPtr db, string zSql, int nByte, out System.IntPtr ppStmpt, System.IntPtr pzTail);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_step", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_step(System.IntPtr stmHandle);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_reset", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_reset(System.IntPtr stmHandle);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_finalize", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_finalize(System.IntPtr stmHandle);
        
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_errmsg", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern System.IntPtr _sqlite3_errmsg(System.IntPtr db);
        
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_exec", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_exec(IntPtr db, string sql, IntPtr callback, IntPtr args, out IntPtr errorMessage);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_int", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_column_int (System.IntPtr stmHandle, int iCol);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_int64", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern long _sqlite3_column_int64 (System.IntPtr stmHandle, int iCol);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_text", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern System.IntPtr _sqlite3_column_text (System.IntPtr stmHandle, int iCol);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_double", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern double _sqlite3_column_double (System.IntPtr stmHandle, int iCol);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_blob", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern System.IntPtr _sqlite3_column_blob (System.IntPtr stmHandle, int iCol);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_bytes", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_column_bytes (System.IntPtr stmHandle, int iCol);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_count", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_column_count (System.IntPtr stmHandle);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_name", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern System.IntPtr _sqlite3_column_name (System.IntPtr stmHandle, int iCol);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_column_type", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_column_type (System.IntPtr stmHandle, int iCol);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_bind_parameter_index", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_bind_parameter_index(IntPtr stmHandle, string key);

        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_bind_int64", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_bind_int64 (IntPtr stmHandle, int index, long val);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_bind_text", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_bind_text (IntPtr stmHandle, int index, byte[] value, int length, IntPtr freeType);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_bind_double", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_bind_double (IntPtr stmHandle, int index, double value);
            
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_clear_bindings", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_clear_bindings(IntPtr stmHandle);
        
        [DllImport(dllName: Dllimport, EntryPoint = "sqlite3_key", CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.PreserveSig)]
        static extern int _sqlite3_key(IntPtr db, string key, int len);

        public int Open(bool isHashCheck = false)
        {
            string localPath = Define.DatabasePath;
            int iRes = _sqlite3_open(localPath, out DatabasePtr);
            
            if (iRes != Define.SQLITE_OK)
            {
                try
                {
                    var dataPath = localPath.Remove(localPath.Length - 14);
                }
                catch (Exception e)
                {
                    CHelper.LogTest("Data Path Error : " + e.Message);
                }
            }

            return iRes;
        }

        public void Close(bool isHashCheck = false)
        {
            int iRes = _sqlite3_close(DatabasePtr);
            if (iRes != Define.SQLITE_OK)
                CHelper.LogTest("Sqlite3_Close Error" + iRes, LogPath.Local);
            DatabasePtr = System.IntPtr.Zero;
        }

        public int CreateTable(string tableName, List<string> attriList, List<string> nameList, List<string> defaultList = null)
        {
            int res;
            TableState tableState = GetTableState(tableName);
            if (tableState == TableState.EXIST_TABLE) //exist
            {
                if (defaultList != null)
                {
                    bool result = IsLackingForColumns(tableName, attriList, nameList);
                    List<string> newAttrList = new List<string>();
                    List<string> newNameList = new List<string>();
                    if (result)
                    {
                        for (int i = 0; i < defaultList.Count; i++)
                        {
                            if (defaultList[i].Equals("NULL"))
                            {
                                newNameList.Add(nameList[i]);
                                newAttrList.Add(attriList[i]);
                            }
                        }
                        AlterTable(nameList.Count, tableName, newAttrList, newNameList);
                    }
                }
                res = Define.SQLITE_OK;
            }
            else if (tableState == TableState.NOT_EXIST_TABLE) // not exist
            {
                string query = QueryBuilder.CreateTableQuery(tableName, attriList, nameList, defaultList);
                query += QueryBuilder.QueryAddHash(query);
                res = ExecuteNonQuery(query);
            }
            else
            {
                res = (int) tableState;
            }

            return res;
        }
        
        TableState GetTableState(string tableName)
        {
            //sqlite_master 데이터로부터 등록된 테이블이 존재 한다면 stm에 값이 들어 옴
            TableState state = TableState.NOT_EXIST_TABLE;
            string Query =
                "SELECT * FROM sqlite_master WHERE type = 'table' AND UPPER(tbl_name) = '" + tableName.ToUpper().Replace("'", "''") + "';";
            Query += QueryBuilder.QueryAddHash(Query);
            IntPtr stmSelect;
            int iPrepareRes = Prepare(Query, out stmSelect);

            if (iPrepareRes == Define.SQLITE_OK)
            {
                int iStepRes = _sqlite3_step(stmSelect);
                if (iStepRes == Define.SQLITE_ROW)
                {
                    state = TableState.EXIST_TABLE;
                }

                ExecuteReset(stmSelect);
            }
            else
            {
                // 에러 발생
                state = TableState.ERROR_PREPARE_SQL;
            }

            Finalize(stmSelect);
            return state;
        }

        bool IsLackingForColumns(string tableName, List<string> attrList, List<string> nameList)
        {
            var dataTable = ExecuteQuery("SELECT sql FROM sqlite_master WHERE type='table' AND name='" + tableName?.Replace("'", "''") + "'");
            var sqlColumn = dataTable.Columns[0]; // sql을 뽑아옴
            var sql = dataTable.Rows[0][sqlColumn];
            var nameFromDB = new List<string>();
			var attrFromDB = new List<string>();

			var notNull = false;
			var uPrimary = false;
			var primaryA = false;
			var constraint = false;
			var collate = false;
            var notNullF = false;
            var uPrimaryF = false;
            var primaryAF = false;
            var constraintF = false;
            var collateF = false;

			attrFromDB = Utils.Split(sql.ToString());
            int attrCount = attrFromDB.Count;
			for (var i = 0; i < attrFromDB.Count; i++)
				if (attrFromDB[i].Equals(")"))
					attrFromDB.RemoveAt(i--);

            for (int j = 0; j < attrFromDB.Count; j++) 
            {
                var attrBool = primaryAF && attrFromDB[j].Equals("AUTOINCREMENT");
				if (primaryA == false)
                	primaryA = attrFromDB[j].Equals("PRIMARY");
                if (attrBool == true)
					--j;
            }

            string[] attrsFromDB = new string[attrCount];
            attrFromDB.CopyTo(attrsFromDB);
            attrFromDB.Clear();
            
            for (int j = 0; j < attrCount; j++)
            {
                var attrBool = !primaryA && j == 0;
				
                if (attrBool == false)
				{
					if (Equals(attrsFromDB[j], "UNIQUE") == true)
                        uPrimary = true;
					else if (Equals(attrsFromDB[j], "PRIMARY") == true)
                        primaryA = true;
					else if (Equals(attrsFromDB[j], "AUTOINCREMENT") == true)
                        continue;
					else if (Equals(attrsFromDB[j], "NOT") == true)
                        notNull = true; // 이건 NOT NULL 체크하는 거 NULL은 당연히 기본값이라 추가 안해줌
					else if (Equals(attrsFromDB[j], "NULL") == true)
                        if (Equals(attrsFromDB[j - 1], "NOT") == false && Equals(attrsFromDB[j - 1], "(") == false)
                            continue;
                        else if (Equals(attrsFromDB[j - 2], "COLLATE") == true)
                            continue;
                        else if (primaryA == true)
                            continue;
                        else if (uPrimary == true)
                            continue;
                       
                        else if (notNull == true)
                            continue;
					
					else if (Equals(attrsFromDB[j], "CONSTRAINT") == true)
						constraint = true;
					else if (Equals(attrsFromDB[j], "COLLATE") == true)
						collate = true;
					else if (Equals(attrsFromDB[j], "ON") == true)
						continue;
					else if (Equals(attrsFromDB[j], "CONFLICT") == true)
						continue;
                    else if (attrsFromDB[j].Equals(",") == false)
                    {
                        if (Equals(attrsFromDB[j - 1], "NULL") == true)
                        {
                            if (Equals(attrsFromDB[j], "NULL") == false)
                                continue;
                            attrFromDB.Add(attrsFromDB[j] + " " + attrsFromDB[j]);
                            continue;
                        }
						else
                            if (Equals(attrsFromDB[j - 1], "NULL") == false)
							    attrsFromDB[j] = attrsFromDB[j - 1] + " " + attrsFromDB[j];
                    if (j != attrCount - 1)
                        if (Equals(attrsFromDB[j + 1], "NOT") == true || Equals(attrsFromDB[j + 1], "NULL") == true)
                            continue;
                    
                    if (notNull == true)
                    {
                        attrFromDB.Add("NOT NULL");
                        notNullF = true;
                        notNull = false;
                    }
                    else if (uPrimary == true)
                    {
                        attrFromDB.Add("UNIQUE");
                        uPrimaryF = true;
                        uPrimary = false;
                    }
                    else if (primaryA == true)
                    {
                        attrFromDB.Add("PRIMARY KEY AUTOINCREMENT");
                        primaryAF = true;
                        primaryA = false;
                    }
                    else if (constraint == true)
                    {
                        attrFromDB.Add("CONSTRAINT");
                        constraintF = true;
                        constraint = false;
                    }
                    else if (collate == true)
                    {
                        attrFromDB.Add("COLLATE");
                        collateF = true;
                        collate = false;
                    }
						else
							attrFromDB.Add(attrsFromDB[j]);
                    }
                }
            }
            nameFromDB.AddRange(GetAllData(tableName).Columns); // the table's own columns
            for (int j = 0; j < attrList.Count; j++)
            {
                if (Equals(attrFromDB.Count, attrList.Count))
                    if (Equals(attrFromDB[j], attrList[j]) == false)
                        return false;
                if (Equals(nameFromDB.Count, nameList.Count))
                    if (Equals(nameFromDB[j], nameList[j]) == false)
                        return false;
            }

            return nameFromDB.Count < nameList.Count; // lacking: fewer columns than wanted
        }
        bool AlterTable(int prevCnt, string tableName, List<string> attrList, List<string> nameList)
        {
            var dataTable = ExecuteQuery("SELECT sql FROM sqlite_master WHERE type='table' AND name='" + tableName?.Replace("'", "''") + "'");
            var sqlColumn = dataTable.Columns[0]; // sql을 뽑아옴
            var sql = dataTable.Rows[0][sqlColumn];
            var nameFromDB = GetAllData(tableName).Columns; // the table's own columns
			var attrFromDB = new List<string>();

			var notNull = false;
			var uPrimary = false;
			var primaryA = false;
			var constraint = false;
			var collate = false;
            var notNullF = false;
            var uPrimaryF = false;
            var primaryAF = false;
            var constraintF = false;
            var collateF = false;

			attrFromDB = Utils.Split(sql.ToString());
            int attrCount = attrFromDB.Count;
			for (var i = 0; i < attrFromDB.Count; i++)
				if (attrFromDB[i].Equals(")"))
					attrFromDB.RemoveAt(i--);

            for (int j = 0; j < attrFromDB.Count; j++) 
            {
                var attrBool = primaryAF && attrFromDB[j].Equals("AUTOINCREMENT");
				if (primaryA == false)
                	primaryA = attrFromDB[j].Equals("PRIMARY");
                if (attrBool == true)
					--j;
            }

            string[] attrsFromDB = new string[attrCount];
            attrFromDB.CopyTo(attrsFromDB);
            attrFromDB.Clear();
            
            for (int j = 0; j < attrCount; j++)
            {
                var attrBool = !primaryA && j == 0;

                if (attrBool == false)
				{
					if (Equals(attrsFromDB[j], "UNIQUE") == true)
                        uPrimary = true;
					else if (Equals(attrsFromDB[j], "PRIMARY") == true)
                        primaryA = true;
					else if (Equals(attrsFromDB[j], "AUTOINCREMENT") == true)
                        continue;
					else if (Equals(attrsFromDB[j], "NOT") == true)
                        notNull = true; // 이건 NOT NULL 체크하는 거 NULL은 당연히 기본값이라 추가 안해줌
					else if (Equals(attrsFromDB[j], "NULL") == true)
                        if (Equals(attrsFromDB[j - 1], "NOT") == false && Equals(attrsFromDB[j - 1], "(") == false)
                            continue;
                        else if (Equals(attrsFromDB[j - 2], "COLLATE") == true)
                            continue;
                        else if (primaryA == true)
                            continue;
                        else if (uPrimary == true)
                            continue;
                       
                        else if (notNull == true)
                            continue;
					
					else if (Equals(attrsFromDB[j], "CONSTRAINT") == true)
						constraint = true;
					else if (Equals(attrsFromDB[j], "COLLATE") == true)
						collate = true;
					else if (Equals(attrsFromDB[j], "ON") == true)
						continue;
					else if (Equals(attrsFromDB[j], "CONFLICT") == true)
						continue;
                    else if (attrsFromDB[j].Equals(",") == false)
                    {
                        if (Equals(attrsFromDB[j - 1], "NULL") == true)
                        {
                            if (Equals(attrsFromDB[j], "NULL") == false)
                                continue;
                            attrFromDB.Add(attrsFromDB[j] + " " + attrsFromDB[j]);
                            continue;
                        }
						else
                            if (Equals(attrsFromDB[j - 1], "NULL") == false)
							    attrsFromDB[j] = attrsFromDB[j - 1] + " " + attrsFromDB[j];
                    if (j != attrCount - 1)
                        if (Equals(attrsFromDB[j + 1], "NOT") == true || Equals(attrsFromDB[j + 1], "NULL") == true)
                            continue;
                    
                    if (notNull == true)
                    {
                        attrFromDB.Add("NOT NULL");
                        notNullF = true;
                        notNull = false;
                    }
                    else if (uPrimary == true)
                    {
                        attrFromDB.Add("UNIQUE");
                        uPrimaryF = true;
                        uPrimary = false;
                    }
                    else if (primaryA == true)
                    {
                        attrFromDB.Add("PRIMARY KEY AUTOINCREMENT");
                        primaryAF = true;
                        primaryA = false;
                    }
                    else if (constraint == true)
                    {
                        attrFromDB.Add("CONSTRAINT");
                        constraintF = true;
                        constraint = false;
                    }
                    else if (collate == true)
                    {
                        attrFromDB.Add("COLLATE");
                        collateF = true;
                        collate = false;
                    }
						else
							attrFromDB.Add(attrsFromDB[j]);
                    }
                }
            }

			var res = Define.SQLITE_ERROR;
			TransactionStart();
            for (int iter = 0; iter < nameList.Count;iter++)
            {
				if (Equals(attrList.Count, 0) == true)
					break;
                if (nameFromDB.Contains(nameList[iter]))
                    continue; // only the columns the table lacks

                string query = "ALTER TABLE " + tableName + " ADD COLUMN " + nameList[iter] + " " + attrList[iter];
                query += QueryBuilder.QueryAddHash(query);
                res = ExecuteNonQuery(query);
                if (res != Define.SQLITE_OK)
	                break;
            }

            if (res == Define.SQLITE_OK)
            {
				TransactionCommit(IntPtr.Zero);
				return true;
            }
			else
            {
				TransactionRollBack(IntPtr.Zero);
				return false;
            }
        }
        
        public int TransactionStart()
        {
            string query = "BEGIN;";
            const string QueryHashTag = "<QH>";
            string hash = Utils.GetSha256Hash(Define.DB_HASH_KEY + QueryHashTag + query + QueryHashTag);
            query += Define.DB_HASH_TAG + hash + Define.DB_HASH_TAG;
            return ExecuteNonQuery(query);
        }
        
        public int Prepare(string query, out IntPtr stm)
        {
            if (DatabasePtr == IntPtr.Zero)
                Open();

            int res = _sqlite3_prepare_v2(DatabasePtr, query, -1, out stm, IntPtr.Zero);
            if (res != Define.SQLITE_OK)
            {
                CHelper.LogTest("Query => | " + query, LogPath.Local);
                CHelper.LogTest("Raw Query => | " + query, LogPath.Local);
                CHelper.LogTest("prepare failed:res =>" + res, LogPath.Local);
            }

            return res;
        }

        int ParameterBinding(IntPtr stm, List<string> attrList, List<List<string>> dataList)
        {
            
            if (DatabasePtr == IntPtr.Zero)
                Open();
            
            int res = Define.SQLITE_ERROR;
            TransactionCommit(stm); // SQLite sets the safety level only outside a transaction
            res = _sqlite3_exec(DatabasePtr,"PRAGMA synchronous = 0",IntPtr.Zero,IntPtr.Zero,out IntPtr message);
            TransactionStart();
            if (res == Define.SQLITE_OK)
            {
                int interval = Define.SQLITE_INTERVAL;
                for (int itr = 0; itr < dataList.Count; ++itr)
                {
                    for (int i = 0; i < dataList[itr].Count; i++)
                    {
                        // The one statement is reused for every row, so its names carry the row count.
                        int index = _sqlite3_bind_parameter_index(stm, attrList[i] + "_" + dataList.Count);
                        if (index == 0)
                            Debug.LogError("Attr => " + attrList[i]);
                        if (dataList[itr][i].Equals("NULL"))
                        {
                            res = _sqlite3_bind_text(stm, index, null, -1, IntPtr.Zero);
                        }
                        else
                        {
                            byte[] pUtf = Encoding.UTF8.GetBytes(dataList[itr][i]);
                            // -1 (SQLITE_TRANSIENT): SQLite copies the bytes, which may move once the call returns.
                            res = _sqlite3_bind_text(stm, index, pUtf, pUtf.Length, new IntPtr(-1));
                        }
                        if (res != Define.SQLITE_OK)
                            break;
                    }
                    if (res != Define.SQLITE_OK)
                    {
                        Debug.Log("Transaction : Something went wrong, abort...");
                        break;
                    }
                    int result = ExecuteSQL(stm);
                    if (result != Define.SQLITE_DONE)
                    {
                        Debug.Log("Transaction : ExecBinding Failed, abort..");
                        res = result;
                        break;
                    }
                    ExecuteReset(stm);

                    if (itr == interval - 1)
                    {
                        TransactionCommit(stm);
                        interval += Define.SQLITE_INTERVAL;
                        TransactionStart();
                    }
                }
            }
            else
            {
                Debug.LogError("Pragma Exec ERROR");
            }
            if (res == Define.SQLITE_OK)
                TransactionCommit(stm);
            else
                TransactionRollBack(stm); // the failed batch goes, not a part of it
            int syncRes = _sqlite3_exec(DatabasePtr, "PRAGMA synchronous = 2", IntPtr.Zero, IntPtr.Zero, out IntPtr message2);
            TransactionStart(); // open again for InsertData's END
            if (res == Define.SQLITE_OK)
                res = syncRes;
            if (res != Define.SQLITE_OK)
                Debug.LogError("Binding Failed && PRAGMA SYNCHRONOUS=2 ERROR!!");
            return res;
        }
        
        public int ExecuteSQL(IntPtr stm)
        {
            return _sqlite3_step(stm);
        }

        public DataTable ExecuteQuery(string query)
        {
            if (DatabasePtr == IntPtr.Zero)
                Open();

            Prepare(query, out IntPtr stmSelect);
            DataTable dataTable = null;
            CreateDataTable(stmSelect, ref dataTable);
            
            ExecuteReset(stmSelect);
            Finalize(stmSelect);
            return dataTable;
        }
        
        protected int ExecuteReset(IntPtr StmHandle)
        {
            return _sqlite3_reset(StmHandle);
        }

        protected int ExecuteBindingClear(IntPtr stm)
        {
            return _sqlite3_clear_bindings(stm);
        }

        string GetColumnName(IntPtr StmHandle, int Index)
        {
            IntPtr pSrc = _sqlite3_column_name(StmHandle, Index);
            return Marshal.PtrToStringAnsi(pSrc);
        }

        void CreateDataTable(IntPtr StmHandle, ref DataTable DataTable)
        {
            DataTable = new DataTable();
            DataTable.Columns = new List<string>();
            DataTable.Rows = new List<DataRow>();

            int ColumnCount = _sqlite3_column_count(StmHandle);
            for (int i = 0; i < ColumnCount; ++i)
                DataTable.Columns.Add(GetColumnName(StmHandle, i));

            while (true)
            {
                int res = _sqlite3_step(StmHandle);
                if (res != Define.SQLITE_ROW)
                {
                    if (res != Define.SQLITE_DONE)
                        CHelper.LogTest("Sqlite3_Step Error =>" + res, LogPath.Local);
                    break;
                }
                
                DataTable.Rows.Add(new DataRow());
                for (int i = 0; i < ColumnCount; ++i)
                {
                    switch (_sqlite3_column_type(StmHandle, i))
                    {
                        case Define.SQLITE_INTEGER:
                            DataTable.Rows[DataTable.Rows.Count - 1].Add(key: DataTable.Columns[i],
                                value: _sqlite3_column_int64(StmHandle, i)); // 64-bit, for the time stamps
                            break;
                        case Define.SQLITE_FLOAT:
                            DataTable.Rows[DataTable.Rows.Count - 1].Add(key: DataTable.Columns[i],
                                value: _sqlite3_column_double(StmHandle, i));
                            break;
                        case Define.SQLITE_BLOB:
                            int length = _sqlite3_column_bytes(StmHandle, i);
                            byte[] bytes = new byte[length];
                            Marshal.Copy(_sqlite3_column_blob(StmHandle, i), bytes, 0, length);
                            DataTable.Rows[DataTable.Rows.Count - 1].Add(key: DataTable.Columns[i],
                                value: bytes);
                            break;
                        case Define.SQLITE_NULL:
                            DataTable.Rows[DataTable.Rows.Count - 1].Add(key: DataTable.Columns[i],
                                value: null);
                            break;
                        default:
                            DataTable.Rows[DataTable.Rows.Count - 1].Add(key: DataTable.Columns[i],
                                value: Marshal.PtrToStringAnsi(_sqlite3_column_text(StmHandle, i)));
                            break;
                    }
                }
            }
        }
        
        protected int ExecDeleteAll(string tableName)
        {
            string query = "DELETE FROM " + tableName;
            query += QueryBuilder.QueryAddHash(query);
            return ExecuteNonQuery(query);
        }

        public int TransactionRollBack(IntPtr stm)
        {
            string query = "ROLLBACK;";
            const string QueryHashTag = "<QH>";
            string hash = Utils.GetSha256Hash(Define.DB_HASH_KEY + QueryHashTag + query + QueryHashTag);

            query += Define.DB_HASH_TAG + hash + Define.DB_HASH_TAG;
            int bufSize = Encoding.UTF8.GetByteCount(query) + 1;
            _sqlite3_prepare_v2(DatabasePtr, query, bufSize, out stm, IntPtr.Zero);
            int res = _sqlite3_step(stm);
            #if UNITY_EDITOR || DEV_SERVER
            if(res != Define.SQLITE_DONE)
                Debug.LogError("Sqlite TransactionRollBack Failed :" + res + " Query => " + query);
            #endif
            res = ExecuteReset(stm);
            Finalize(stm);
            return res;
        }

        public int TransactionCommit(IntPtr stm)
        {
            string query = "END;";
            const string QueryHashTag = "<QH>";
            string hash = Utils.GetSha256Hash(Define.DB_HASH_KEY + QueryHashTag + query + QueryHashTag);
            
            query += Define.DB_HASH_TAG + hash + Define.DB_HASH_TAG;
            Prepare(query, out stm);
            int res = _sqlite3_step(stm);
            #if UNITY_EDITOR || DEV_SERVER
            if(res != Define.SQLITE_DONE)
                Debug.LogError("Sqlite TransactionCommit Failed :" + res + " Query => " + query);
            #endif
            res = ExecuteReset(stm);
            Finalize(stm);
            return res;
        }

        public void Finalize(IntPtr stm, bool isHashCheck = false)
        {
            int iRes = _sqlite3_finalize(stm);
            if (iRes != Define.SQLITE_OK)
                CHelper.LogTest("Sqlite3_Finalize Error", LogPath.Local);
        }
        
        public bool DropTable(string tableName)
        {
            string query = "DROP TABLE " + tableName;
            query += QueryBuilder.QueryAddHash(query);
            
            int res = ExecuteNonQuery(query);
            return res == Define.SQLITE_OK;
        }
        
        public int CountAllData(string tableName)
        {
            string query = "SELECT * FROM " + tableName;
            var dataTable = ExecuteQuery(query);
            
            return dataTable.Rows.Count;
        }

        public void InsertInitData(string tableName)
        {
            string query = "SELECT * FROM " + tableName + " WHERE FLAGS='INIT';";
            query += QueryBuilder.QueryAddHash(query);
            var dataTable = ExecuteQuery(query);
            
            if (dataTable.Rows.Count == 0)
            {
                query = "insert or ignore into " + tableName + "(Flags) VALUES ('INIT');";
                query += QueryBuilder.QueryAddHash(query);
                ExecuteQuery(query);
            }
        }
        
        public DataTable GetDataById(string tableName, string Id)
        {
            string query = "SELECT * FROM " + tableName + " WHERE Id='" + Id?.Replace("'", "''") + "';";
            return ExecuteQuery(query);
        }
        public DataTable GetAllData(string tableName)
        {
            string query = "SELECT * FROM " + tableName;
            return ExecuteQuery(query);
        }

        public int InsertData<T>(string tableName, List<string> attrList, List<string> nameList, List<T> dtoList)
        {
            string fullQuery = QueryBuilder.InsertDataQuery(tableName, nameList, dtoList.Count);
            fullQuery += QueryBuilder.QueryAddHash(fullQuery);
            var res = Prepare(fullQuery, out IntPtr stm);
            
            if (res != Define.SQLITE_OK)
            {
                return res;
            }
            
            fullQuery = "BEGIN;";
            fullQuery += QueryBuilder.QueryAddHash(fullQuery);
            ExecuteQuery(fullQuery);
            
            List<List<string>> dataList = QueryBuilder.CreateDataList(dtoList);
            res = ParameterBinding(stm, attrList, dataList);
            Finalize(stm);

            fullQuery = "END;";
            fullQuery += QueryBuilder.QueryAddHash(fullQuery);
            int endRes = ExecuteNonQuery(fullQuery);
            
            return res == Define.SQLITE_OK ? endRes : res;
        }
        
        /// <summary>
        /// Runs one statement whose ? parameters take the values in order; "NULL" binds NULL.
        /// </summary>
        public int ExecuteWithValues(string query, List<string> values)
        {
            int res = Prepare(query, out IntPtr stm);
            for (int i = 0; res == Define.SQLITE_OK && i < values.Count; i++)
            {
                byte[] pUtf = values[i].Equals("NULL") ? null : Encoding.UTF8.GetBytes(values[i]);
                res = _sqlite3_bind_text(stm, i + 1, pUtf, pUtf?.Length ?? -1, new IntPtr(-1));
            }
            if (res == Define.SQLITE_OK)
                res = ExecuteSQL(stm) == Define.SQLITE_DONE ? Define.SQLITE_OK : Define.SQLITE_ERROR;
            Finalize(stm);
            return res;
        }

        private int ExecuteNonQuery(string query)
        {
            query += QueryBuilder.QueryAddHash(query);

            int res = Prepare(query, out IntPtr stm);
            if (res != Define.SQLITE_OK)
            {
                Finalize(stm);
                return res;
            }
            res = _sqlite3_step(stm);
            
            Finalize(stm);
            return res == Define.SQLITE_DONE ? Define.SQLITE_OK : Define.SQLITE_ERROR;
        }
    }
}
