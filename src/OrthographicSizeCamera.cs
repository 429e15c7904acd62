/*
 * Keeps the visible width at 5.5 world units on any aspect ratio, since size is 550 × height/width
 * ÷ 200; a 1080×1920 screen gets about 4.89.
 */
using UnityEngine;

public class OrthographicSizeCamera : MonoBehaviour
{
    private Camera cam;

    void Start()
    {
        cam = Camera.main;


        float aspectRatio = (float)Screen.height / Screen.width;
        float targetWidth = 550; 
        float targetOrthographicSize = targetWidth * aspectRatio / 200f;
        cam.orthographicSize = targetOrthographicSize;
    }
}
