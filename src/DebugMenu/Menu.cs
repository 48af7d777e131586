using UnityEngine;
using UnityEngine.SceneManagement;
using Com.BelneTra.FanaticCoins;
using Belnetra;
using BaseScripts;


#if DEBUG_MENU

namespace DebugMenu
{
    public class Menu : MonoBehaviour
    {
        protected DebugListView list;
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

        public virtual void Show()
        {
        }

        public virtual void Hide()
        {
        }

        protected virtual DebugListView CreateList()
        {
            var i = Root ? Root.GetComponentInChildren<DebugListView>(true) : null;
            if (!i)
                i = new GameObject($"{name}_list").AddComponent<DebugListView>();

            return i;
        }
    }
}
#endif
