using System;
using System.IO;
using UnityEngine;
using Cysharp.Threading.Tasks;

namespace Shared.API
{
    public class MasterDataMockClient
    {
        /// <summary>
        /// The master data shipped beside the game, each master type under its name.
        /// </summary>
        private static readonly string MOCK_JSON_PATH = Path.Combine(Path.GetDirectoryName(typeof(MasterDataMockClient).Assembly.Location), "Shared", "MasterData", "master.json");

        /// <summary>
        /// Same callback shape as MasterAPIClient.Get, but keyed by type instead of a URL.
        /// </summary>
        public void Get(string type,Action<JsonNode> onSuccess, Action onFail)
        {
            if (File.Exists(MOCK_JSON_PATH) == false)
            {
                onFail?.Invoke();
                return;
            }
            onSuccess?.Invoke(JsonNode.Parse(File.ReadAllText(MOCK_JSON_PATH))[type]);
        }
    }
}
