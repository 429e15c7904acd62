/*
 * Drives one planet button on the episode menu. Each frame it scales itself by its distance to a
 * trigger point. It switches between lock, start and complete visuals, and on press it saves the
 * level to play and loads the main scene. GetEpisod maps the furthest completed level to an
 * episode index using the shared settings' episode ranges, and GoToLevel uses that index to decide
 * where to resume.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonEarthMenu : MonoBehaviour
{
    [SerializeField]
    private Image earthImage;
    [SerializeField]
    private Image lockImage;
    [SerializeField]
    private GameObject startImage;
    [SerializeField]
    private GameObject completeImage;
    [SerializeField]
    private Button startLvl;
    [SerializeField]
    private Transform trigerPosition;
    [SerializeField]
    private AudioClip playLvlAudio;
    public bool isBlock;
    List<Episode> episode;

    void Update()
    {
        if (trigerPosition != null)
        {
            Vector3 v = trigerPosition.position;

            // Distance is divided by 1000 and doubled, so 500 units apart gives 1.0 and a scale of
            // 1.5. Outside 0.4 to 1.5 the last scale is kept, so the scale stays between 1.0 and
            // 2.1.
            float dis = Vector3.Distance(gameObject.transform.position, v) / 1000 * 2;

            if (dis < 0.4 || dis > 1.5)
            {
                return;
            }

            gameObject.transform.localScale = new Vector3(2.5f - dis, 2.5f - dis, 1);
        }
    }



    public void UnlockLvl()
    {
        startLvl.interactable = true;
        lockImage.gameObject.SetActive(false);
        startImage.gameObject.SetActive(true);
        earthImage.color = new Color(255, 255, 255);
    }

    public void CompleteLvl()
    {
        startLvl.interactable = false;
        lockImage.gameObject.SetActive(false);
        completeImage.gameObject.SetActive(true);
    }

    public void LockLvl()
    {

    }

    public void GoToLevel(int idPlanet)
    {
        SoundsSource.Inst().audioSource.PlayOneShot(playLvlAudio);
        if (isBlock)
        {
            PopupManager.Inst().showPopupInWork();
            return;
        }


        // Pressing the planet whose episode holds the furthest completed level resumes at that
        // level. Another planet jumps to its first level only when the current level equals the
        // furthest completed one; otherwise the saved current level is left as it is.
        if (GetEpisod() == idPlanet)
        {
            GameData.Inst().SaveCurrentLvl(GameData.Inst().GetCurrentLvlMaxComplete());
        }
        else if (GetEpisod() != idPlanet && GameData.Inst().GetCurrentLvlMaxComplete() == GameData.Inst().GetCurrentLvl())
        {
            // The episode field is filled by the GetEpisod call in the conditions above, so this
            // index depends on that call having run first.
            GameData.Inst().SaveCurrentLvl(episode[idPlanet].startLvl);
        }

        SceneManager.LoadScene("main");
    }

    public int GetEpisod()
    {
        int lvl = GameData.Inst().GetCurrentLvlMaxComplete();
        episode = SingletonSettings.Inst().settings.episodeLvl;
        int currentEpisod = 0;

        foreach (Episode episod in episode)
        {
            if (lvl >= episod.startLvl && lvl <= episod.endLvl)
            {
                return currentEpisod;
            }
            currentEpisod++;
        }
        // A level inside no episode range falls back to episode 0.
        return 0;
    }


}
