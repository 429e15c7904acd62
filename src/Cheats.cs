/*
 * Debug-only cheat buttons edit GameData directly: coins, the level-change flag, the current
 * cosmonaut and a full wipe. After each coin change they tell ManagerMainMenu to redraw the coin
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cheats : MonoBehaviour
{
    private GameData data;

    private void Awake()
    {
        // Outside debug builds the object deactivates itself in Awake, so its buttons never
        // appear.
        gameObject.SetActive(Debug.isDebugBuild);
        data = GameData.Inst();
    }

    public void ShowCheats()
    {
    }

    public void ResetCoins()
    {
        data.SaveMoney(0);
        ManagerMainMenu.Inst().onChangeCountCoins();
    }

    public void SetChangeLvl()
    {
        // Toggles between 0 and 1, and any positive stored value turns it off.
        if (GameData.Inst().GetChangeLvlCheat() > 0)
        {
            GameData.Inst().SaveChangeLvlCheat(0);
        }
        else
        {
            GameData.Inst().SaveChangeLvlCheat(1);
        }
    }

    public void CoinsP()
    {
        data.SaveMoney(data.GetMoney() + 100);
        ManagerMainMenu.Inst().onChangeCountCoins();
    }

    public void CoinsM()
    {
        data.SaveMoney(data.GetMoney() - 50);
        ManagerMainMenu.Inst().onChangeCountCoins();
    }

    public void RemoveAll()
    {
        data.RemoveAll();
        ManagerMainMenu.Inst().onChangeCountCoins();
    }

    public void SetCurrentCosmo(int cosmo)
    {
        data.SaveCurrentCosmo(cosmo);
    }
}
