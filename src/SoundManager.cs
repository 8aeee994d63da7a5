/*
 * Holds the game's audio clips and plays them through two AudioSources. A static instance is
 * reachable from any script once Start has run. Button clicks use their own source. The remaining
 * sounds share soundManagerAudioSource, so starting one replaces whatever that source was playing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource soundManagerAudioSource;
    public AudioSource generalButtonAudioSource;
    public AudioClip generalButtonClip;
    public AudioClip typewriter;
    public AudioClip humanHit;
    public AudioClip humanDeath;
    public AudioClip pickup;
    public AudioClip success;
    public AudioClip fail;


    // Use this for initialization
    void Start()
    {
        // Set in Start rather than Awake, so instance stays null until this first frame. Callers
        // elsewhere check for null.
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
        // Volume is shared state on this source. Each method sets it because playTypeWriter lowers
        // it to 0.5.
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = humanHit;
        soundManagerAudioSource.Play();
    }
    public void playHumenDeath()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = humanDeath;
        soundManagerAudioSource.Play();
    }
    public void playPickup()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = pickup;
        soundManagerAudioSource.Play();
    }
    public void playTypeWriter()
    {
        soundManagerAudioSource.volume = .5f;
        soundManagerAudioSource.clip = typewriter;
        soundManagerAudioSource.Play();
    }
    public void playLevelSuccess()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = success;
        soundManagerAudioSource.Play();
    }
    public void playLevelFail()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = fail;
        soundManagerAudioSource.Play();
    }
}
