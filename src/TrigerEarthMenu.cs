/*
 * Handles 3D trigger enter and exit events on this object, though both handlers take no action.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class TrigerEarthMenu : MonoBehaviour
{
    private void OnTriggerExit(Collider col)
    {

    }

    private void OnTriggerEnter(Collider col)
    {

    }

}
