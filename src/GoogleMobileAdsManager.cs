/*
 * Initializes the Google Mobile Ads SDK when this component starts, passing its app identifier
 * string.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Events;

public class GoogleMobileAdsManager : MonoBehaviour
{
   public void Start()
    {
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
    }

}
