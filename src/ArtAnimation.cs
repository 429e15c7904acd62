/*
 * Gives a decoration either a one-shot Animation after a random delay of 1 to 8 seconds or, when
 * rotate is set, a steady spin.
 */
using System.Collections;
using UnityEngine;

public class ArtAnimation : MonoBehaviour
{
    [SerializeField] private bool buble;
    [SerializeField] private bool rotate;
    private float randomRotate;
    private void Start()
    {
        if (buble)
        {
            StartCoroutine(startAnimation());
            return;
        }

        if (rotate)
        {
            // The 1f argument selects the float overload, so the spin is any value from -1 to 1
            // degrees per frame and its speed follows the frame rate.
            randomRotate = Random.Range(-1, 1f);
        }

    }
    IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(Random.Range(1f, 8f));
        this.gameObject.GetComponent<Animation>().Play();
    }


    void Update()
    {
        if (rotate)
        {
            transform.Rotate(0, 0, randomRotate);
        }
    }
}
