// Stand-in for UniTask's AsyncDestroyTrigger: a component whose token is cancelled when its object is destroyed.
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks.Triggers
{
    public static class AsyncTriggerExtensions
    {
        public static AsyncDestroyTrigger GetAsyncDestroyTrigger(this Component component)
        {
            var trigger = component.GetComponent<AsyncDestroyTrigger>();
            return trigger != null ? trigger : component.gameObject.AddComponent<AsyncDestroyTrigger>();
        }
    }

    public sealed class AsyncDestroyTrigger : MonoBehaviour
    {
        CancellationTokenSource cancellationTokenSource;

        /// <summary>Cancelled when the object is destroyed, whether or not it was ever active.</summary>
        public CancellationToken CancellationToken
        {
            get
            {
                if (cancellationTokenSource == null)
                {
                    cancellationTokenSource = new CancellationTokenSource();
                    gameObject.Destroyed += cancellationTokenSource.Cancel;
                }
                return cancellationTokenSource.Token;
            }
        }
    }
}
