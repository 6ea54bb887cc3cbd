/*
 * One row in the quest list. It shows the title, has a read-only toggle ticked when the quest is
 * complete, and on click raises OnSelectAction with the story number and quest index, then plays a
 * click sound when a GameController exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestSlot : MonoBehaviour
{
    public Action<int,int> OnSelectAction;
    public Text questTitle;
    public Toggle questToggle;

	public void Init(string title,int questIndex,int storyNumber)
    {
        if (title.Contains("CharacterName")) title = title.Replace("CharacterName", "Horse");
        questTitle.text = title;
        questToggle.isOn = Controller.IsQuestComplete(storyNumber, questIndex);
        // The toggle only displays the completion state; the player cannot change it.
        questToggle.interactable = false;

        GetComponent<Button>().onClick.AddListener(() =>
        {
            if(OnSelectAction != null)
            {
                OnSelectAction(storyNumber,questIndex);
            }

            if(GameController.SharedController())
            {
                GameController.SharedController().soundManager.PlayButtonClickSound();
            }
        });
    }
}
