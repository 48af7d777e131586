/*
 * Loads a master table from parsed JSON: the header arrays become the column name, type and
 * default lists, and every record becomes a DTO through BaseDAO's Row2DTO. Each record's values
 * are first picked by the index dictionary, then paired with the column names.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Database
{
    public abstract class MasterDAO<T> : BaseDAO<T> where T : MasterVO, new()
    {
        /// <summary>
        /// Jsonの情報をテーブル作成用の変数に入れる
        /// </summary>
        /// <param name="json"></param>
        public void CacheFromJson(JsonNode json)
        {
            _nameList     = json["Header"]["Name"].AsArray.Values.Select(n => n.Value).ToList();
            _attrList     = json["Header"]["Attr"].AsArray.Values.Select(n => n.Value).ToList();
            _defaultList  = json["Header"]["DefaultValues"].AsArray.Values.Select(n => n.Value).ToList();
            // Must follow the _nameList assignment, since CreateDataRow pairs the picked values
            // with that list.
            Cache         = json["Records"].AsArray.Values.Select(record => Row2DTO(CreateDataRow(record.AsArray.Values.Select(n => (object)n.Value).ToList(), json["IndexDictionary"].AsIntDictionary))).ToList();
        }

        /// <summary>
        /// DataTableの子要素のデータセット
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="indexDict"></param>
        /// <returns></returns>
        private DataRow CreateDataRow(List<object> objs, Dictionary<int, int> indexDict)
        {
            var retList = new List<object>();
            // Keys are not read; each value is a position in the record, taken in the dictionary's
            // enumeration order.
            foreach (var pair in indexDict)
            {
                retList.Add(objs[pair.Value]);
            }

            return new DataRow(_nameList, retList);
        }

        public override void SaveAll()
        {
            foreach (var dto in Cache)
            {
                Save(dto);
            }
        }
    }
}
