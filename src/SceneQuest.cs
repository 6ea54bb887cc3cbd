/*
 * Quest placed in the scene and matched to a story number and quest index through its external
 * fields. Awake removes the component if that quest is already done; otherwise it disables the
 * component until QuestScheduler enables it and calls Init. Init puts a minimap marker on each
 * indicator transform, or lets the base Quest make its own marker when there are none. The markers
 * are removed on completion and on destruction.
 */
using UnityEngine;

public class SceneQuest : Quest
{
    public int externalStoryNumber;
    public int externalQuestIndex;
    public Transform[] indicatorsTransforms;

    private void Awake()
    {
        if(Controller.IsQuestComplete(externalStoryNumber,externalQuestIndex))
        {
            // Destroys only this component, not the game object it is on.
            Destroy(this);
        }
        else
        {
            this.enabled = false;
        }
    }

    void OnDestroy()
    {
        DestroyMiniMapItems();
    }

    private void DestroyMiniMapItems()
    {
        if(indicatorsTransforms.Length > 0)
        {
            for (int i = 0; i < indicatorsTransforms.Length; i++)
            {
                // Only indicators that actually carry a marker are touched.
                if (indicatorsTransforms[i].GetComponent<bl_MiniMapItem>())
                {
                    indicatorsTransforms[i].GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Destroy(indicatorsTransforms[i].GetComponent<bl_MiniMapItem>());
                }
            }
        }
    }

    private void CreateMiniMapItem(GameObject obj)
    {
        if (miniMapGraphicPrefab != null && miniMapIcon != null)
        {
            bl_MiniMapItem mapItem = obj.AddComponent<bl_MiniMapItem>();
            mapItem.GraphicPrefab = miniMapGraphicPrefab;
            mapItem.Icon = miniMapIcon;
            mapItem.Size = 10f;
            mapItem.OffScreen = false;
            mapItem.isInteractable = false;
            mapItem.BorderOffScreen = 0.01f;
            mapItem.OffScreenSize = 10f;
            mapItem.m_Effect = ItemEffect.None;
        }
    }

    public void Init()
    {
        bool shouldCreateMapItem = true;

        if (indicatorsTransforms.Length > 0)
        {
            // Indicators carry the markers here, so the base Init is told not to create its own.
            shouldCreateMapItem = false;

            //setup map item for each
            for (int i = 0; i < indicatorsTransforms.Length; i++)
            {
                CreateMiniMapItem(indicatorsTransforms[i].gameObject);
            }
        }

        Init(externalStoryNumber,externalQuestIndex, shouldCreateMapItem);
    }

    public void CompleteActionQuest()
    {
        // The indicator markers are cleared here as well as in OnDestroy.
        DestroyMiniMapItems();
        CompleteQuest();
    }
}
