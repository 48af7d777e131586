// Stand-in for UnityEngine.WWWForm: form fields sent url-encoded.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        internal HttpContent Content() => new FormUrlEncodedContent(fields);
    }
}
