#if DEBUG_MENU
using System.Collections.Generic;
using UnityEngine;

namespace DebugMenu
{
    /// <summary>A debug page's list: one row object under it for each item.</summary>
    public class DebugListView : MonoBehaviour
    {
        public List<DebugItem> items { get; private set; } = new List<DebugItem>();

        public bool IsAlive => this && gameObject.activeInHierarchy;

        /// <summary>Adds the list's own component: a canvas group over its rows.</summary>
        public void AddComp()
        {
            if (!GetComponent<CanvasGroup>())
                gameObject.AddComponent<CanvasGroup>();
        }

        /// <summary>Replaces the rows with the given items.</summary>
        public void Init(List<DebugItem> items)
        {
            foreach (var item in this.items)
            {
                if (!item.Row) continue;
                item.Row.transform.SetParent(null, false);
                Destroy(item.Row);
            }
            this.items = new List<DebugItem>(items);
            for (var i = 0; i < this.items.Count; i++)
                this.items[i].Build(transform, i);
        }

        public void UpdateAllItem()
        {
            foreach (var item in items)
                item.UpdateItem();
        }

        /// <summary>Redraws the rows after rows were shown or hidden.</summary>
        public void ForceUpdateLayout()
        {
            UpdateAllItem();
        }
    }
}
#endif
