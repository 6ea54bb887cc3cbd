/*
 * A serializable record holding only an integer ID for spells.
 */
namespace UnityEngine.UI
{
    using System;

    [Serializable]
    public class UISpellInfo
    {
        public int ID;
    }
}
