/*
 * Holds the scene's UI texts. ShowText sets and shows a label, and a coroutine hides it after
 * duration seconds unless the label has since got another text. For example, A for 3 s at t=0 and
 * then B for 3 s at t=1: the first wait ends at 3 and sees B, so the label hides at 4.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public GameObject gameUI;
    public Text questTitleText;
    public Text instructionsText;
    public Text notificationText;
    public Text tipText;
    public Text taskText;
    public Text scoreText;

    public void DisableGameUI()
    {
        gameUI.SetActive(false);
    }

    public void UpdateQuestTitle(string title)
    {
        questTitleText.text = title;
    }

    public void HideInstructionsText()
    {
        instructionsText.gameObject.SetActive(false);
    }

    public void UpdateScore(int score)
    {
        scoreText.text = score.ToString();
    }

    /// <summary>
    /// Shows the text for duration seconds.
    /// </summary>
    public void ShowText(Text label, string text, float duration)
    {
        label.text = text;
        label.gameObject.SetActive(true);
        StartCoroutine(HideText(label, text, duration));
    }

    IEnumerator HideText(Text label, string text, float duration)
    {
        yield return new WaitForSeconds(duration);

        // A newer text keeps showing for its own time.
        if (label.text == text)
        {
            label.gameObject.SetActive(false);
        }
    }
}
