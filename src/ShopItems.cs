/*
 * Shop catalogue asset: each item has an ID, separate sprites for the shop and the game, and a
 * price in a currency that is either free or coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public enum currencyShop
{
    free,
    coins
}
[Serializable]
public class itemShop
{
    public int ID;
    public string name;
    public Sprite imageShop;
    public Sprite imageGame;
    public currencyShop currency;
    public int cost;
   
}
[CreateAssetMenu(fileName = "ShopItems", menuName = "Difference/ShopItems", order = 2)]
public class ShopItems : ScriptableObject
{
    public List<itemShop> itemsShop;
}
