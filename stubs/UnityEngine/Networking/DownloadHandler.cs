// Stand-in for UnityEngine.Networking.DownloadHandler: the received body as bytes and as UTF-8 text.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }
}
