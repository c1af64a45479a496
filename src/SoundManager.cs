/*
 * Plays sounds through two sources: one for button clicks and one shared by the hit, death and
 * typewriter clips. A new clip on the shared source cuts off the one already playing. The static
 * instance is set in Start, so it is still null for callers that run earlier.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource soundManagerAudioSource;
    public AudioSource generalButtonAudioSource;

    public AudioClip generalButtonClip;
    public AudioClip typewriter;
    public AudioClip humanHit;
    public AudioClip humanDeath;

    public static SoundManager instance;


    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void playGenralButtonSound()
    {
        generalButtonAudioSource.clip = generalButtonClip;
        generalButtonAudioSource.Play();
    }

    public void playHumanHitButtonSound()
    {
        // Full volume is set again here because playTypeWriter lowers the shared source to half.
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = humanHit;
        soundManagerAudioSource.Play();

        // A hit while no lock-on is active sets GamePlaymanager's lock-target flag.
        if (!Invector.vCharacterController.vLockOn.instance.isLockingOn)
        {
            GamePlaymanager.isLockTarget = true;
        }
    }

    public void playHumenDeath()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = humanDeath;
        soundManagerAudioSource.Play();
    }

    public void playTypeWriter()
    {
        soundManagerAudioSource.volume = 0.5f;
        soundManagerAudioSource.clip = typewriter;
        soundManagerAudioSource.Play();
    }
}
