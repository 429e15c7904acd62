/*
 * Drives the main menu buttons. The volume button mirrors the saved GameData flag into its sprite
 * and into SoundsSource. The no-ads button starts the first non-consumable purchase and hides
 * itself on success. The other buttons open popups or the shop. Start stores the instance for Inst
 * and subscribes to PurchaseManager's static events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ButtonsPanelMainMenu : MonoBehaviour
{
    [SerializeField] private GameObject Shop;
    [SerializeField] private GameObject ButtonBuyNoAds;
    [SerializeField] private Button Volume;

    [SerializeField] private Sprite VolumeOn;
    [SerializeField] private Sprite VolumeOff;
    [SerializeField] private float m_colorFadeTime = 0.15f;
    [SerializeField] private float m_colorFadeDelay = 0.3f;
    [SerializeField] private Image m_baseSpriteRenderer;

    private static ButtonsPanelMainMenu inst;

    public static ButtonsPanelMainMenu Inst()
    {
        return inst;
    }

    void Start()
    {
        inst = this;
        checkVolume();
        // The button's visibility at start follows GetNoADS directly.
        ButtonBuyNoAds.SetActive(GameData.Inst().GetNoADS());

        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.PurchaseFailed += PurchaseManager_PurchaseFailed;
        
    }

    private void Update()
    {
        //// Обработка нажатия системной кнопки назад на мобильном устройстве (Android)
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // GetKeyUp fires once per release, so holding the key does not reopen the popup every
            // frame.
            PopupManager.Inst().showPopupExite();
        }
    }

    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        Debug.Log("ПОКУПКА id " + args.purchasedProduct.definition.id);

        GameData.Inst().SetNoADS(true);
        ButtonBuyNoAds.SetActive(false);
        PopupManager.Inst().showPopupBuyOk();
        AmplitudeManager.Revenue(args.purchasedProduct.definition.id);

    }

    void PurchaseManager_PurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

	public void VisibleShop(bool val)
    {
        PopupManager.Inst().disableAllPopup();
        // The val argument is not used: each call closes all popups, flips the shop's active state
        // and logs a shop visit, even when the call hides the shop.
        Shop.SetActive(!Shop.activeSelf);

        AmplitudeManager.ShopVisited();

    }

    void checkVolume()
    {
        if (GameData.Inst().GetVolume())
        {
            Volume.image.sprite = VolumeOn;
            SoundsSource.Inst().SoundOnOff(true);
        }
        else
        {
            Volume.image.sprite = VolumeOff;
            SoundsSource.Inst().SoundOnOff(false);
        }
    }
    public void VolumeOnOff()
    {
        // The saved flag is flipped first so that checkVolume reads the new value when it sets the
        // sprite and the sound.
        GameData.Inst().SetVolume(!GameData.Inst().GetVolume());
        checkVolume();

    }

    public void ShowInfo()
    {
        PopupManager.Inst().showPopupInfo();
    }

    public void ShowInWork()
    {
        PopupManager.Inst().showPopupInWork();
    }

    public void Buy()
    {
        PurchaseManager.Inst().BuyNonConsumable(0);

    }

    public void PlayCoinsAnimation()
    {
        // With the default 0.15 s this is 0.45 s. The image turns red over 0.45 s from time 0,
        // then returns to the colour read when the sequence was built, starting at 0.45 s. The
        // pair runs twice after a 0.3 s delay, about 2.1 s in all.
        float fadeSpeed = m_colorFadeTime*3;
        DOTween.Sequence()
            .Insert(0, m_baseSpriteRenderer.DOColor(Color.red, fadeSpeed).SetEase(Ease.Linear))
            .Insert(fadeSpeed, m_baseSpriteRenderer.DOColor(m_baseSpriteRenderer.color, fadeSpeed).SetEase(Ease.Linear))
            .SetLoops(2, LoopType.Restart)
            .SetDelay(m_colorFadeDelay)
            .Play();
    }
}
