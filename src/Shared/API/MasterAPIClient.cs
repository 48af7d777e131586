/*
 * Downloads zipped master data and passes the text of its first archive entry, parsed as JSON, to
 * the caller's callbacks. Get stores the callbacks in fields and starts the base request without
 * any, so results come back only through the overridden OnSuccess and OnError hooks.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine.Networking;

namespace Shared.API
{
    public class MasterAPIClient : BaseAPIClient
    {
        private Action<JsonNode> _onSuccess;
        private Action _onFail;

        public IEnumerator Get(string url, Action<JsonNode> onSuccess, Action onFail)
        {
            _onSuccess = onSuccess;
            _onFail    = onFail;
            return base.Get(url);
        }

        protected override void OnSuccess(DownloadHandler handler)
        {
            _onSuccess?.Invoke(JsonNode.Parse(GetUnzipData(handler.data)));
        }

        protected override void OnError(string msg = "")
        {
            Debug.LogError("Master data download failed: " + msg);
            _onFail?.Invoke();
        }

        /// <summary>
        /// The text of the first file in a zip archive.
        /// </summary>
        private string GetUnzipData(byte[] binary)
        {
            // Only the first entry is read; any others in the archive are ignored.
            using (var archive = new ZipArchive(new MemoryStream(binary)))
            using (var reader = new StreamReader(archive.Entries[0].Open()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
