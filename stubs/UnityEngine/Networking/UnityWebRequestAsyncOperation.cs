// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation: done once its request has ended.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        internal void Finish() => Complete();
    }
}
