using System;
using System.Collections;
using Shared.Database;

namespace Shared.API
{
    /// <summary>
    /// Fetches master data: from the master server when a URL is set, otherwise from the data
    /// shipped with the game. Only a success calls back.
    /// </summary>
    public static class Http
    {
        public static IEnumerator GetMasterData(string url, MasterType masterType, Action<JsonNode> onSuccess)
        {
            if (string.IsNullOrEmpty(url))
            {
                new MasterDataMockClient().Get(masterType.ToString(), onSuccess, null);
                yield break;
            }
            // Each master type is served under its own name, e.g. http://127.0.0.1:8080/master/Game.
            yield return new MasterAPIClient().Get(url.TrimEnd('/') + "/" + masterType, onSuccess, null);
        }
    }
}
