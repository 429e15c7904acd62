/*
 * Forwards UI button presses to the horizontal scroll snap singleton, either advancing one screen
 * or jumping straight to screen 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ButtonMenu : MonoBehaviour
{
    void Start()
    {
    }

    public void NextScreen()
    {
        HorizontalScrollSnap.Inst().NextScreen();
    }

    public void SetScreen()
    {
        HorizontalScrollSnap.Inst().SetScreen(3);
    }

    void Update()
    {

    }
}
