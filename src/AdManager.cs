/*
 * Plays Unity Ads video placements. Both entry points stop the shared main music before showing.
 * PlayIn sends its result to HandleAdResult, which restarts the music and logs the outcome. Inst
 * returns the instance stored in Start, so it is null until that Start has run.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    private static AdManager inst;

    public static AdManager Inst()
    {
        return inst;
    }


    private void Start()
    {
        inst = this;
        Debug.Log("Unity Ads initialized: " + Advertisement.isInitialized);
        Debug.Log("Unity Ads is supported: " + Advertisement.isSupported);
    }
    public void PlayRw(Action<ShowResult> handleAdResult)
    {

        SoundsSource.Inst().mainAudioSource.Stop();

        var options = new ShowOptions();

        // The caller's handler takes the place of HandleAdResult here, so restarting the music
        // after a rewarded ad is left to that handler.
        options.resultCallback = handleAdResult;

        Advertisement.Show("rewardedVideo", options);
    }
    public void PlayIn()
    {
        SoundsSource.Inst().mainAudioSource.Stop();

        var options = new ShowOptions();
        options.resultCallback = HandleAdResult;

        Advertisement.Show("video",options);
    }

    void HandleAdResult(ShowResult result)
    {

        SoundsSource.Inst().mainAudioSource.Play();


        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("AdManager_Finished");
                break;
            case ShowResult.Skipped:
                Debug.Log("AdManager_Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("AdManager_Failed");
                break;
        }
    }
}
