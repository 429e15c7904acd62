/*
 * On Start, picks header art for the episode that holds the saved current level. Episodes are
 * scanned in order, and the first one whose inclusive range contains the level activates the
 * TopArt entry at the same index, if that index exists. If no episode matches, nothing is
 * activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopArtManger : MonoBehaviour
{
    [SerializeField] private List<GameObject> TopArt;
    private List<Episode> episode;
    private int currentLvl;
    private GameData data;
    private int currentEpisod;
    void Start()
    {
        currentEpisod = 0;
        data = GameData.Inst();
        episode = SingletonSettings.Inst().settings.episodeLvl;
        currentLvl = data.GetCurrentLvl();
        foreach (Episode t in episode)
        {
            if (currentLvl >= t.startLvl && currentLvl <= t.endLvl)
            {
                if(currentEpisod < TopArt.Count)
                TopArt[currentEpisod].SetActive(true);
                break;
            }
            currentEpisod++;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
