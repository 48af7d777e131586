/*
 * Downloads one master type over HTTP as a coroutine and hands the JSON to hooks that a subclass
 * overrides, first parsing it into the cache, then saving that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Shared.API;

namespace Shared.Database
{
    public abstract class MasterModel : BaseModel
    {
        protected virtual MasterType _masterType { get; }


        /// <summary>
        /// マスターデータDLの非同期処理
        /// メインスレッドから呼ぶこと
        /// </summary>
        /// <returns></returns>
        public IEnumerator Download(string url, Action onFailed = null)
        {
            var isSuccess = false;
            JsonNode data = null;

            yield return Http.GetMasterData(url, _masterType, json =>
            {
                data      = json;
                isSuccess = true;
            });

            if (data != null && data.Node != null)
                CacheFromJson(data);

            // isSuccess only records that the callback ran, so a callback with an empty node still
            // reaches SaveAllCache without CacheFromJson; onFailed runs only when the callback
            // never ran.
            if (isSuccess)
                SaveAllCache();
            else
                onFailed?.Invoke();
        }

        /// <summary>
        /// Json解析と値のセーブ
        /// </summary>
        /// <param name="json"></param>
        protected virtual void CacheFromJson(JsonNode json) { }

        /// <summary>
        /// キャッシュのセーブ
        /// </summary>
        protected virtual void SaveAllCache() { }
    }
}
