/*
 * Persistent bootstrap object. Awake starts Amplitude session tracking, initializes or activates
 * the Facebook SDK, and spawns each non-null prefab as its child. On first launch, Start saves the
 * first free shop item's ID as the current cosmonaut and sets the first-start flag. It then plays
 * the logo animation and records days in game. Quitting logs a session-over event.
 */
using Facebook.Unity;
using System.Linq;
using UnityEngine;

public class SingletonManager : MonoBehaviour
{
    [SerializeField] private GameObject[] _singletones;
    [SerializeField] private LogoAnimation logoAnimation;
    private void Awake()
    {
        Amplitude amplitude = Amplitude.getInstance();
        amplitude.logging = true;
        amplitude.trackSessionEvents(true);
        amplitude.init("YOUR_AMPLITUDE_API_KEY");

        Debug.Log(amplitude.getDeviceId());
        DontDestroyOnLoad(gameObject);
        InitFB();

        foreach (var prefab in _singletones)
        {
            if (prefab != null)
            {
                GameObject singleton = Instantiate(prefab);
                // Parenting under this object keeps each spawned singleton alive across scene
                // loads along with it.
                singleton.transform.SetParent(transform);
                singleton.transform.localPosition = Vector3.zero;
            }
        }
    }
    public void OnApplicationQuit()
    {
        Debug.Log("Quitting application - attempting to log amplitude event");

        Amplitude.Instance.logEvent("session over");
    }

    void Start()
    {
        if(!GameData.Inst().GetFirstStartGame())
        {
            // This runs in Start, after Awake has spawned the prefabs and their own Awake calls
            // have run, so static instances set there are ready.
            GameData.Inst().SaveCurrentCosmo(SingletonShopItems.Inst().items.itemsShop.FirstOrDefault(x => x.currency == currencyShop.free).ID);
            GameData.Inst().SetFirstStartGame(true);
        }
        logoAnimation.PlayAnimation();
        AmplitudeManager.UserProperties_DaysInGame();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        OnPauseFB(pauseStatus);
    }

    internal static void InitFB()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            return;
        }
        FB.Init(() => {
            FB.ActivateApp();
        }, onHideUnity: null);
    }

    internal static void OnPauseFB(bool pauseStatus)
    {
        // Only resuming, with pauseStatus false, acts; it repeats InitFB's init-or-activate steps.
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
                return;
            }
            FB.Init(() => {
                FB.ActivateApp();
            }, onHideUnity: null);
        }
    }

}
