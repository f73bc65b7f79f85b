/*
 * Changes this object's vertical scale once, in Awake, to make up for screens whose aspect ratio
 * is not 16:9.
 */
using UnityEngine;

public class CanvasResizer : MonoBehaviour
{
    public bool IsCanvas;
    void Awake()
    {
        if (IsCanvas) CanvasResize();
        else ImageResize();
    }

    void CanvasResize()
    {
        float IntendedAspect = 16f / 9f;
        float Currentaspect = (float)Screen.width / Screen.height;
        // On a 4:3 screen this gives 1.778 / 1.333 = 1.333, so canvases grow vertically.
        // ImageResize uses the inverse ratio, 0.75, and at 16:9 both give 1.
        float Realaspect = IntendedAspect / Currentaspect;
        gameObject.transform.localScale = new Vector2(1, Realaspect);
    }

    void ImageResize()
    {
        float IntendedAspect = 16f / 9f;
        float Currentaspect = (float)Screen.width / Screen.height;
        float Realaspect = Currentaspect / IntendedAspect;
        gameObject.transform.localScale = new Vector2(1, Realaspect);
    }

}
