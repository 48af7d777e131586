/*
 * Logs the starting stage's number and hands back an already finished task, so callers awaiting it
 * continue immediately.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace RunAway.Scripts.Presenters
{
    /// <summary>
    /// Announces the stage that starts.
    /// </summary>
    public class StageStartPopup
    {
        /// <summary>
        /// One shared instance, built once when the class is first used.
        /// </summary>
        public static StageStartPopup Share { get; } = new StageStartPopup();

        public UniTask ShowPro(int stage)
        {
            Debug.Log($"[StageStartPopup] Stage {stage}");
            return UniTask.CompletedTask;
        }
    }
}
