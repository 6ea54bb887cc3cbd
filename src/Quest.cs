/*
 * Tracks one quest on a game object and reports when it is done. Init stores the story number and
 * quest index, then either schedules a minimap marker (no mini quests) or initialises each
 * MiniQuest and subscribes to its completion. A kSimple quest completes when an object tagged
 * Player touches or enters it; other types complete through the mini quest callbacks counted in
 * OnMiniQuestComplete. CompleteQuest runs at most once per instance: it removes the marker, raises
 * onQuestComplete, moves the children to the parent and destroys the quest object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
    /// <summary>
    /// Arguments are the story number, the quest index and this quest, so a listener can
    /// unsubscribe from the right instance.
    /// </summary>
    public Action<int,int,Quest> onQuestComplete;
    /// <summary>
    /// Raised when exactly one mini quest is still open, and only when singleMiniQuestComplete is
    /// false.
    /// </summary>
    public Action on1LessMiniQuestComplete;

    public string questTitle;
    public string questDescription;
    public MiniQuest[] miniQuests;
    public GameObject miniMapGraphicPrefab;
    public Sprite miniMapIcon;
    public QuestType type;
    /// <summary>
    /// When true, the first mini quest to finish completes the whole quest.
    /// </summary>
    public bool singleMiniQuestComplete;
    public bool destroyRemainingQuestItems;

    private int storyNumber;
    private int questIndex;
    private int maxMiniQuests;
    private int completedMiniQuests;
    private bool isQuestComplete;
    private bl_MiniMapItem mapItem;

    public void Init(int storyNumber, int questIndex,bool canCreateMiniMapItem = true)
    {
        this.storyNumber = storyNumber;
        this.questIndex = questIndex;

        // With no mini quests but canCreateMiniMapItem false, the else branch runs with zero mini
        // quests, so maxMiniQuests stays 0 and nothing is subscribed.
        if (miniQuests.Length == 0 && canCreateMiniMapItem)
        {
            //setup map item
            Invoke("CreateMiniMapItem",0.25f);
        }
        else
        {
            maxMiniQuests = miniQuests.Length;

            for (int i = 0; i < miniQuests.Length; i++)
            {
                miniQuests[i].Init(miniMapGraphicPrefab,miniMapIcon,type,storyNumber,questIndex,i);
                // Each subscription is removed in OnMiniQuestComplete after its first call.
                miniQuests[i].onMiniQuestComplete += OnMiniQuestComplete;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        CheckForQuestCompletion(other.gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        CheckForQuestCompletion(other.gameObject);
    }

    void CheckForQuestCompletion(GameObject other)
    {
        if(other.transform.CompareTag("Player"))
        {
            // Only kSimple quests complete by contact; the other types wait for mini quests or an
            // explicit CompleteQuest call.
            if(!isQuestComplete && type == QuestType.kSimple)
            {
                CompleteQuest();
            }
        }
    }

    protected void CompleteQuest()
    {
        // This guard turns repeated calls, such as a trigger and a collision in the same frame,
        // into no-ops.
        if (!isQuestComplete)
        {
            DestroyMiniMapItem();
            isQuestComplete = true;

            if (onQuestComplete != null)
            {
                onQuestComplete(storyNumber, questIndex, this);
            }

            //move all children of the quest to its parent
            while(transform.childCount > 0)
            {
                transform.GetChild(transform.childCount-1).SetParent(transform.parent);
            }

            Destroy(gameObject);
        }
    }

    private void OnMiniQuestComplete(MiniQuest miniQuest)
    {
        // Unsubscribing here means each mini quest is counted once, even if it reports completion
        // again.
        miniQuest.onMiniQuestComplete -= OnMiniQuestComplete;

        completedMiniQuests++;

        // With 3 mini quests and singleMiniQuestComplete false, the 2nd completion makes the count
        // 2 (max-1) and raises on1LessMiniQuestComplete. The 3rd completion finishes the quest.
        if(completedMiniQuests == maxMiniQuests)
        {
            CompleteQuest();
        }
        else if (singleMiniQuestComplete)
        {
            if (destroyRemainingQuestItems)
            {
                //remove all childs
                List<GameObject> childs = new List<GameObject>();

                // Children are collected first and destroyed after the loop, so the hierarchy is
                // not changed while it is being iterated.
                foreach (Transform child in transform)
                {
                    childs.Add(child.gameObject);

                    if (child.gameObject.GetComponent<bl_MiniMapItem>())
                    {
                        // Any minimap marker on a child is removed before the child itself is
                        // destroyed.
                        child.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                        Destroy(child.gameObject.GetComponent<bl_MiniMapItem>());
                    }
                }

                childs.ForEach(child => Destroy(child));
            }

            CompleteQuest();
        }
        else if (completedMiniQuests == (maxMiniQuests - 1))
        {
            if (on1LessMiniQuestComplete != null)
            {
                on1LessMiniQuestComplete();
            }
        }
    }

    private void DestroyMiniMapItem()
    {
        if(mapItem != null)
        {
            mapItem.DestroyItem(true);
            Destroy(mapItem);
        }
    }

    private void CreateMiniMapItem()
    {
        // No marker is created unless both the graphic prefab and the icon are assigned.
        if(miniMapGraphicPrefab != null && miniMapIcon != null)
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
}
