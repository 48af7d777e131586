using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;
using GameDevWare.Serialization;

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

        public void Init()
		{
        }

        public override void Show()
        {
            base.Show();
        }
    }
}
