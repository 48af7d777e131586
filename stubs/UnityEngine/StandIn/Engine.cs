// Stand-in for the Unity player loop: the host-side API (boot, frames, find by path, reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Raised each frame after every Update and coroutine resume (UniRx EveryUpdate, DOTween).</summary>
        public static event Action Updating;
        /// <summary>Raised each frame after every LateUpdate.</summary>
        public static event Action LateUpdating;
        /// <summary>Raised by Reset, for the libraries' stand-ins to drop their state.</summary>
        public static event Action Resetting;
        internal static event Action Animating;

        static readonly Queue<Action> posted = new Queue<Action>();

        /// <summary>Requests to the network under way; a frame waits for them up to a frame's real time.</summary>
        internal static int InFlight;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        /// <summary>Runs the action on the frame loop, at the next drain (UniTask continuations).</summary>
        public static void Post(Action action) { lock (posted) posted.Enqueue(action); }

        public static IEnumerable<GameObject> Roots => Objects.Where(o => o.transform.parent == null).ToList();

        /// <summary>Loads the game: runs every [RuntimeInitializeOnLoadMethod] of the assembly.</summary>
        public static void Boot(Assembly game)
        {
            var methods = game.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                .OrderBy(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1);
            OnLoop(() => { foreach (var m in methods) m.Invoke(null, null); });
        }

        /// <summary>
        /// Runs the work as the frame loop: a task continuation that the game schedules without
        /// naming a scheduler (ContinueWith) runs at the loop's next drain, not on another thread.
        /// </summary>
        static void OnLoop(Action work)
        {
            var task = new System.Threading.Tasks.Task(work);
            task.RunSynchronously(LoopScheduler.Instance);
            task.GetAwaiter().GetResult();
        }

        sealed class LoopScheduler : System.Threading.Tasks.TaskScheduler
        {
            public static readonly LoopScheduler Instance = new LoopScheduler();
            protected override void QueueTask(System.Threading.Tasks.Task task) => Post(() => TryExecuteTask(task));
            protected override bool TryExecuteTaskInline(System.Threading.Tasks.Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
            protected override IEnumerable<System.Threading.Tasks.Task> GetScheduledTasks() => posted.Count == 0 ? Array.Empty<System.Threading.Tasks.Task>() : null;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) OnLoop(Frame);
        }

        public static void RunSeconds(float seconds)
        {
            Step(Mathf.Max(1, (int)Math.Round(seconds / FrameTime)));
        }

        static void Drain()
        {
            while (true)
            {
                Action a;
                lock (posted) { if (posted.Count == 0) return; a = posted.Dequeue(); }
                a();
            }
        }

        static void Frame()
        {
            var until = DateTime.UtcNow.AddSeconds(FrameTime);
            while (InFlight > 0 && DateTime.UtcNow < until) System.Threading.Thread.Sleep(1);
            Time.Advance(FrameTime);
            Drain();
            foreach (var b in Behaviours.ToList())
                if (b.Live && b.isActiveAndEnabled) b.RunStart();
            Simulation.Step();
            foreach (var b in Behaviours.ToList())
                if (b.Live && b.isActiveAndEnabled && b.Started) Messages.Send(b, "Update");
            Coroutines.Resume(false);
            Updating?.Invoke();
            Animating?.Invoke();
            foreach (var b in Behaviours.ToList())
                if (b.Live && b.isActiveAndEnabled && b.Started) Messages.Send(b, "LateUpdate");
            LateUpdating?.Invoke();
            Drain();
            Coroutines.Resume(true);
            FlushDestroy();
        }

        internal static void FlushDestroy()
        {
            while (PendingDestroy.Count > 0)
            {
                var list = PendingDestroy.ToList();
                PendingDestroy.Clear();
                foreach (var o in list) o.DestroyNow();
            }
        }

        /// <summary>Finds an active or inactive object by its path from a root, e.g. "Main/HomePanel/_startBtn".</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            foreach (var root in Roots.Where(r => r.name == parts[0]))
            {
                var t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Destroys every object and clears time, prefs in memory and the libraries' state.</summary>
        public static void Reset()
        {
            foreach (var o in Objects.ToList()) o.DestroyNow();
            Objects.Clear();
            Behaviours.Clear();
            PendingDestroy.Clear();
            lock (posted) posted.Clear();
            Coroutines.Clear();
            Time.Reset();
            Resetting?.Invoke();
        }
    }
}
