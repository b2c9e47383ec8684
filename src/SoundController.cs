using UnityEngine;

/// <summary>
/// Plays the game's sounds and the lose vibration; both can be switched off and are saved.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource audioSource;
    /// <summary>
    /// One clip for each MainClipType, in its order.
    /// </summary>
    public AudioClip[] clips;
    public bool isSound;
    public bool isVibro;

    void Awake()
    {
        isSound = PlayerPrefs.GetInt("sound", 1) == 1;
        isVibro = PlayerPrefs.GetInt("vibro", 1) == 1;
    }

    public void SoundSwitch()
    {
        isSound = !isSound;
        PlayerPrefs.SetInt("sound", isSound ? 1 : 0);
    }

    public void VibroSwitch()
    {
        isVibro = !isVibro;
        PlayerPrefs.SetInt("vibro", isVibro ? 1 : 0);
    }

    public void PlaySound(MainClipType type)
    {
        if (isSound)
        {
            audioSource.PlayOneShot(clips[(int)type]);
        }
        if (type == MainClipType.playerLose && isVibro)
        {
            Handheld.Vibrate();
        }
    }
}
