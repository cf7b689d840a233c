// Stand-in for the shaco framework's ListView (not shaco): a list that clones a row prefab under its content.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace shaco
{
    public class ListView : MonoBehaviour
    {
        public GameObject itemPrefab;   // the row template
        public Transform content;       // where rows go; its own transform when unset

        readonly List<GameObject> items = new List<GameObject>();

        // Clones the row prefab under the content. Before the row can Start, every component on the row's
        // root that has an int field "index" gets the row's 0-based position; an inactive clone is then shown.
        public GameObject oneInsertItem()
        {
            var parent = content != null ? content : transform;
            var row = Instantiate(itemPrefab, parent);
            int index = items.Count;
            foreach (var c in row.GetComponents<Component>())
            {
                if (c == null) continue;
                var f = c.GetType().GetField("index", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && f.FieldType == typeof(int)) f.SetValue(c, index);
            }
            if (!row.activeSelf) row.SetActive(true);
            items.Add(row);
            return row;
        }

        // Destroys every row and starts numbering again from 0. The flag is accepted for the callers' signature.
        public void clearItem(bool resetPosition)
        {
            foreach (var row in items) if (row != null) Destroy(row);
            items.Clear();
        }
    }
}
