/*
 * Shows an achievement notification with this message once, showDelay seconds after enabling. The
 * duration is converted to quarter-second units, so 2 s becomes 8.
 */
using UnityEngine;

public class QuestMessage : MonoBehaviour
{
    public string message;
    public float showDelay;
    public float messageDuration;

    private bool isMessageShown;
    
    void OnEnable()
    {
        Invoke("ShowMessage",showDelay);
    }

    void ShowMessage()
    {
        // The flag keeps the message to a single showing, even if the object is enabled again.
        if(!isMessageShown)
        {
            isMessageShown = true;
            GameController.SharedController().ShowAchNotification(message,(int)(messageDuration/0.25f));
        }
    }
}
