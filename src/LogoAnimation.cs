/*
 * Plays a five-frame logo sequence through a coroutine that waits 0.7 seconds, shows the frame,
 * then starts itself again with the next index. Frames 1 and 3 play a sound when volume is
 * enabled. After frame 4 the main theme starts and the menu scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoAnimation : MonoBehaviour
{
    [SerializeField]
    private Image LogoImage;
    [SerializeField]
    private List<Sprite> imgList;
    public AudioSource audioLogo;


    public void PlayAnimation()
    {
        StartCoroutine(startAnimation(0));
    }

    IEnumerator startAnimation(int frame)
    {
        yield return new WaitForSeconds(0.7f);

        LogoImage.sprite = imgList[frame];

        if (frame == 1 || frame == 3)
        {
            if (GameData.Inst().GetVolume() == true)
            {
                audioLogo.Play();
            }
        }
        // imgList must hold at least five sprites, because indices 0 to 4 are shown before the
        // menu loads.
        if (frame == 4)
        {
            SoundsSource.Inst().PlayMainTheme();
            SceneManager.LoadScene("menu");
        }
        else
        {
            StartCoroutine(startAnimation(frame + 1));
        }
    }


}
