using UnityEngine;

/// <summary>
/// Persistent sound controller kept across scenes; later copies destroy themselves so Instance
/// stays the first one.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
    public AudioClip buttonAudioClip, bonusAudioClip, powerUpAudioClip, headShotClip;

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

    }

    void CheckVolume()
    {
    }

    public void PlayButtonSound()
    {
        CheckVolume();
    }

    public void PlayBonusSound()
    {
        CheckVolume();
    }

    public void PlayPowerUpSound()
    {
        CheckVolume();
    }

    public void PlayHeadShotSound()
    {
        CheckVolume();
    }
}
