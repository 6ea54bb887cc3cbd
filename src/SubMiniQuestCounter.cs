/*
 * Completes the MiniQuest on this object once every SubMiniQuest in its hierarchy has reported
 * done. Start subscribes to each one and stores the total.
 */
using UnityEngine;

public class SubMiniQuestCounter : MonoBehaviour
{
    private SubMiniQuest[] subMiniQuests;
    private int totalSubMiniQuests;
    private int completedSubMiniQuests;
    

	// Use this for initialization
	void Start ()
    {
        subMiniQuests = this.gameObject.GetComponentsInChildren<SubMiniQuest>();

        for (int i = 0; i < subMiniQuests.Length; i++)
        {
            subMiniQuests[i].onSubMiniQuestComplete += MiniQuestComplete;
        }

        totalSubMiniQuests = subMiniQuests.Length;
    }

    private void MiniQuestComplete(SubMiniQuest subMiniQuest)
    {
        // Unsubscribing the sender means it is counted only once.
        subMiniQuest.onSubMiniQuestComplete -= MiniQuestComplete;
        completedSubMiniQuests++;

        if(completedSubMiniQuests == totalSubMiniQuests)
        {
            // Expects a MiniQuest component on this same game object.
            GetComponent<MiniQuest>().CompleteMiniQuest();
        }
    }
}
