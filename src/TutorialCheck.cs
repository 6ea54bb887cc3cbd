/*
 * On enable, asks the tutorial controller to check for a tutorial keyed by this object's name.
 * Nothing happens when no GameController exists.
 */
using UnityEngine;

public class TutorialCheck : MonoBehaviour {

	public bool shouldPauseGame;


    void OnEnable()
    {
        if (GameController.SharedController())
        {
            GameController.SharedController().tutorialController.CheckForTutorial(transform.name,shouldPauseGame);
        }
    }
}
