using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Shared.Database;
using UnityEngine;

namespace Shared.Database
{
    /// <summary>
    /// Base for table access. Subclasses set TableName, and SetAllColumn must fill the column lists
    /// that Save passes on.
    /// </summary>
    public abstract class BaseDAO<T> where T : BaseDTO, new()
    {
        public virtual string TableName { get; protected set; }

        protected struct AttrType
        {
            public const string PrimaryKey = "INTEGER PRIMARY KEY NOT NULL";
            public const string Integer    = "INTEGER NOT NULL";
            public const string Real       = "REAL NOT NULL";
            public const string Text       = "TEXT NOT NULL";
        }

        /// <summary>
        /// Null until Record2Cache or a subclass fills it. Values and Value read it as is.
        /// </summary>
        protected List<T>      Cache;
        public    IReadOnlyList<T> Values => Cache;
        public    T             Value  => Utility.GetRandomCollectionItem(Cache);

        /// <summary>
        /// The three lists are parallel: entry i of each describes the same column.
        /// </summary>
        protected List<string> _nameList    = new List<string>();
        protected List<string> _attrList    = new List<string>();
        protected List<string> _defaultList = new List<string>();

        /// <summary>
        /// データベースからキャッシュにレコードを格納する
        /// </summary>
        public void Record2Cache()
        {
            // Assigns a new list rather than changing the old one, so a list taken earlier from
            // Values keeps the old rows.
            Cache = DataBaseManager.Instance.Access(TableName).Select(Row2DTO).ToList();
        }

        /// <summary>
        /// DataRowのカラム情報をDTOにセットする
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <returns>DTO</returns>
        protected virtual T Row2DTO(DataRow row)
        {
            var dto = new T();
            dto.SetAll(row);

            return dto;
        }

        /// <summary>
        /// DTOの継承先で、全てのカラム情報を設定する処理
        /// </summary>
        protected virtual void SetAllColumn()
        { }

        /// <summary>
        /// One column for each public field of T, in declaration order. Id is the primary key; the
        /// others may be NULL, so that a column added later can join an existing table.
        /// </summary>
        protected void SetFieldColumns()
        {
            foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                var attr = field.Name == "Id" ? AttrType.PrimaryKey
                         : field.FieldType == typeof(string) || field.FieldType == typeof(DateTime) ? "TEXT"
                         : field.FieldType == typeof(float) ? "REAL"
                         : "INTEGER";
                SetColumn(field.Name, attr, "NULL");
            }
        }

        /// <summary>
        /// カラム情報をセットする
        /// </summary>
        /// <param name="name"></param>
        /// <param name="attr"></param>
        /// <param name="defaultVal"></param>
        protected void SetColumn(string name, string attr, string defaultVal)
        {
            _nameList.Add(name);
            _attrList.Add(attr);
            _defaultList.Add(defaultVal);
        }

        /// <summary>
        /// レコードにDTOを上書きする
        /// </summary>
        /// <param name="dto">セットするデータ</param>
        public void Save(T dto)
        {
            // Cleared first so that repeated saves do not add the same columns twice.
            _nameList.Clear();
            _attrList.Clear();
            _defaultList.Clear();

            SetAllColumn();
            DataBaseManager.Instance.Update(TableName, _nameList, _attrList, _defaultList, dto.ToList());
            Record2Cache();
        }

        /// <summary>
        /// レコードにDTOを上書きする
        /// </summary>
        /// <param name="cnd">検索条件</param>
        public void Save(Predicate<T> cnd)
        {
            _nameList.Clear();
            _attrList.Clear();
            _defaultList.Clear();

            SetAllColumn();

            // A match must exist: with none, FindIndex gives -1 and Cache[-1] throws. Rows are
            // one-based, so cached index 2 is written as row 3.
            var index = Cache.FindIndex(cnd);
            var dto   = Cache[index];

            DataBaseManager.Instance.Update(TableName, _nameList, _attrList, _defaultList, dto.ToList(), index + 1);
            Record2Cache();
        }

        /// <summary>
        /// キャッシュにあるものを全てレコードに格納する
        /// </summary>
        public virtual void SaveAll()
        {
            // Save replaces Cache instead of changing it, so this loop stays on the list taken at
            // the start.
            foreach (var dto in Cache)
            {
                Save(dto);
            }
        }
    }
}
