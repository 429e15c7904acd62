/*
 * Sets up the episode menu. It reads the furthest completed level, shows a rate prompt once, and
 * walks the planet buttons alongside the episode list to unlock and focus them. The coin label
 * counts down by one per frame toward bufMoney, which onChangeCountCoins refreshes from saved
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ManagerMainMenu : MonoBehaviour
{
    [SerializeField]
    private List<ButtonEarthMenu> listLevelEarth;
    [SerializeField]
    private Text countCoins;
    GameData data;
    int currentLvl;
    int episodeIndex;
    public int bufMoney;
    public int dataMoney;

    List<Episode> episode;


    static ManagerMainMenu inst;

    public static ManagerMainMenu Inst()
    {
        return inst;
    }

    void Start()
    {
        inst = this;
        data = GameData.Inst();
        episodeIndex = 0;
        dataMoney = data.GetMoney();
        bufMoney = dataMoney;
        currentLvl = data.GetCurrentLvlMaxComplete();

        episode = SingletonSettings.Inst().settings.episodeLvl;

        // The rate prompt appears only past level 6 and only once, because the shown flag is
        // saved.
        if (currentLvl > 6)
        {
            if(!data.GetRateMeShow())
            {
                PopupManager.Inst().showPopupRateMe();
                data.SetRateMeShow(true);
            }
        }

        // Buttons are paired with episodes by list position, so there must be no more buttons than
        // episodes. With episodes 0-9 and 10-19 and current level 12, button 0 is unlocked and
        // button 1 is unlocked, scrolled to and enlarged.
        foreach (ButtonEarthMenu level in listLevelEarth)
        {
            if (currentLvl >= episode[episodeIndex].startLvl && currentLvl <= episode[episodeIndex].endLvl)
            {
                if (level.isBlock != true)
                {
                    level.UnlockLvl();
                }
                HorizontalScrollSnap.Inst().SetScreen(episodeIndex);
                level.gameObject.transform.localScale = new Vector3(2, 2, 0);
            }
            else if (currentLvl > episode[episodeIndex].endLvl)
            {
                level.UnlockLvl();
            }


            episodeIndex++;
        }



    }

    public void Update()
    {
        // The value only decreases: a change from 100 to 80 ticks the label down over 20 frames,
        // while an increase in bufMoney leaves the label unchanged.
        if(bufMoney < dataMoney)
        {
            dataMoney--;
        }

        countCoins.text = dataMoney.ToString();
    }

    public void onChangeCountCoins()
    {
        bufMoney = data.GetMoney();
    }
}
