/// <summary>
/// kSimple completes on the player's touch; kAction through CompleteActionQuest or its mini quests.
/// </summary>
public enum QuestType
{
    kSimple,
    kAction
}
