// Stand-in for UnityEngine.Animator: parameters and the current state; a played state runs 1 s of time. With no controller data, HasState and layerCount give fixed answers (true, 1).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) => Animator.StringToHash(name) == fullPathHash || Animator.StringToHash(name) == shortNameHash;
    }

    public class Animator : Behaviour
    {
        /// <summary>How long a state runs, in seconds at speed 1: no controller here says otherwise.</summary>
        public const float StateLength = 1f;

        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        string stateName;
        float stateTime;
        bool played;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public int layerCount => 1;

        static Animator() { Engine.Animating += Tick; }

        static void Tick()
        {
            foreach (var a in Engine.Objects.ToList().Where(o => o && o.activeInHierarchy).SelectMany(o => o.GetComponents<Animator>()))
                if (a.enabled) a.Update(Time.deltaTime);
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime = 0f)
        {
            this.stateName = stateName;
            hashOnly = null;
            stateTime = normalizedTime * StateLength;
            played = true;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime = 0f)
        {
            stateTime = normalizedTime * StateLength;
            played = true;
            if (stateName == null || GetCurrentAnimatorStateInfo(layer).shortNameHash != stateNameHash) hashOnly = stateNameHash;
        }

        int? hashOnly;

        /// <summary>
        /// The state starts at once and the transition duration is ignored, whereas Unity's
        /// CrossFade blends into the state over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        public void Update(float deltaTime)
        {
            // Only the played state's clock moves, by deltaTime times speed; Unity's
            // Animator.Update evaluates the whole controller.
            if (played) stateTime += deltaTime * speed;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!played) return default;
            var shortName = stateName?.Substring(stateName.LastIndexOf('.') + 1);
            int shortHash = hashOnly ?? StringToHash(shortName);
            return new AnimatorStateInfo
            {
                shortNameHash = shortHash,
                fullPathHash = hashOnly ?? StringToHash(stateName.Contains('.') ? stateName : "Base Layer." + stateName),
                normalizedTime = stateTime / StateLength,
                length = StateLength,
                speed = speed,
            };
        }

        /// <summary>A played state counts as the transition into it until it has run to its end.</summary>
        public bool IsInTransition(int layerIndex) => played && stateTime < StateLength;

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
            => IsInTransition(layerIndex) ? GetCurrentAnimatorStateInfo(layerIndex) : default;

        /// <summary>The stand-in's controller holds every state that is asked for.</summary>
        public bool HasState(int layerIndex, int stateID) => true;

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        /// <summary>
        /// The trigger stays true until it is set again, whereas in Unity a transition that uses it
        /// resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        /// <summary>
        /// The weight is not kept here, while Unity stores it per layer.
        /// </summary>
        public void SetLayerWeight(int layerIndex, float weight) { }
    }
}
