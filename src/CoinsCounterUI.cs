/*
 * Counts the displayed coin total up toward pending additions at one coin per frame, so
 * SetMoney(30) takes 30 frames to show in full.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsCounterUI : MonoBehaviour
{
    [SerializeField] private Text textCouner;
    private GameData data;
    private int money;

    private int addMoney;

    void Start()
    {
        data = GameData.Inst();
        money = data.GetMoney();
        textCouner.text = money.ToString();
    }

    void Update()
    {
        if (addMoney > 0)
        {
            money++;
            addMoney--;
            textCouner.text = money.ToString();
        }
    }
    
    public void SetMoney(int count)
    {
        addMoney += count;
    }

    public void SaveMoney()
    {
        // Pending coins are included, so saving partway through the count stores the full total,
        // while RefreshMoney discards them instead.
        data.SaveMoney(money + addMoney);
    }

    public void RefreshMoney()
    {
        addMoney = 0;
        money = data.GetMoney();
        textCouner.text = money.ToString();
    }
}
