/*
 * Rebuilds a row of level markers for one episode. It clears the container, then adds one marker
 * for each level from startLvl to endLvl inclusive. Passed levels are green, the current level is
 * yellow and later levels are white.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageLvl : MonoBehaviour
{
    [SerializeField] private Transform StageConteiner;
    [SerializeField] private GameObject stage;
    private bool flag = false;
    public void SetStage(int currentLvl, int startLvl, int endLvl)
    {
        if (StageConteiner.childCount > 0)
        {
            List<GameObject> destroyList = new List<GameObject>();

            foreach (Transform child in StageConteiner)
            {
                destroyList.Add(child.gameObject);
            }
            destroyList.ForEach(child => Destroy(child));
        }
        // Example: start 1, end 5 and current 3 give green, green, yellow, white, white. A current
        // level outside the range gives all green or all white.
        for (int i = startLvl; i <= endLvl; i++)
        {
            if (currentLvl == startLvl || currentLvl == i)
            {
                if (!flag)
                {
                    CreateInstance(Color.yellow);
                    flag = true;
                    continue;

                }
            }
            if (i < currentLvl)
            {
                CreateInstance(Color.green);
            }
            else if (i > currentLvl && currentLvl != endLvl)
            {
                CreateInstance(Color.white);

            }
            else if (currentLvl == endLvl)
            {
                CreateInstance(Color.yellow);
                flag = true;
            }

        }
        // Reset so the next call can mark its current level yellow again.
        flag = false;
    }

    void CreateInstance(Color color)
    {

        GameObject g = Instantiate(stage);
        g.SetActive(true);
        g.GetComponent<Image>().color = color;
        g.transform.SetParent(StageConteiner);
        // Half scale after parenting, with z set to 0 so the marker lies on the container's plane.
        g.transform.localScale = new Vector3(0.5f, 0.5f);
        g.transform.localPosition = new Vector3(g.transform.localPosition.x, g.transform.localPosition.y, 0);
    }
}
