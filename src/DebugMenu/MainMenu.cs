#if DEBUG_MENU

using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>
    /// Root debug page; Menus lists the sub-pages assigned in the inspector.
    /// </summary>
    public class MainMenu : Menu
    {
        [field: SerializeField]
        public Menu[] Menus { get; private set; }
        [SerializeField]
        private Button _btn;

        /// <summary>The button opens this page; the page lists a button for each sub-page.</summary>
        public void Init()
		{
            _btn.onClick.AddListener(Show);
            var items = new System.Collections.Generic.List<DebugItem>();
            foreach (var menu in Menus)
            {
                menu.Hide();
                items.Add(new DebugButtonItem(menu.GetType().Name, () => string.Empty, () =>
                {
                    Hide();
                    menu.Root.SetActive(true);
                    menu.Show();
                }, this));
            }
            list.Init(items);
            Hide();
        }

        public override void Show()
        {
            // One page at a time: the others close.
            foreach (var menu in Menus)
                menu.Hide();
            Root.SetActive(true);
            base.Show();
        }
    }
}
#endif
