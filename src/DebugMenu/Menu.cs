using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Reflection;


#if DEBUG_MENU

namespace DebugMenu
{
    public class Menu : MonoBehaviour
    {
        protected DebugListView list;
        protected List<DebugItem> _items = new List<DebugItem>();
        [field: SerializeField]
        public GameObject Root { get; private set; }
        public string Title { get; protected set; } = "デバッグメニュー";

        protected virtual void Awake()
        {
            list = CreateList();

            if (Root)
            {
                Root.name = $"{GetType().Name}_Menu";
                list?.AddComp();
            }
            else
                Debug.LogError("ルート達が引っ張ってこれていません" + gameObject.name);
        }

        protected virtual void Start()
        {
        }

        public virtual void SetRoot(GameObject root)
        {
            Root = root;
        }

        /// <summary>Fills the page's rows; the opener shows its root.</summary>
        public virtual void Show()
        {
            // Pages that add to _items get their rows built from them.
            if (_items.Count > 0)
                list.Init(_items);
            list.UpdateAllItem();
        }

        public virtual void Hide()
        {
            Root.SetActive(false);
        }

        /// <summary>Calls the posted method on its instance.</summary>
        protected void PostEvent(DebugForDelegate e)
        {
            e.InstanceType.GetMethod(e.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(e.InstanceObject, e.Args);
        }

        protected virtual DebugListView CreateList()
        {
            var listView = Root ? Root.GetComponentInChildren<DebugListView>(true) : null;
            if (!listView)
                listView = new GameObject($"{name}_list").AddComponent<DebugListView>();

            return listView;
        }
    }
}
#endif
