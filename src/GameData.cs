/*
 * Stores player progress, settings and analytics counters in Unity's PlayerPrefs under fixed
 * string keys, through one instance that survives scene loads and is reached through Inst(). Each
 * getter returns a default when its key is absent. Most save methods call PlayerPrefs.Save at
 * once, but the volume, rate-me, tutorial and no-ads setters only set the value and are written by
 * the next save. Some writes also report to AmplitudeManager.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

	#region Инициализация 

	//Сингелтон
	static private GameData inst;
	/// <summary>
	/// Returns null until some Awake has run, and the most recently awakened instance replaces any
	/// earlier one.
	/// </summary>
	static public GameData Inst()
	{
		return inst;
	}

	void Awake()
	{
		// Keeps this object alive across scene loads so the reference held by Inst() stays valid.
		DontDestroyOnLoad(gameObject);
		inst = this;
	}

	#endregion

	#region Деньги
	public int GetMoney()
	{
		if (PlayerPrefs.HasKey("money"))
			return PlayerPrefs.GetInt("money");
		return 0;
	}
	public void SaveMoney(int value)
	{
		PlayerPrefs.SetInt("money", value);
		SaveData();
	}
	#endregion

	#region Уровни
	public int GetCurrentLvlMaxComplete()
	{
		if (PlayerPrefs.HasKey("lvl"))
			return PlayerPrefs.GetInt("lvl");
		return 0;
	}
	public void SaveCurrentLvlMaxComplete(int value)
	{
		PlayerPrefs.SetInt("lvl", value);
		SaveData();
	}
	public int GetCurrentLvl()
	{
		if (PlayerPrefs.HasKey("Currentlvl"))
			return PlayerPrefs.GetInt("Currentlvl");
		// When "Currentlvl" is missing it is seeded from the highest completed level and saved, so
		// later calls read the stored key; for example, with "lvl" at 3, the first call writes and
		// returns 3.
		SaveCurrentLvl(GetCurrentLvlMaxComplete());
		return GetCurrentLvlMaxComplete();
	}
	public void SaveCurrentLvl(int value)
	{
		PlayerPrefs.SetInt("Currentlvl", value);
		SaveData();
	}
	#endregion

	#region Космонавты
	public int GetCurrentCosmo()
	{
		if (PlayerPrefs.HasKey("currentCosmo"))
			return PlayerPrefs.GetInt("currentCosmo");
		return 0;
	}
	public void SaveCurrentCosmo(int value)
	{
		PlayerPrefs.SetInt("currentCosmo", value);
		SaveData();
	}
	#endregion

	#region Звук и вибрация

	public void SetVolume(bool vol)
	{
		// Stored inverted: true writes 0 and false writes 1, so GetVolume treats a missing key or
		// 0 as sound on.
		PlayerPrefs.SetInt("isVolume", vol ? 0 : 1);
	}

	public bool GetVolume()
	{
		if (PlayerPrefs.HasKey("isVolume") && PlayerPrefs.GetInt("isVolume") == 1)
		{
			return false;
		}
		return true;
	}

	#endregion

	public void SetRateMeShow(bool val)
	{
		PlayerPrefs.SetInt("isRateMeShow", val ? 1:0);
	}

	public bool GetRateMeShow()
	{
		if (PlayerPrefs.HasKey("isRateMeShow") && PlayerPrefs.GetInt("isRateMeShow") == 1)
		{
			return true;
		}
		return false;
	}

	public void SetTutor(bool val)
	{
		PlayerPrefs.SetInt("isTutor", val ? 1:0);
	}

	public bool GetTutor()
	{
		if (PlayerPrefs.HasKey("isTutor") && PlayerPrefs.GetInt("isTutor") == 1)
		{
			return true;
		}
		return false;
	}

	// Отключение рекламы
	public void SetNoADS(bool val)
	{
		PlayerPrefs.SetInt("isBuyNoAds", val ? 1 : 0);
	}

	public bool GetNoADS()
	{
		// Also inverted: returns false only when the flag is 1, and true when nothing is recorded.
		if (PlayerPrefs.HasKey("isBuyNoAds") && PlayerPrefs.GetInt("isBuyNoAds") == 1)
		{
			return false;
		}
		return true;
	}



	#region Амплитуда

	public void SetFirstStartGame(bool val)
	{
		PlayerPrefs.SetInt("firstStartGame", val ? 1 : 0);
		// The local time is stored as text in the current culture's format, and it is replaced on
		// every call.
		PlayerPrefs.SetString("firstStartGameDate", System.DateTime.Now.ToString());
		AmplitudeManager.AppFirstStart();
	}

	public bool GetFirstStartGame()
	{
		if (!PlayerPrefs.HasKey("firstStartGame")) return false;
		if (PlayerPrefs.GetInt("firstStartGame") == 1)
			return true;
		else
			return false;
	}

	public string GetFirstStartGameDate()
    {
		return PlayerPrefs.GetString("firstStartGameDate");
	}

	public void SetBuyCosmo(string cosmo)
	{
		// Appends with a leading "/" each time, so buying "A" then "B" gives "/A/B".
		string newValue = GetBuyCosmo() +"/"+ cosmo;
		PlayerPrefs.SetString("buyCosmoList", newValue);
		SaveData();
		AmplitudeManager.SpacemanUnlock(cosmo);
	}

	public string GetBuyCosmo()
	{
		if (PlayerPrefs.HasKey("buyCosmoList"))
		{
			return PlayerPrefs.GetString("buyCosmoList");
		}
		return "";
	}


	//Космиканы за рекламу
	public void SetRVCosmo(int id, int count)
	{
		PlayerPrefs.SetInt("buyCosmoRV_" + id, count);
		SaveData();
	}

	public int GetRVCosmo(int id)
	{
		if (PlayerPrefs.HasKey("buyCosmoRV_" + id))
		{
			return PlayerPrefs.GetInt("buyCosmoRV_" + id);
		}
		// -1 tells a key that was never set apart from a stored count of zero.
		return -1;
	}

    #endregion

    #region Чит меню
    public void SaveChangeLvlCheat(int val)
    {
        PlayerPrefs.SetInt("ChangeLvlCheat", val);
        SaveData();
    }

    public int GetChangeLvlCheat()
    {
       if (PlayerPrefs.HasKey("ChangeLvlCheat"))
            return PlayerPrefs.GetInt("ChangeLvlCheat");

        return 0;
    }
    #endregion

    #region Аналитика

    // попытки пройти уровень
    public int GetAttempsLvl(int lvl)
	{
		if (PlayerPrefs.HasKey("attemptNum_" + lvl))
		{
			return PlayerPrefs.GetInt("attemptNum_" + lvl);
		}
		return 0;
	}

	public void SetAttempsLvl(int lvl)
    {
		// Read-increment-write, so the first attempt recorded for a level stores 1.
		PlayerPrefs.SetInt("attemptNum_" +lvl, GetAttempsLvl(lvl) + 1);
		SaveData();

	}

	// Выполнено квестов
	public int GetCompleteCount(int lvl)
	{
		if (PlayerPrefs.HasKey("missionComplete_" + lvl))
		{
			return PlayerPrefs.GetInt("missionComplete_" + lvl);
		}
		return 0;
	}

	public void SetCompleteCount(int lvl)
	{
		PlayerPrefs.SetInt("missionComplete_" + lvl, GetCompleteCount(lvl) + 1);
		SaveData();
	}

	// Как часто пользователь выигрывает/проигрывает
	public int GetCountWinLvl()
	{
		if (PlayerPrefs.HasKey("CountWinLvl"))
		{
			return PlayerPrefs.GetInt("CountWinLvl");
		}
		return 0;
	}

	public void SaveCountWinLvl(int value)
	{
		PlayerPrefs.SetInt("CountWinLvl", value);
		SaveData();
	}

	#endregion

	#region Other

	public void RemoveAll()
	{
		// Removes every key, including sound, the no-ads flag, the first-start flag and all
		// counters.
		PlayerPrefs.DeleteAll();
		SaveData();
	}

	private void SaveData()
	{
		PlayerPrefs.Save();
	}
	#endregion
}
