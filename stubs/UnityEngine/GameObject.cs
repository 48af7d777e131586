// Stand-in for UnityEngine.GameObject: components, activation and lookups by name and tag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal event Action Destroyed;
        bool active = true;
        bool asset;

        public Transform transform { get; internal set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = AddRaw(type);
            if (c is Transform) return c;
            Placeholders.Fill(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        /// <summary>Adds the component alone, without the ones it requires, and without filling or waking it.</summary>
        internal Component AddRawSingle(Type type) => AddRaw(type, false);

        internal Component AddRaw(Type type, bool withRequired = true)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform.GetType() != type) transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            if (withRequired)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (!GetComponent(r.m_Type0)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => transform.SelfAndDescendants()
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        /// <summary>
        /// Inactive parents are searched too, whereas Unity's GetComponentInParent skips inactive
        /// GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// Any string is compared as is, whereas Unity reports an error for a tag that is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        internal void MakeAsset()
        {
            asset = active = true;
            foreach (var t in transform.SelfAndDescendants()) Engine.Objects.Remove(t.gameObject);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToList();
            active = value;
            if (value)
            {
                foreach (var t in transform.SelfAndDescendants().ToList())
                    if (t.gameObject.activeInHierarchy && !before.Contains(t.gameObject))
                        foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList()) b.Activate();
            }
            else
            {
                foreach (var go in before)
                    foreach (var b in go.components.OfType<Behaviour>().ToList()) b.Deactivate();
            }
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined just gives null here, whereas Unity throws a UnityException
        /// for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
            => Engine.Objects.FirstOrDefault(o => o && o.activeInHierarchy && o.tag == tag);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.Children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components.Where(c => !(c is Transform)).ToList()) c.DestroyNow();
            Destroyed?.Invoke();
            transform.SetParent(null);
            destroyed = transform.destroyed = true;
            Engine.Objects.Remove(this);
        }
    }
}
