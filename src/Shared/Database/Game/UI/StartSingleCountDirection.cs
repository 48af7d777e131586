/*
 * Holds one shared countdown object whose start returns an already finished task, so an awaiting
 * caller continues without waiting.
 */
using Cysharp.Threading.Tasks;

namespace Shared.Database.Game.UI
{
    /// <summary>
    /// The single countdown before a start.
    /// </summary>
    public class StartSingleCountDirection
    {
        public static StartSingleCountDirection SingleCountDirectionController { get; } = new StartSingleCountDirection();

        /// <summary>
        /// Both flags are ignored.
        /// </summary>
        public UniTask StartCountDirectionAsync(bool isApplicated, bool isPossibleToSkip)
        {
            return UniTask.CompletedTask;
        }
    }
}
