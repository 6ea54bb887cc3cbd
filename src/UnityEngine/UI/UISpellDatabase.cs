/*
 * Asset holding UISpellInfo entries. Get reads by array position; GetByID does a linear search and
 * returns the first match, or null if none matches.
 */
namespace UnityEngine.UI
{
    using UnityEngine;

    public class UISpellDatabase : ScriptableObject
    {
        public UISpellInfo[] spells;

        public UISpellInfo Get(int index)
        {
            // An index outside the array throws.
            return this.spells[index];
        }

        public UISpellInfo GetByID(int ID)
        {
            for (int i = 0; i < this.spells.Length; i++)
            {
                if (this.spells[i].ID == ID)
                {
                    return this.spells[i];
                }
            }
            return null;
        }
    }
}
