/*
 * Asset holding UITalentInfo entries. Get reads by array position; GetByID does a linear search
 * and returns the first match, or null if none matches.
 */
namespace UnityEngine.UI
{
    using UnityEngine;

    public class UITalentDatabase : ScriptableObject
    {
        public UITalentInfo[] talents;

        public UITalentInfo Get(int index)
        {
            // An index outside the array throws.
            return this.talents[index];
        }

        public UITalentInfo GetByID(int ID)
        {
            for (int i = 0; i < this.talents.Length; i++)
            {
                if (this.talents[i].ID == ID)
                {
                    return this.talents[i];
                }
            }
            return null;
        }
    }
}
