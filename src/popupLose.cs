/*
 * Handles the lose popup: Exite reports a surrender for the current level, closes all popups and
 * loads the menu, and disabling the popup stops its banner ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class popupLose : MonoBehaviour
{
    GameData data;
    int currentLvl;
    [SerializeField]
    private BannerViewAdMob banner;



    public void Exite()
    {
        AmplitudeManager.Surrender(GameLogicController.Inst().lvl);

        PopupManager.Inst().disableAllPopup();
        SceneManager.LoadScene("menu");
    }

    public void OnDisable()
    {
        banner.StopViewBanner();
    }

}
