/*
 * Asset holding UIItemInfo entries. Get reads by array position; GetByID does a linear search and
 * returns the first match, or null if none matches.
 */
namespace UnityEngine.UI
{
    using UnityEngine;

    public class UIItemDatabase : ScriptableObject
    {
        public UIItemInfo[] items;

        public UIItemInfo Get(int index)
        {
            // An index outside the array throws.
            return this.items[index];
        }

        public UIItemInfo GetByID(int ID)
        {
            for (int i = 0; i < this.items.Length; i++)
            {
                if (this.items[i].ID == ID)
                {
                    return this.items[i];
                }
            }
            return null;
        }
    }
}
