using UnityEngine;

/// <summary>
/// Holds the popups of its scene: the menu's (exit, in-work, info, buy-ok, rate-me) or the game's
/// (go-back, lose); the others stay empty.
/// </summary>
public class PopupManager : MonoBehaviour
{
    [SerializeField] private GameObject popupExite;
    [SerializeField] private GameObject popupInWork;
    [SerializeField] private GameObject popupInfo;
    [SerializeField] private GameObject popupBuyOk;
    [SerializeField] private GameObject popupRateMe;
    [SerializeField] private GameObject popupGoBackMenu;
    [SerializeField] private GameObject popupLevelLose;

    static PopupManager inst;
    public static PopupManager Inst()
    {
        return inst;
    }

    void Awake()
    {
        inst = this;
    }

    public void showPopupExite()
    {
        popupExite.SetActive(true);
    }

    public void showPopupInWork()
    {
        popupInWork.SetActive(true);
    }

    public void showPopupInfo()
    {
        popupInfo.SetActive(true);
    }

    public void showPopupBuyOk()
    {
        popupBuyOk.SetActive(true);
    }

    public void showPopupRateMe()
    {
        popupRateMe.SetActive(true);
    }

    public void showPopupGoBackMenu()
    {
        popupGoBackMenu.SetActive(true);
    }

    /// <summary>
    /// Logs the lost level and, once the ad timer has fired and ads are on, plays an interstitial.
    /// </summary>
    public void showPopupLose(int lvl)
    {
        popupLevelLose.SetActive(true);
        GameLogicController logic = GameLogicController.Inst();
        AmplitudeManager.LevelEnd(lvl,
                                  GameData.Inst().GetAttempsLvl(lvl),
                                  GameData.Inst().GetCompleteCount(lvl),
                                  logic.cosmonautCountBingo,
                                  "lose");
        if (logic.isShowAd && GameData.Inst().GetNoADS())
        {
            AdManager.Inst().PlayIn();
        }
    }

    public bool activeSelfPopupLose()
    {
        return popupLevelLose.activeSelf;
    }

    public void disableAllPopup()
    {
        foreach (GameObject popup in new[] { popupExite, popupInWork, popupInfo, popupBuyOk, popupRateMe, popupGoBackMenu, popupLevelLose })
        {
            if (popup != null)
            {
                popup.SetActive(false);
            }
        }
    }
}
