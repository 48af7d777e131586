// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the lifecycle messages and coroutines.
using System.Collections;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform takes its whole GameObject with it here, whereas Unity
            // refuses with an error and destroys nothing.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            if (this is Behaviour b) b.Teardown();
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        internal bool Awoken, Enabled, Started;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (!gameObject.activeInHierarchy || !Awoken) return;
                if (value) Enable(); else Disable();
            }
        }

        internal bool enabledRaw { set => enabledSelf = value; }

        public bool isActiveAndEnabled => enabledSelf && Awoken && gameObject.activeInHierarchy;
        internal bool Live => !destroyed && gameObject != null;

        /// <summary>The object became active in the hierarchy: Awake once, then OnEnable.</summary>
        internal void Activate()
        {
            if (!Awoken) { Awoken = true; Messages.Send(this, "Awake"); }
            if (enabledSelf && Live) Enable();
        }

        internal void Deactivate()
        {
            Coroutines.StopAll(this);
            if (Enabled) Disable();
        }

        void Enable() { if (Enabled) return; Enabled = true; Messages.Send(this, "OnEnable"); }
        void Disable() { if (!Enabled) return; Enabled = false; Messages.Send(this, "OnDisable"); }

        internal void RunStart()
        {
            if (Started) return;
            Started = true;
            Messages.Send(this, "Start");
        }

        internal void Teardown()
        {
            Deactivate();
            if (Awoken) Messages.Send(this, "OnDestroy");
            if (this is MonoBehaviour mb) Engine.Behaviours.Remove(mb);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public Coroutine StartCoroutine(string methodName)
            => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, 0).Invoke(this, null));

    }
}
