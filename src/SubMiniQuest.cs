/*
 * Marker component whose CompleteSubMiniQuest raises onSubMiniQuestComplete with itself, for
 * SubMiniQuestCounter to count.
 */
using UnityEngine;
using System;

public class SubMiniQuest : MonoBehaviour
{
    public Action<SubMiniQuest> onSubMiniQuestComplete;

	void Start ()
    {
		
	}

    public void CompleteSubMiniQuest()
    {
        if(onSubMiniQuestComplete != null)
        {
            onSubMiniQuestComplete(this);
        }
    }
}
