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
        /// レコードの行数を取得しているようで、IDの作成に利用している。
        /// 現状のバグとしては、行数 == IDとして扱われているので、削除時に飛んだIDを挿入してDBとして整合性がなくなる
        /// </summary>
        /// <returns></returns>
        public int CreateIndex()
        {
            // Row count plus one: with 3 rows this returns 4.
            var index = DataBaseManager.Instance.Access(TableName).Select(Row2DTO).Count();
            return ++index;
        }
    }
}
