#if DEBUG_MENU

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DebugMenu
{
    public class Time : Menu
    {
        [SerializeField]
        protected Menu _manualTimeMenu;

        protected override void Awake()
        {
            base.Awake();

            if (!_manualTimeMenu && Root != null)
            {
                if (Root.GetComponentInChildren<ManualTimeMenu>(true) is Menu m && m)
                    _manualTimeMenu = m;
                else
                {
                    // Made inactive, so its Awake runs once its root is set.
                    var manualMenu = new GameObject($"{name}_manualMenu");
                    manualMenu.SetActive(false);
                    _manualTimeMenu = manualMenu.AddComponent<ManualTimeMenu>();
                    _manualTimeMenu.SetRoot(Root.transform.Find("settable_execution").gameObject);
                    manualMenu.SetActive(true);
                }
            }

            var items = new List<DebugItem>()
            {
                new DebugTitleItem("Time", this),

                // +0.1
                new DebugButtonItem("+0.1", () => string.Empty, () =>
                {
                    UnityEngine.Time.timeScale += 0.1f;
                }, this, interactable: ! Application.isMobilePlatform),

                // +0.01
                new DebugButtonItem("+0.01", () => string.Empty, () =>
                {
                    UnityEngine.Time.timeScale += 0.01f;
                }, this, interactable: !Application.isMobilePlatform),

                // -0.01
                new DebugButtonItem("-0.01", () => string.Empty, () =>
                {
                    UnityEngine.Time.timeScale -= 0.01f;
                }, this, interactable: !Application.isMobilePlatform),

                // -0.1
                new DebugButtonItem("-0.1", () => string.Empty , () =>
                {
                    UnityEngine.Time.timeScale -= 0.1f;
                }, this, interactable: !Application.isMobilePlatform),

                // 0.0 に設定
                new DebugButtonItem("0.0", () => string.Empty, () =>
                {
                    UnityEngine.Time.timeScale = 0f;
                }, this),

                // 正常に戻す
                new DebugButtonItem("Normal", () => string.Empty, () =>
                {
                    UnityEngine.Time.timeScale = 1f;
                    list.UpdateAllItem();
                    _manualTimeMenu?.Root.SetActive(false);
                    list.ForceUpdateLayout();
                }, this),

                new DebugToggleItem("update manualMenu", () => _manualTimeMenu && _manualTimeMenu.Root.activeSelf, val => _manualTimeMenu?.Root.SetActive(val), this),
            };

            list.Init(items);
        }

        public override void Show()
        {
            _manualTimeMenu?.Root.SetActive(false);

            foreach (var item in list.items)
            {
                if (item is DebugToggleItem i && i)
                    i.requestUpdate += updateText;
            }

            async void updateText(long a)
            {
                while (list.IsAlive && isActiveAndEnabled)
                    await System.Threading.Tasks.Task.Yield();

                list.UpdateAllItem();

                foreach (var item in list.items)
                {
                    if (item is DebugToggleItem i && i)
                        i.requestUpdate -= updateText;
                }
            }

            list.UpdateAllItem();

            base.Show();

            _manualTimeMenu.Show();
        }
    }
}
#endif
