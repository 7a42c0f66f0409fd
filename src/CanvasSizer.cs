/*
 * Resizes the canvas to the screen's aspect ratio while keeping its height; e.g. a height of 1000
 * on a 1080 by 1920 screen gives a width of 562.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSizer : MonoBehaviour
{

    RectTransform canvas;

    void Awake()
    {
        canvas = GetComponent<RectTransform>();
    }

    void Start()
    {

        Vector2 size = canvas.sizeDelta;
        float hRatio = size.y / Screen.height;
        float newScreenWidth = Screen.width * hRatio;

        size.x = newScreenWidth;

        canvas.sizeDelta = size;
    }

    void Update() { }
}
