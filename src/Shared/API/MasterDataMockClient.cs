using System;
using UnityEngine;
using Cysharp.Threading.Tasks;

namespace Shared.API
{
    public class MasterDataMockClient
    {
        private static readonly string MOCK_JSON_PATH;

        /// <summary>
        /// Same callback shape as MasterAPIClient.Get, but keyed by type instead of a URL.
        /// </summary>
        public void Get(string type,Action<JsonNode> onSuccess, Action onFail)
        {
        }
    }
}
