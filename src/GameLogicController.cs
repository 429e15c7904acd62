/*
 * Runs one gameplay level: it rotates the planet, shows the level's cosmonauts, builds a rocket
 * chain, handles wins and retries, and advances saved progress. Start reads the saved level and
 * tutorial flag, picks the planet sprite for the level's episode and calls Init. Init rebuilds
 * everything from settings, and StartLevel tears down rockets and cosmonauts before calling Init
 * again with the next or the same level. GetWin counts saved cosmonauts and flags victory once
 * none is left unsaved. The tutorial methods pause and resume the rocket chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLogicController : MonoBehaviour
{
    [SerializeField]
    private GameObject rocketBody;
    [SerializeField]
    private GameObject rocketTail;
    [SerializeField]
    private GameObject popup;
    [SerializeField]
    private List<Cosmonaut> cosmonauts;
    [SerializeField]
    private List<Sprite> spriteListEarth;
    [SerializeField]
    private Text infoLvl;
    [SerializeField]
    private Text fpsPanel;
    [SerializeField]
    private GameObject triggerLeftStart;
    [SerializeField]
    private GameObject triggerRightStart;
    [SerializeField]
    private GameObject buttonBack;
    [SerializeField]
    private StageLvl stageLvl;
    [SerializeField]
    Button ButtonStart;
    [SerializeField]
    GameObject TapTapTutor;
    public GameObject rocketHead;
    public CoinsCounterUI coinsCounterUI;
    public bool isStopGame;
    public bool trigAround;
    public bool isVictory;
    public List<Cosmonaut> cosmonautsThisLevel = new List<Cosmonaut>();
    public LevelSettings currentLevel;
    SETTINGS settings;
    public int currentCosmonaut;
    public int lvl;
    public List<GameObject> listRocketModul = new List<GameObject>();
    public List<Episode> episode = new List<Episode>();
    /// <summary>
    /// Set to true when the Wait coroutine finishes; reset to false on every Init.
    /// </summary>
    public bool isShowAd = false;
    /// <summary>
    /// Incremented by each GetWin call and reset in Init.
    /// </summary>
    public int cosmonautCountBingo = 0;
    public bool isTutor = false;
    public int attemptsRewarded = 5;

    /// <summary>
    /// Degrees applied around z each frame in Update; positive when the level's earth direction is
    /// left, negative otherwise.
    /// </summary>
    float speedEarth;
    int currentEpisod = 0;
    /// <summary>
    /// Episode index captured once in Start; Init compares against it to detect that progress has
    /// moved into a later episode.
    /// </summary>
    int refreshCurrentEpisod = 0;
    SpriteRenderer spriteEarth;

    /// <summary>
    /// Assigned in Init rather than Awake, so Inst() returns whatever was last assigned until this
    /// object's first Init runs.
    /// </summary>
    static GameLogicController inst;
    public static GameLogicController Inst()
    {
        return inst;
    }
    void Awake()
    {
        // Read in Awake so the chosen cosmonaut skin ID is ready before Start and Init use it.
        currentCosmonaut = GameData.Inst().GetCurrentCosmo();
    }
    void Start()
    {
        settings = SingletonSettings.Inst().settings;
        lvl = GameData.Inst().GetCurrentLvl();
        // On level 0 with the tutorial not yet done, the start button is disabled and tutorial
        // mode begins; TutorStopRocket re-enables the button.
        if(lvl == 0 && GameData.Inst().GetTutor() == false)
        {
            ButtonStart.interactable = false;
            isTutor = true;
        }

        spriteEarth = GetComponent<SpriteRenderer>();
        episode = SingletonSettings.Inst().settings.episodeLvl;
        refreshCurrentEpisod = GetCurrentEpisod();
        // Episodes beyond the sprite list fall back to the first planet sprite.
        if (refreshCurrentEpisod < spriteListEarth.Count)
        {
            spriteEarth.sprite = spriteListEarth[refreshCurrentEpisod];
        }
        else
        {
            spriteEarth.sprite = spriteListEarth[0];
        }

        Init(GameData.Inst().GetCurrentLvl());
    }

    public void Init(int lvl)
    {
        AmplitudeManager.UserProperties_LevelsPlayed();

        inst = this;
        isVictory = false;
        cosmonautCountBingo = 0;

        // GetCurrentEpisod reads the lvl field, not this parameter; callers set the field to the
        // same value first. When that episode is later than the one shown since Start, for example
        // after winning an episode's last level, the unlock is reported and the menu loads instead
        // of building the level.
        if (GetCurrentEpisod() > refreshCurrentEpisod)
        {
            AmplitudeManager.PlanetUnlock(GetCurrentEpisod());
            BackMenu();
            return;
        }

        // Called before LevelStart so the reported attempt count is read after this update.
        GameData.Inst().SetAttempsLvl(lvl);
        AmplitudeManager.LevelStart(lvl,
                                    GameData.Inst().GetAttempsLvl(lvl),
                                    GameData.Inst().GetCompleteCount(lvl));

        listRocketModul = new List<GameObject>();
        cosmonautsThisLevel = new List<Cosmonaut>();
        currentLevel = settings.level[lvl];
        // Expects a shop item whose ID matches the saved cosmonaut; its game image is applied to
        // every cosmonaut sprite.
        Sprite img = SingletonShopItems.Inst().items.itemsShop.FirstOrDefault(y => y.ID == currentCosmonaut).imageGame;
        cosmonauts.ForEach(x => x.GetComponent<SpriteRenderer>().sprite = img);

        cosmonauts.ForEach(x => x.SetAlphaCosmonaut());
        // The level's cosmonaut positions are indices into the cosmonauts list. Only those
        // cosmonauts are activated and added to cosmonautsThisLevel, whose count sizes the rocket
        // chain.
        currentLevel.cosmonauts.ForEach(x => VisblCosmonaut(x.position));

        // The first active cosmonaut becomes the waiting one: its pose is saved, it grows from the
        // reset scale of 0.5 to 0.6, and it is animated. The level needs at least one cosmonaut.
        Cosmonaut cosmonaut = cosmonauts.FirstOrDefault(x => x.gameObject.activeSelf);
        cosmonaut.SavePos();
        cosmonaut.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        cosmonaut.PlayAnimation(currentCosmonaut);
        // Spacing between modules: from the left start each module is placed 0.45 further left,
        // and from the right start 0.45 further right.
        float dis = -0.45f;

        if (currentLevel.positionRocket == logicRocket.left)
        {
            Vector3 v = triggerLeftStart.transform.position;

            //создание головы
            GameObject rocketH = Instantiate(rocketHead, v, new Quaternion(0, 0, 0, 0));
            rocketH.GetComponent<Rocket>().isHead = true;
            v.x += dis;
            listRocketModul.Add(rocketH);


            //создание прицепов
            for (int i = 0; i < cosmonautsThisLevel.Count; i++)
            {
                GameObject rocketB = Instantiate(rocketBody, v, new Quaternion(0, 0, 0, 0));

                if (i == 0)
                {
                    rocketB.GetComponent<Rocket>().target = rocketH;
                }
                else
                {
                    rocketB.GetComponent<Rocket>().target = listRocketModul[i];
                }
                listRocketModul.Add(rocketB);
                v.x += dis;
            }

            //создание хвоста
            GameObject rocketT = Instantiate(rocketTail, v, new Quaternion(0, 0, 0, 0));
            rocketT.GetComponent<Rocket>().target = listRocketModul[listRocketModul.Count - 1];
            listRocketModul.Add(rocketT);
        }
        else
        {
            Vector3 v = triggerRightStart.transform.position;
            GameObject rocketH = Instantiate(rocketHead, v, new Quaternion(0, 0, 0, 0));
            rocketH.GetComponent<Rocket>().isHead = true;
            rocketH.GetComponent<SpriteRenderer>().flipX = true;
            listRocketModul.Add(rocketH);
            v.x -= dis;


            // Mirrors the left branch, building rightwards and flipping the head and tail sprites.
            for (int i = 0; i < cosmonautsThisLevel.Count; i++)
            {
                GameObject rocketB = Instantiate(rocketBody, v, new Quaternion(0, 0, 0, 0));
                if (i == 0)
                {
                    rocketB.GetComponent<Rocket>().target = rocketH;
                }
                else
                {
                    rocketB.GetComponent<Rocket>().target = listRocketModul[i];
                }
                listRocketModul.Add(rocketB);
                v.x -= dis;
            }
            GameObject rocketT = Instantiate(rocketTail, v, new Quaternion(0, 0, 0, 0));
            rocketT.GetComponent<Rocket>().target = listRocketModul[listRocketModul.Count - 1];
            listRocketModul.Add(rocketT);
            rocketT.GetComponent<SpriteRenderer>().flipX = true;
        }

        if (currentLevel.earthDirection == logicRocket.left)
        {
            speedEarth = currentLevel.earthSpeed;
        }
        else
        {
            speedEarth = -currentLevel.earthSpeed;
        }

        // The level starts paused; StartCosmonaut clears this flag.
        isStopGame = true;

        stageLvl.SetStage(lvl,
                          settings.episodeLvl[GetCurrentEpisod()].startLvl,
                          settings.episodeLvl[GetCurrentEpisod()].endLvl);

        isShowAd = false;
        // Cancels a pending Wait from the previous attempt. No timer runs on an episode's first
        // level; with secondWait 2 and 3 cosmonauts the wait is 6 seconds.
        StopAllCoroutines();
        if (lvl != settings.episodeLvl[GetCurrentEpisod()].startLvl)
        {
            StartCoroutine(Wait(settings.secondWait * cosmonautsThisLevel.Count()));
        }

        infoLvl.text = string.Empty;
        // The displayed number is one-based, so level index 0 shows LEVEL 1.
        infoLvl.text += "LEVEL " + (lvl + 1);
    }

    void Update()
    {

        // Rotation is applied per frame with no frame-time scaling.
        transform.Rotate(0, 0, speedEarth);

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            PopupManager.Inst().showPopupGoBackMenu();
        }
    }

    void VisblCosmonaut(int index)
    {
        // The index must lie within the serialized cosmonauts list.
        cosmonauts[index].gameObject.SetActive(true);
        cosmonautsThisLevel.Add(cosmonauts[index]);
    }

    public void GetWin()
    {
        // Runs once per saved cosmonaut: adds 5 coins and saves them. GetWin itself never sets
        // isSaveCosmonaut; victory is reached only when no cosmonaut of this level still has it
        // false.
        coinsCounterUI.SetMoney(5);
        coinsCounterUI.SaveMoney();
        cosmonautCountBingo++;
        if (cosmonautsThisLevel.FindAll(x => x.isSaveCosmonaut == false).Count == 0)
        {
            isVictory = true;

            AmplitudeManager.UserProperties_LevelsComplete();


            foreach (GameObject r in listRocketModul)
            {
                // On victory every rocket module's speed is doubled.
                r.GetComponent<Rocket>().speedRocket *= 2;
            }

            GameData.Inst().SetCompleteCount(lvl);
            AmplitudeManager.LevelEnd(lvl,
                                      GameData.Inst().GetAttempsLvl(lvl),
                                      GameData.Inst().GetCompleteCount(lvl),
                                      cosmonautsThisLevel.Count(),
                                      "win");
        }
    }

    public void StartCosmonaut()
    {
        isStopGame = false;

        // Launches the first active cosmonaut not yet marked isGo.
        if (cosmonauts.Where(x => !x.isGo).FirstOrDefault(x => x.gameObject.activeSelf) != null)
        {
            cosmonauts.Where(x => !x.isGo).FirstOrDefault(x => x.gameObject.activeSelf).StartCosmonaut(currentCosmonaut);
        }

        // The same query runs again after the launch, so it yields a different cosmonaut only if
        // that launch marked the first one as isGo.
        if (cosmonauts.Where(x => !x.isGo).FirstOrDefault(x => x.gameObject.activeSelf) != null)
        {
            Cosmonaut cosmonaut = cosmonauts.Where(x => !x.isGo).FirstOrDefault(x => x.gameObject.activeSelf);
            cosmonaut.SavePos();
            cosmonaut.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            cosmonaut.PlayAnimation(currentCosmonaut);
        }
    }

    IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        isShowAd = true;
    }

    public void StartLevel(bool win)
    {
        isStopGame = true;

        // Rockets are found by tag, so every module built in Init is destroyed here, whatever list
        // holds it.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Rocket");

        foreach (GameObject go in gos)
        {
            Destroy(go);
        }

        gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);

        // Launched cosmonauts are reparented under the planet at their saved local pose, with
        // their colliders turned back on.
        foreach (Cosmonaut cosmonaut in cosmonauts.Where(x => x.isGo))
        {
            cosmonaut.transform.SetParent(this.gameObject.transform);
            cosmonaut.gameObject.transform.localPosition = cosmonaut.savePosition;
            cosmonaut.gameObject.transform.localRotation = cosmonaut.saveRotation;
            cosmonaut.gameObject.GetComponent<CapsuleCollider2D>().enabled = true;
        }

        // Every cosmonaut is cleared, shrunk to 0.5 and hidden; Init then reactivates only the
        // ones the next level uses.
        foreach (Cosmonaut cosmonaut in cosmonauts)
        {
            cosmonaut.isGo = false;
            cosmonaut.isCrash = false;
            cosmonaut.isSaveCosmonaut = false;
            cosmonaut.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cosmonaut.gameObject.SetActive(false);
        }
        // A win advances the saved current level by one and raises the furthest completed level
        // only when it is exceeded. With current 3 and max 7, level 4 is saved and max stays 7.
        if (win)
        {
            lvl = GameData.Inst().GetCurrentLvl();


            lvl++;

            if (lvl > GameData.Inst().GetCurrentLvlMaxComplete())
            {
                GameData.Inst().SaveCurrentLvlMaxComplete(lvl);
                GameData.Inst().SaveCurrentLvl(lvl);
            }
            else
            {
                GameData.Inst().SaveCurrentLvl(lvl);
            }
            Init(lvl);
        }
        else
        {
            // A loss retries the saved current level.
            lvl = GameData.Inst().GetCurrentLvl();
            Init(lvl);
        }
        PopupManager.Inst().disableAllPopup();
    }

    public void Nextlvl()
    {
        StartLevel(true);
    }

    public void Prevlvl()
    {
        // Saves lvl - 1 and restarts without a win, so StartLevel reloads the saved, earlier
        // level.
        lvl--;
        GameData.Inst().SaveCurrentLvl(lvl);
        StartLevel(false);
    }

    public void BackMenu()
    {
        SceneManager.LoadScene("menu");
    }

    public int GetCurrentEpisod()
    {
        // Linear scan of episode ranges for the lvl field; the first range containing it gives the
        // index, and a level in no range maps to 0.
        currentEpisod = 0;

        foreach (Episode episod in episode)
        {
            if (lvl >= episod.startLvl && lvl <= episod.endLvl)
            {
                return currentEpisod;
            }
            currentEpisod++;
        }
        return 0;
    }


    //Стоп ракеты
    public void TutorStopRocket()
    {
        // Every module's speed is set to 0, the start button is re-enabled and the tap prompt is
        // shown; TapTapFalse later restores the level's rocket speed.
        foreach (GameObject rocket in listRocketModul)
        {
            rocket.GetComponent<Rocket>().speedRocket = 0;
            ButtonStart.interactable = true;
            TapTapTutor.SetActive(true);
            
        }
    }
    //Запуск ракеты
    public void TutorStartRocket()
    {
        // Clearing isTutor and saving the tutorial flag keeps Start from entering tutorial mode
        // again.
        isTutor = false;
        GameData.Inst().SetTutor(true);
        foreach (GameObject rocket in listRocketModul)
        {
            rocket.GetComponent<Rocket>().speedRocket = currentLevel.speedRocket;
            ButtonStart.interactable = true;
        }
    }
    //Событие нажатия кнопки в туториале
    public void TapTapFalse()
    {
        TapTapTutor.SetActive(false);
        TutorStartRocket();
    }
}
