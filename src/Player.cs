using UnityEngine;

public class Player : MonoBehaviour
{
    public AudioSource howlSource;
    public AudioClip howlClip;
    public Transform homePosition;

    public void Howl(bool loop)
    {
        howlSource.clip = howlClip;
        howlSource.loop = loop;
        howlSource.Play();
    }

    /// <summary>
    /// now ends the howl at once; otherwise the howl plays to its end without looping.
    /// </summary>
    public void StopHowling(bool now)
    {
        howlSource.loop = false;

        if (now)
        {
            howlSource.Stop();
        }
    }

    public void MovePlayerToHomePosition()
    {
        transform.position = homePosition.position;
        transform.rotation = homePosition.rotation;
    }
}
