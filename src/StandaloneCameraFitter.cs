/*
 * Keeps the camera's visible aspect within bounds on Windows by narrowing its viewport rect.
 * Screens wider than MinRatio get side bars, and screens narrower than 9:16 get top and bottom
 * bars. On other platforms it sets the full viewport and, in play mode, turns itself off. Update
 * recalculates only when the screen size changes, and OnEnable resets LastScreen to force the
 * first pass.
 */
using BravoNor.Application;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class StandaloneCameraFitter : MonoBehaviour
{
    /// <summary>
    /// A 9:16 portrait ratio, used as the narrowest aspect shown before letterboxing.
    /// </summary>
    private const float K_TALL_RATIO = 9.0f / 16.0f;

    public float MinRatio;
    private Camera Camera;
    private Vector2 LastScreen;
    private DefineReader DefineReader;

    private void OnEnable()
    {
        Camera = GetComponent<Camera>();
        DefineReader = DefineReader.GetInstance();

        // letterbox only visual on Windows
        if (DefineReader.IsWindows(true))
        {
            // Zeroing LastScreen makes the Update call below treat the size as changed.
            LastScreen = Vector2.zero;
            Update();
        }
        else
        {
            Camera.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
            if (Application.isPlaying)
            {
                // Disabled only while playing, so in edit mode the component stays enabled.
                enabled = false;
            }
        }
    }


    private void OnDisable()
    {
        // Restores the full viewport so disabling the component leaves no bars.
        Camera.rect = new Rect(0, 0, 1, 1);
    }

    private void Update()
    {
        // letterbox only visual on Windows
        if (DefineReader.IsWindows(true))
        {
            var currentScreen = new Vector2(Screen.width, Screen.height);
            if (LastScreen != currentScreen)
            {
                LastScreen = currentScreen;
                var curRatio = currentScreen.x / currentScreen.y;
                // Narrower than MinRatio: the width stays full and only the very tall case is
                // letterboxed.
                if (curRatio < MinRatio)
                {
                    var y = new Rect(Camera.rect);
                    y.x = 0;
                    y.width = 1;
                    if (curRatio < K_TALL_RATIO)
                    {
                        // For 1080x2400 (ratio 0.45), height = 1080*16/9/2400 = 0.8 and y = 0.1,
                        // so the view shows 1080x1920, exactly 9:16.
                        y.height = currentScreen.x * (16.0f / 9.0f) / currentScreen.y;
                        y.y = (1 - y.height) / 2;
                    }
                    else
                    {
                        // Between 9:16 and MinRatio the full viewport is used.
                        y.height = 1;
                        y.y = 0;
                    }

                    Camera.rect = y;
                }
                else
                {
                    // For 2560x1080 with MinRatio 16/9, targetWidth = 1080*1.778/2560 = 0.75 and
                    // offset = 0.125, giving centred 16:9 with side bars. When the ratio equals
                    // MinRatio exactly, the width is 1.
                    var targetWidth = currentScreen.y * MinRatio / currentScreen.x;
                    var offset = (1 - targetWidth) / 2;
                    var y = new Rect(Camera.rect);
                    y.x = offset;
                    y.width = targetWidth;
                    y.height = 1;
                    y.y = 0;
                    Camera.rect = y;
                }
            }
        }
    }
}
