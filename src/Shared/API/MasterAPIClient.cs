using System;
using System.Collections;
using UnityEngine.Networking;

namespace Shared.API
{
    public class MasterAPIClient : BaseAPIClient
    {
        /// <summary>
        /// Callbacks are kept in fields because the OnSuccess and OnError hooks take no callback
        /// arguments.
        /// </summary>
        private Action<JsonNode> _onSuccess;
        private Action _onFail;

        /// <summary>
        /// This overloads the base Get rather than overriding it, since the callback type differs.
        /// </summary>
        public IEnumerator Get(string url, Action<JsonNode> onSuccess, Action onFail)
        {
            return null;
        }

        protected override void OnSuccess(DownloadHandler handler)
        {
        }

        protected override void OnError(string msg = "")
        {
        }

        private string GetUnzipData(byte[] binary)
        {
            return null;
        }
    }
}
