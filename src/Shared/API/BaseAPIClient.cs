using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Shared.API
{
    public class BaseAPIClient
    {
        /// <summary>
        /// Subclasses override this to set a request timeout; the base value is zero.
        /// </summary>
        protected virtual int _timeout
        {
            get { return 0; }
        }

        public virtual IEnumerator Get(string url, Action<DownloadHandler> onSuccess = null, Action onFail = null)
        {
            return Send(UnityWebRequest.Get(url), onSuccess, onFail);
        }

        public virtual IEnumerator Post(string url, WWWForm form, Action<DownloadHandler> onSuccess, Action onFail = null)
        {
            return Send(UnityWebRequest.Post(url, form), onSuccess, onFail);
        }

        /// <summary>
        /// Sends the request; both the callback and the OnSuccess/OnError hook hear how it ended.
        /// </summary>
        private IEnumerator Send(UnityWebRequest req, Action<DownloadHandler> onSuccess, Action onFail)
        {
            using (req)
            {
                req.timeout = _timeout;
                yield return req.SendWebRequest();

                if (ValidateResponse(req))
                {
                    onSuccess?.Invoke(req.downloadHandler);
                    OnSuccess(req.downloadHandler);
                }
                else
                {
                    onFail?.Invoke();
                    OnError(req.error);
                }
            }
        }

        /// <summary>
        /// Override to decide whether a finished request counts as a success; the base accepts
        /// one that got its answer without a connection or HTTP error.
        /// </summary>
        protected virtual bool ValidateResponse(UnityWebRequest req)
        {
            return req.result == UnityWebRequest.Result.Success;
        }

        protected virtual void OnSuccess(DownloadHandler handler)
        {
        }

        protected virtual void OnError(string msg = "")
        {
        }

        /// <summary>
        /// Subclasses override this to set the retry limit; the base value is zero.
        /// </summary>
        protected virtual int MAX_RETRY_COUNT
        {
            get { return 0; }
        }

        /// <summary>
        /// Unlike Get and Post, the retry helpers hand the body over as a string.
        /// </summary>
        protected IEnumerator GetWithRetry(string url, Action<string> onSuccess, Action onFail = null)
        {
            return null;
        }

        protected IEnumerator PostWithRetry(string url, WWWForm form, Action<string> onSuccess, Action onFail = null)
        {
            return null;
        }
    }
}
