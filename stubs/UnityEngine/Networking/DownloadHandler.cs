// Stand-in for UnityEngine.Networking.DownloadHandler: the received body as bytes.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }
}
