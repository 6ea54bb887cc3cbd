/*
 * Plays each named clip as a one-shot on the assigned audioSource, so a sound leaves the source's
 * own clip in place; PlayTaskSound plays whichever clip the caller passes.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip buttonClickClip;
    public AudioClip questClip;
    public AudioClip newQuestClip;
    public AudioClip storyPartCompleteClip;

    public void PlayButtonClickSound()
    {
        audioSource.PlayOneShot(buttonClickClip);
    }

    public void PlayQuestSound()
    {
        audioSource.PlayOneShot(questClip);
    }

    public void PlayNewQuestSound()
    {
        audioSource.PlayOneShot(newQuestClip);
    }

    public void PlayStoryPart1CompleteSound()
    {
        audioSource.PlayOneShot(storyPartCompleteClip);
    }

    public void PlayTaskSound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
