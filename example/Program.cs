// The start: plays story 1 of the main scene on the engine stand-in, the player touching each quest in
// turn, and prints what the game shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        MainScene.Register();
        MainScene.Build();
        var shown = new Dictionary<Text, string>();
        GameObject gameUI = MainScene.gameController.uiController.gameUI;
        RunTimeQuest current = null;
        int questSeenFrames = 0;

        for (int frame = 0; frame < 1000 && SceneManager.GetActiveScene().name == "Game"; frame++)
        {
            Engine.Frame(0.1f);

            // A text is printed when it shows or changes.
            var nowShown = new Dictionary<Text, string>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.text != "" && (!shown.TryGetValue(text, out string last) || last != text.text))
                {
                    Console.WriteLine($"{Time.time,5:F1}s  [{text.name}] {text.text}");
                }
                nowShown[text] = text.text;
            }
            shown = nowShown;

            if (gameUI && !gameUI.activeSelf)
            {
                Console.WriteLine($"{Time.time,5:F1}s  The game UI hides, the camera takes its path and the screen fades");
                gameUI = null;
            }

            // The player reaches each quest three seconds after it is set up.
            RunTimeQuest quest = UnityEngine.Object.FindObjectOfType<RunTimeQuest>();
            questSeenFrames = quest == current ? questSeenFrames + 1 : 0;
            current = quest;
            if (questSeenFrames == 30)
            {
                Console.WriteLine($"{Time.time,5:F1}s  The player reaches {quest.questTitle}");
                MainScene.Touch(quest);
            }
        }

        Console.WriteLine($"{Time.time,5:F1}s  Scene loaded: {SceneManager.GetActiveScene().name}, for story {Controller.cutSceneStoryNumber}");
    }
}
