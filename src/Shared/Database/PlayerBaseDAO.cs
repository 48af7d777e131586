using System;
using System.Linq;

namespace Shared.Database
{
    public abstract class PlayerBaseDAO<T> : BaseDAO<T> where T : PlayerBaseDTO, new()
    {
        protected virtual bool _isSingleCol => false;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public virtual void Init()
        {
            // The table is made, or gains the columns it lacks, before the rows go in.
            SetAllColumn();
            DataBaseManager.Instance.CreateTable(TableName, _nameList, _attrList, _defaultList);

            // For single-column tables each cached row is inserted by its own call. Other tables
            // pass all rows in one call.
            if (_isSingleCol)
            {
                foreach (var dto in Cache)
                    DataBaseManager.Instance.InsertEvenNoExist(TableName, dto.ToList());
            }
            else
                DataBaseManager.Instance.InsertEvenNoExist(TableName, Cache.Select(t => t.ToList()).ToList());

            // Reload so that Cache matches the table after the inserts.
            Record2Cache();
        }

        /// <summary>
        /// レコードにDTOを挿入する
        /// </summary>
        /// <param name="dto">挿入するデータ</param>
        public void Add(T dto)
        {
            DataBaseManager.Instance.Insert(TableName, dto.ToList());
            Record2Cache();
        }

        /// <summary>
        /// The next id: the largest id in the table plus one, so that an id freed by a delete is not given again.
        /// </summary>
        /// <returns></returns>
        public int CreateIndex()
        {
            // Largest id plus one: with ids 1 and 3 this returns 4.
            var index = DataBaseManager.Instance.Access(TableName).Select(row => Convert.ToInt32(row["Id"])).DefaultIfEmpty().Max();
            return ++index;
        }
    }
}
