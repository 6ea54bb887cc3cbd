/*
 * Wraps PlayerPrefs keys for the story number, per-quest, task and mini-task flags, currency and
 * one-way switches. A flag counts as set only when its stored int is 1, so a missing key reads as
 * not done.
 */
using UnityEngine;

/// <summary>
/// The saved progress of the game, kept in PlayerPrefs.
/// </summary>
public static class Controller
{
    // Read by the cutscene scene after the chapter end loads it.
    public static int cutSceneStoryNumber;

    public static void Init()
    {
        // A new game starts at story 1.
        if (!PlayerPrefs.HasKey("StoryNumber"))
        {
            PlayerPrefs.SetInt("StoryNumber", 1);
        }
    }

    public static int GetStoryNumber()
    {
        // The default of 1 matches Init, so a read gives 1 even before Init runs.
        return PlayerPrefs.GetInt("StoryNumber", 1);
    }

    public static void UpdateStoryNumber()
    {
        // Reads, then stores one more; 1 becomes 2.
        PlayerPrefs.SetInt("StoryNumber", GetStoryNumber() + 1);
    }

    public static bool IsQuestComplete(int storyNumber, int questIndex)
    {
        // Story 1, quest 2 uses the key Quest_1_2.
        return PlayerPrefs.GetInt("Quest_" + storyNumber + "_" + questIndex) == 1;
    }

    public static void CompleteQuest(int storyNumber, int questIndex)
    {
        PlayerPrefs.SetInt("Quest_" + storyNumber + "_" + questIndex, 1);
    }

    public static bool IsTaskCompleted(int taskNumber)
    {
        return PlayerPrefs.GetInt("Task_" + taskNumber) == 1;
    }

    public static void CompleteTask(int taskNumber)
    {
        PlayerPrefs.SetInt("Task_" + taskNumber, 1);
    }

    public static bool IsMiniTaskCompleted(int taskNumber, int miniTaskNumber)
    {
        // Task 4, mini task 2 uses Task_4_2, a key apart from the Task_4 flag.
        return PlayerPrefs.GetInt("Task_" + taskNumber + "_" + miniTaskNumber) == 1;
    }

    public static void CompleteMiniTask(int taskNumber, int miniTaskNumber)
    {
        PlayerPrefs.SetInt("Task_" + taskNumber + "_" + miniTaskNumber, 1);
    }

    public static void UpdateCurrency(int value)
    {
        // A missing key counts as 0, and a negative value subtracts.
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + value);
    }

    public static bool IsCubBorned()
    {
        return PlayerPrefs.GetInt("CubBorned") == 1;
    }

    public static void SetCubBorned()
    {
        PlayerPrefs.SetInt("CubBorned", 1);
    }

    public static void EnableAmbush()
    {
        PlayerPrefs.SetInt("Ambush", 1);
    }

    public static void AddRandomBosses()
    {
        PlayerPrefs.SetInt("RandomBosses", 1);
    }
}
