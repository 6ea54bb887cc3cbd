/*
 * Quest spawned from a prefab, whose completion other code can trigger through the public
 * CompleteActionQuest.
 */
using UnityEngine;

public class RunTimeQuest : Quest
{
    public void CompleteActionQuest()
    {
        CompleteQuest();
    }
}
