using UnityEngine;

/// <summary>
/// Shows each tutorial panel the first time that it is asked for, pausing the game when asked.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public GameObject[] tutorialPanels;

    private GameObject shownPanel;

    public void CheckForTutorial(string tutorialName, bool pause)
    {
        string key = "Tutorial_" + tutorialName;

        if (PlayerPrefs.GetInt(key) == 1)
        {
            return;
        }

        for (int i = 0; i < tutorialPanels.Length; i++)
        {
            if (tutorialPanels[i].name == tutorialName)
            {
                PlayerPrefs.SetInt(key, 1);
                shownPanel = tutorialPanels[i];
                shownPanel.SetActive(true);

                if (pause)
                {
                    Time.timeScale = 0;
                }
            }
        }
    }

    // Called by the panel's close button.
    public void CloseTutorial()
    {
        shownPanel.SetActive(false);
        Time.timeScale = 1;
    }
}
