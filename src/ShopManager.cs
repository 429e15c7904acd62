/*
 * Shop panel behaviour whose only action, Close, hides its game object.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    void Update()
    {

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
