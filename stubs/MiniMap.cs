// Stand-in for the minimap asset's item: a map icon made from GraphicPrefab, which DestroyItem removes.
using UnityEngine;

public enum ItemEffect { None }

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject GraphicPrefab;
    public Sprite Icon;
    public float Size;
    public bool OffScreen;
    public bool isInteractable;
    public float BorderOffScreen;
    public float OffScreenSize;
    public ItemEffect m_Effect;

    GameObject icon;

    void Start()
    {
        if (GraphicPrefab != null)
        {
            icon = (GameObject)Instantiate(GraphicPrefab, transform.position, Quaternion.identity);
        }
    }

    public void DestroyItem(bool inmediate)
    {
        Destroy(icon);
    }
}
