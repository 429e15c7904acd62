/*
 * Holds one shop item's ID, name, cost, purchase flag and currency as inspector-set fields.
 */
using UnityEngine;

public class ItemShopElement : MonoBehaviour
{
    public int ID;
    public string name;
    public int cost;
    public bool isBuy;
    public currencyShop currency;
}
