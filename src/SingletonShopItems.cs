/*
 * Exposes the ShopItems asset statically; the instance is set in Awake, so Inst returns null
 * before that.
 */
using UnityEngine;

public class SingletonShopItems : MonoBehaviour
{
    static SingletonShopItems inst;
    public ShopItems items;
    public static SingletonShopItems Inst()
    {
        return inst;
    }
    void Awake()
    {
        inst = this;
    }

    
}
