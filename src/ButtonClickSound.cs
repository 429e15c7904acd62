/*
 * Plays ClickSound once per click of the Button on the same object, through the shared
 * SoundsSource audio source that Start assigns over any Inspector value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour
{
    public AudioSource AudioSource;

    public AudioClip ClickSound;

    public void Start()
    {
        Button b = GetComponent<Button>();
        b.onClick.AddListener(PlayClickSound);

        AudioSource = SoundsSource.Inst().audioSource;
    }

    void PlayClickSound()
    {
        AudioSource.PlayOneShot(ClickSound);
    }
}
