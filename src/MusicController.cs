/*
 * Plays short interface clips through one AudioSource on an object kept across scene loads. Before
 * each clip the volume is set to 1 or 0 from the saved SOUND value, so a sound toggle takes effect
 * on the next play.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
    public AudioClip buttonAudioClip, bonusAudioClip, powerUpAudioClip, headShotClip;
    private AudioSource audioSource;

    /// <summary>
    /// The first instance becomes Instance and survives scene changes; any later copy, such as one
    /// in a reloaded scene, destroys itself.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void CheckVolume()
    {
        audioSource.volume = PlayerPrefs.GetInt("SOUND").Equals(1) ? 1 : 0;
    }

    public void PlayButtonSound()
    {
        CheckVolume();
        audioSource.PlayOneShot(buttonAudioClip);
    }

    public void PlayBonusSound()
    {
        CheckVolume();
        audioSource.PlayOneShot(bonusAudioClip);
    }

    public void PlayPowerUpSound()
    {
        CheckVolume();
        audioSource.PlayOneShot(powerUpAudioClip);
    }

    public void PlayHeadShotSound()
    {
        CheckVolume();
        audioSource.PlayOneShot(headShotClip);
    }
}
