/*
 * Starts the current story's next unfinished quest and chains to the following one when it
 * finishes. SetupQuest first tries a RunTimeQuest prefab at Stories/<story>/Quest_<index+1>;
 * failing that, it tries a matching SceneQuest, and if there is neither it completes the quest at
 * once. OnQuestComplete records the result through QuestController, shows notifications and calls
 * SetupQuest again. The chain runs until GetQuestNumberToSetup returns -1.
 */
using System;
using UnityEngine;

public class QuestScheduler : MonoBehaviour
{
    public QuestController questController;
    public SceneQuest[] sceneQuests;

	void Awake ()
    {
        // Controller is initialised first because SetupQuestData and Init read the story number
        // from it.
        Controller.Init();
        questController.SetupQuestData();
        questController.Init();
    }

    void Start()
    {
        SetupQuest(false);
    }

    private void SetupQuest(bool playSound)
    {
        int storyNumber = questController.GetCurrentStoryNumber();
        int questIndex = questController.GetQuestNumberToSetup();

        // -1 means there is no unfinished quest, including after the story's quest data has been
        // cleared.
        if (questIndex > -1)
        {
            string path = "Stories/" + storyNumber + "/Quest_" + (questIndex + 1);
            UnityEngine.Object prefab = Resources.Load(path, typeof(RunTimeQuest));

            //prefab quest
            if (prefab != null)
            {
                RunTimeQuest runTimeQuest = Instantiate(prefab) as RunTimeQuest;

                // The placeholder is replaced on the spawned instance, not on the prefab.
                if (runTimeQuest.questTitle.Contains("CharacterName")) runTimeQuest.questTitle = runTimeQuest.questTitle.Replace("CharacterName","Horse");
                if (runTimeQuest.questDescription.Contains("CharacterName")) runTimeQuest.questDescription = runTimeQuest.questDescription.Replace("CharacterName", "Horse");

                runTimeQuest.transform.localScale = Vector3.one;
                runTimeQuest.Init(storyNumber,questIndex, true);
                // This subscription is removed again in OnQuestComplete.
                runTimeQuest.onQuestComplete += OnQuestComplete;
                Debug.Log("setup runtime quest");
                questController.UpdateQuestTitleOnGamePlay(playSound);
            }
            else
            {
                SceneQuest sceneQuest = GetSceneQuest(storyNumber,questIndex);

                //game object quest
                if (sceneQuest != null)
                {
                    // Scene quests disable themselves in Awake, so enabling the component here is
                    // what activates the current one.
                    sceneQuest.enabled = true;
                    sceneQuest.onQuestComplete += OnQuestComplete;
                    Debug.Log("setup scene quest");
                    questController.UpdateQuestTitleOnGamePlay(playSound);

                    SceneQuest[] allSceneQuests = FindObjectsOfType<SceneQuest>();

                    for (int i = 0; i < allSceneQuests.Length; i++)
                    {
                        // Only the scene quest subscribed above is initialised, once it is found in the scene.
                        if(allSceneQuests[i] == sceneQuest)
                        {
                            allSceneQuests[i].Init();
                            break;
                        }
                    }
                }
                else
                {
                    // A quest with neither a prefab nor a scene object is treated as done. Through
                    // SetupQuest this moves straight on to the next index.
                    OnQuestComplete(storyNumber, questIndex,null);
                }
            }
        }
    }

    private void OnQuestComplete(int storyNumber, int questIndex, Quest quest)
    {
        // quest is null when completion came from the missing-object path above.
        if(quest != null)
        {
            quest.onQuestComplete -= OnQuestComplete;
        }

        bool isStoryComplete = questController.CompleteQuest(storyNumber,questIndex);
        GameController.SharedController().ShowAchNotification("Quest Complete!", 10);

        if (isStoryComplete)
        {
            GameController.SharedController().ShowTipText("Part " + storyNumber + " Complete!",5.0f);
            GameController.SharedController().uiController.HideInstructionsText();
        }

        // Quests after the first one play the new-quest sound.
        SetupQuest(true);
    }

    private SceneQuest GetSceneQuest(int storyNumber, int questIndex)
    {
        SceneQuest quest = null;

        for (int i = 0; i < sceneQuests.Length; i++)
        {
            // Entries can be null, for example SceneQuest components that destroyed themselves in
            // Awake because their quest was already complete.
            if(sceneQuests[i] == null)
            {
                continue;
            }

            if (sceneQuests[i].externalStoryNumber == storyNumber && sceneQuests[i].externalQuestIndex == questIndex)
            {
                quest = sceneQuests[i];
                break;
            }
        }

        return quest;
    }
}
