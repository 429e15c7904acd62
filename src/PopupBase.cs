/*
 * Base for popups, which close by deactivating their own GameObject.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
