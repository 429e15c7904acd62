/*
 * Static holder for two audio sources, one for effects and one for the main theme, with a single
 * on/off volume switch.
 */
using UnityEngine;

public class SoundsSource : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource mainAudioSource;
    static SoundsSource inst;
    public static SoundsSource Inst()
    {
        return inst;
    }
    void Start()
    {
        inst = this;
        // Applies the volume flag saved in GameData once, at start.
        SoundOnOff(GameData.Inst().GetVolume());
    }
   public void SoundOnOff(bool flag)
    {
        if (flag)
        {
            // When on, effects play at full volume and the theme at 0.6, which keeps the music
            // quieter.
            audioSource.volume = 1.0f;
            mainAudioSource.volume = 0.6f;
        }
        else
        {
            audioSource.volume = 0.0f;
            mainAudioSource.volume = 0;
        }
    }

    public void PlayMainTheme()
    {
        mainAudioSource.Play();
    }

}
