/*
 * Builds the quest list UI for the current story and drives story progress when quests finish.
 * SetupQuestData loads every Quest prefab in the story's Resources folder into questDetails.
 * OnEnable, GetQuestNumberToSetup and CompleteQuest all read questDetails, so SetupQuestData has
 * to run first. CompleteQuest records the quest and may schedule an ambush. On a story's last
 * quest it advances the story number, clears questDetails and starts a camera-and-fade sequence
 * whose fade-in callback loads a cut scene or reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class QuestController : MonoBehaviour
{
    public StoryController storyController;
    public Text headerText;
    public Text questTitleText;
    public Text questDetailText;
    public RectTransform slotsParent;
    public QuestSlot slotPrefab;
    /// <summary>
    /// This story number and quest index together name the quest whose completion turns on
    /// ambushes.
    /// </summary>
    public int ambushEnableStoryNumber;
    public int ambushEnableQuestIndex;

    /// <summary>
    /// Indexed like the array from Resources.LoadAll, and set to null once a story's last quest
    /// completes.
    /// </summary>
    private QuestDetails[] questDetails;
   
   void OnEnable()
   {
        int storyNumber = Controller.GetStoryNumber();

        // Adds one slot per quest. Each slot gets its title, its index and the current story
        // number.
        for (int i = 0; i < questDetails.Length; i++)
        {
            QuestSlot slot = Instantiate(slotPrefab);
            // Assigning parent keeps the world transform, so the scale and local z are reset
            // afterwards to sit the slot flat in the layout.
            slot.transform.parent = slotsParent;
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = new Vector3(slot.transform.localPosition.x, slot.transform.localPosition.y, 0);
            slot.Init(questDetails[i].questTitle,i,storyNumber);
            slot.OnSelectAction += OnSelectQuestSlot;
        }

        headerText.text = storyController.GetStoryTitle(storyNumber);

        // Shows the details of the first quest each time the panel opens.
        OnSelectQuestSlot(storyNumber,0);
    }

    void OnDisable()
    {
        //unregister from events and destroy children slots
        List<GameObject> childs = new List<GameObject>();

        // Every slot is unsubscribed before it is destroyed, so a stale slot cannot call back into
        // this controller.
        foreach (Transform child in slotsParent)
        {
            childs.Add(child.gameObject);
            child.GetComponent<QuestSlot>().OnSelectAction -= OnSelectQuestSlot;
        }

        // Destroying after the loop avoids changing slotsParent's children while they are being
        // enumerated.
        childs.ForEach(child => Destroy(child));
    }

    private string GetQuestString()
    {
        string questString = string.Empty;

        int storyNumber = GetCurrentStoryNumber();
        // Prefab names are 1-based. For example, story 3 with the first open quest at index 1
        // gives "Stories/3/Quest_2" and the string "Quest 2: <title>".
        int questIndex = GetQuestNumberToSetup() + 1;
        string questPath = "Stories/" + storyNumber + "/Quest_" + questIndex;
        Quest quest = Resources.Load(questPath,typeof(Quest)) as Quest;

        if(quest != null)
        {
            // The placeholder is rewritten on the loaded prefab itself, so later loads in this
            // session already hold the replaced text.
            if (quest.questTitle.Contains("CharacterName")) quest.questTitle = quest.questTitle.Replace("CharacterName","Horse");
            if (quest.questDescription.Contains("CharacterName")) quest.questDescription = quest.questDescription.Replace("CharacterName", "Horse");

            questString = "Quest " + questIndex + ": " + quest.questTitle;
        }

        // Returns an empty string when no prefab loads at the path.
        return questString;
    }

    private void OnSelectQuestSlot(int storyNumber,int questIndex)
    {
        // Ignores the call when no data is loaded or the index is past the end.
        if(questDetails != null && questDetails.Length > questIndex)
        {
            QuestDetails details = questDetails[questIndex];

            // The stored details are overwritten, so each entry is only replaced once.
            if (details.questTitle.Contains("CharacterName")) details.questTitle = details.questTitle.Replace("CharacterName", "Horse");
            if (details.questDetails.Contains("CharacterName")) details.questDetails = details.questDetails.Replace("CharacterName", "Horse");

            questTitleText.text = details.questTitle;
            questDetailText.text = details.questDetails;
        }
    }

    /// <summary>
    /// Shared start of every story-end sequence: hands the camera from player control to the spline
    /// path with look-at, stops the player and starts a fade. Callers then set OnFadeInComplete to
    /// choose what happens next.
    /// </summary>
    private void SetupStoryEndGeneralItems()
    {
        GameController.SharedController().uiController.DisableGameUI();
        Camera.main.GetComponent<KTCamera>().enabled = false;
        GameController.SharedController().player.Howl(false);
        GameController.SharedController().StopJoystickMovement();
        Camera.main.GetComponent<SWS.splineMove>().StartMove();
        Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = true;
        Camera.main.GetComponent<CameraLookAt>().enabled = true;
        GameController.SharedController().fadeInfadeOut.FadeIn();
    }

    /// <summary>
    /// Story-end sequence that keeps the scene: after the fade it returns the player home and
    /// restores the gameplay camera.
    /// </summary>
    private void SetupStory1End()
    {
        SetupStoryEndGeneralItems();

        GameController.SharedController().fadeInfadeOut.OnFadeInComplete = () =>
        {
            GameController.SharedController().player.MovePlayerToHomePosition();
            GameController.SharedController().player.StopHowling(true);
            Camera.main.GetComponent<SWS.splineMove>().Stop();
            Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = false;
            Camera.main.GetComponent<CameraLookAt>().enabled = false;
            Camera.main.GetComponent<KTCamera>().enabled = true;
            Camera.main.GetComponent<KTCamera>().ResetCamera();
        };
    }

    private void SetupStoryEnd(int storyNumber,bool isDirector)
    {
        // Passes the next story, so completing story 2 plays the cut scene for story 3.
        SetupCutScene(storyNumber + 1, isDirector);
    }

    private void SetupCutScene(int nextStoryNumber,bool isDirector) {

        SetupStoryEndGeneralItems();

        GameController.SharedController().fadeInfadeOut.OnFadeInComplete = () =>
        {
            // The next story number is stored on Controller before the scene load replaces this
            // scene.
            Controller.cutSceneStoryNumber = nextStoryNumber;

            if(isDirector)
            {
                SceneManager.LoadScene("CutSceneDirector");
            }
            else
            {
                SceneManager.LoadScene("CutScene");
            }
        };
    }

    /// <summary>
    /// Overload with no arguments: after the fade it reloads the active scene.
    /// </summary>
    private void SetupStoryEnd()
    {
        SetupStoryEndGeneralItems();

        GameController.SharedController().fadeInfadeOut.OnFadeInComplete = () =>
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        };
    }

    public void Init()
    {
        int storyNumber = GetCurrentStoryNumber();

        // Story 4 triggers the cub birth once; IsCubBorned prevents a repeat on later loads.
        if (storyNumber == 4 && !Controller.IsCubBorned())
        {
            GameController.SharedController().familyController.CubBorned();
        }   
    }

    public int GetCurrentStoryNumber()
    {
        return Controller.GetStoryNumber();
    }

    public int GetQuestNumberToSetup()
    {
        int storyNumber = Controller.GetStoryNumber();
        // Returns the first quest, in index order, that is not complete. It returns -1 when the
        // data is null or every quest is done.
        int questNumberToSetup = -1;

        if (questDetails != null)
        {
            for (int i = 0; i < questDetails.Length; i++)
            {
                if(!Controller.IsQuestComplete(storyNumber,i))
                {
                    questNumberToSetup = i;
                    break;
                }
            }
        }

        return questNumberToSetup;
    }

    public void SetupQuestData()
    {
        int storyNumber = Controller.GetStoryNumber();
        string path = "Stories/" + storyNumber;
        // LoadAll returns the prefabs in its own order, and that order defines the quest indices
        // used everywhere else here.
        Quest[] quests = Resources.LoadAll<Quest>(path);

        questDetails = new QuestDetails[quests.Length];

        for (int i = 0; i < questDetails.Length; i++)
        {
            questDetails[i] = new QuestDetails(quests[i].questTitle,quests[i].questDescription);
        }
    }

    //quest complete => mark complete & uodate storynumber if needed
    public bool CompleteQuest(int storyNumber,int questIndex)
    {
        //set the quest complete
        Controller.CompleteQuest(storyNumber,questIndex);

        // Only the configured story and quest pair enables and schedules the ambush.
        if(storyNumber == ambushEnableStoryNumber && questIndex == ambushEnableQuestIndex)
        {
            Controller.EnableAmbush();
            GameController.SharedController().amubshController.ScheduleAmbush();
        }

        // A quest is the story's last when its index is Length-1. For example, with 5 quests,
        // index 4 ends the story.
        if(questDetails.Length == questIndex + 1)
        {
            Controller.UpdateStoryNumber();
            // Clearing the data makes GetQuestNumberToSetup return -1, which stops the scheduler
            // from starting another quest.
            questDetails = null;

            GameController.SharedController().soundManager.PlayStoryPart1CompleteSound();

            KTFlurry.Instance.LogEvent("Part " + storyNumber + " Completed");

            // && binds tighter than ||, so stories 1 to 4 and 9 use the director cut scene, 5 and
            // 10 use the plain cut scene, and all others reload the scene.
            if (storyNumber >= 1 && storyNumber <= 4 || storyNumber == 9)
            {
                SetupStoryEnd(storyNumber,true);
            }
            else if(storyNumber == 10 || storyNumber == 5)
            {
                SetupStoryEnd(storyNumber, false);
            }
            else
            {
                SetupStoryEnd();
            }

            if(storyNumber == 10)
            {
                Controller.AddRandomBosses();
            }

            // True tells the caller that the whole story, not just one quest, is finished.
            return true;
        }
        else
        {
            GameController.SharedController().soundManager.PlayQuestSound();
        }
        
        return false;
    }

    public void UpdateQuestTitleOnGamePlay(bool playSound)
    {
        string questString = GetQuestString();

        if(playSound && !string.IsNullOrEmpty(questString))
        {
            // The new-quest sound is delayed 2.5 s and plays only when a quest title was found.
            Invoke("PlayNewQuestSound",2.5f);
        }

        GameController.SharedController().uiController.UpdateQuestTitle(questString);
    }

    private void PlayNewQuestSound()
    {
        GameController.SharedController().soundManager.PlayNewQuestSound();
    }
}

public class QuestDetails
{
    public string questTitle;
    public string questDetails;

    public QuestDetails(string title,string details)
    {
        questTitle = title;
        questDetails = details;
    }
}
