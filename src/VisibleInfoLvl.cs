/*
 * Shows this object only while GameData's level-change cheat value is positive.
 */
using UnityEngine;

public class VisibleInfoLvl : MonoBehaviour
{
    private void Start()
    {
        if (GameData.Inst() != null)
        {
            this.gameObject.SetActive(GameData.Inst().GetChangeLvlCheat() > 0);
        }
    }
}
