/*
 * At Start only, chooses whether the canvas scaler matches width or height by comparing the
 * screen's aspect ratio with a 1370×768 reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAdaptation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        float canvasWidth = 1370;
        float canvasHeigth = 768;
        float screenWidth = 0;
        float screenHeigth = 0;
        float ratioDif = 0f;
        screenWidth = Screen.width;
        screenHeigth = Screen.height;
        float v1 = canvasWidth / canvasHeigth;
        float v2 = screenWidth / screenHeigth;
        // The reference ratio is about 1.784. A 1920×1080 screen (1.778) is narrower, so it
        // matches width (0), while 2340×1080 (2.17) matches height (1).
        if (v2 < v1)
        {
            ratioDif = v1 / v2;
        }

        CanvasScaler cs = transform.GetComponent<CanvasScaler>();
        if (ratioDif == 0)
        {
            cs.matchWidthOrHeight = 1f;
        }
        else
        {
            cs.matchWidthOrHeight = 0f;
        }
    }
}
