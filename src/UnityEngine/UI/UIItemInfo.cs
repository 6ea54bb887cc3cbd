/*
 * A serializable record holding only an integer ID for items.
 */
namespace UnityEngine.UI
{
    using System;

    [Serializable]
    public class UIItemInfo
    {
        public int ID;
    }
}
