/*
 * A serializable record holding only an integer ID for talents.
 */
namespace UnityEngine.UI
{
    using System;

    [Serializable]
    public class UITalentInfo
    {
        public int ID;
    }
}
