using UnityEngine;

/// <summary>
/// The scene's hub: holds its parts and shows the game's timed texts and score through the
/// UIController.
/// </summary>
public class GameController : MonoBehaviour
{
    public SoundManager soundManager;
    public UIController uiController;
    public Player player;
    public FadeInFadeOut fadeInfadeOut;
    public FamilyController familyController;
    public AmbushController amubshController;
    public TutorialController tutorialController;
    public float taskTextDuration = 3f;

    private static GameController sharedController;
    private int score;

    /// <summary>
    /// The live controller of the scene, or null in a scene without one.
    /// </summary>
    public static GameController SharedController()
    {
        if (!sharedController)
        {
            sharedController = FindObjectOfType<GameController>();
        }

        return sharedController;
    }

    /// <summary>
    /// duration is in quarter seconds.
    /// </summary>
    public void ShowAchNotification(string message, int duration)
    {
        uiController.ShowText(uiController.notificationText, message, duration * 0.25f);
    }

    public void ShowTipText(string text, float duration)
    {
        uiController.ShowText(uiController.tipText, text, duration);
    }

    public void ShowTaskText(string text)
    {
        uiController.ShowText(uiController.taskText, text, taskTextDuration);
    }

    public void UpdateData(int value, Constants.EnemyType enemyType, Constants.ExtraType extraType)
    {
        score += value;
        uiController.UpdateScore(score);
    }

    public void StopJoystickMovement()
    {
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
