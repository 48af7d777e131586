// Stand-in for UniTask's UniTaskCancellationExtensions: a token cancelled when an object is destroyed.
using System.Threading;
using Cysharp.Threading.Tasks.Triggers;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public static class UniTaskCancellationExtensions
    {
        public static CancellationToken GetCancellationTokenOnDestroy(this Component component)
            => component.GetAsyncDestroyTrigger().CancellationToken;
    }
}
