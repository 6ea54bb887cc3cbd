/*
 * Init keeps the quest type and adds a minimap item only when both a graphic prefab and an icon
 * are given. A player contact, as a trigger or a collision, completes only a kSimple part; other
 * parts wait for a call to CompleteMiniQuest. Completion sets the flag, removes the map item,
 * tells the listener, then destroys the object.
 */
using System;
using UnityEngine;

/// <summary>
/// One part of a quest, with its own map item. It completes once, then reports to its quest and
/// removes itself.
/// </summary>
public class MiniQuest : MonoBehaviour
{
    public Action<MiniQuest> onMiniQuestComplete;

    private QuestType type;
    private bool isMiniQuestComplete;
    private bl_MiniMapItem mapItem;

    public void Init(GameObject miniMapGraphicPrefab, Sprite miniMapIcon, QuestType type, int storyNumber, int questIndex, int miniQuestIndex)
    {
        this.type = type;

        if (miniMapGraphicPrefab != null && miniMapIcon != null)
        {
            mapItem = this.gameObject.AddComponent<bl_MiniMapItem>();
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

    void OnTriggerEnter(Collider other)
    {
        CheckForCompletion(other.gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        CheckForCompletion(other.gameObject);
    }

    void CheckForCompletion(GameObject other)
    {
        if (other.CompareTag("Player") && type == QuestType.kSimple)
        {
            CompleteMiniQuest();
        }
    }

    public void CompleteMiniQuest()
    {
        // Destroy takes effect at frame end, so a second contact in the same frame still reaches
        // here and the flag stops it.
        if (!isMiniQuestComplete)
        {
            isMiniQuestComplete = true;

            if (mapItem != null)
            {
                mapItem.DestroyItem(true);
                Destroy(mapItem);
            }

            if (onMiniQuestComplete != null)
            {
                onMiniQuestComplete(this);
            }

            Destroy(gameObject);
        }
    }
}
