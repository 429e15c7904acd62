/*
 * Shows tutorial tap hints: the first list entry at once and the second after half a second, so
 * the list needs at least two entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationTutor : MonoBehaviour
{

    [SerializeField] private List<GameObject> tapList;

    private int i;

    private void Start()
    {
        tapList[0].SetActive(true);
        i++;
        StartCoroutine(startAnimation());
    }
    IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        tapList[i].SetActive(true);
        i++;
    }


    void Update()
    {
        
    }
}
