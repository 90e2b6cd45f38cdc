/*
 * Pulses a sprite's colour back and forth between two colours, spending PulseDurationSeconds on
 * each direction. Update accumulates time and interpolates; at the end of each half it snaps to
 * the target colour, flips direction and restarts the timer.
 */
using UnityEngine;

public class DownloaderBackgroundColorPulseBehavior : MonoBehaviour
{
    public SpriteRenderer BackgroundSpriteRenderer;
    public Color FromColor;
    public Color ToColor;
    public float PulseDurationSeconds;

    float ElapsedPulseTime;
    bool FadingTo;

    void Start()
    {
        FadingTo = true;
    }

    void Update()
    {
        // Smoothed frame time is added each frame. Time beyond the duration is dropped when the
        // timer resets to 0.
        ElapsedPulseTime += Time.smoothDeltaTime;
        if ( FadingTo )
        {
            FadeTowardToColor();
        }
        else
        {
            FadeTowardFromColor();
        }
    }

    void FadeTowardToColor()
    {
        // A PulseDurationSeconds of 0 makes this true every frame, so the colour alternates each
        // frame without interpolation.
        if ( ElapsedPulseTime >= PulseDurationSeconds )
        {
            BackgroundSpriteRenderer.color = ToColor;
            FadingTo = false;
            ElapsedPulseTime = 0;
        }
        else
        {
            // The interpolation factor is elapsed time over duration, e.g. 0.5 s of a 2 s pulse
            // gives 0.25, a quarter of the way to ToColor.
            BackgroundSpriteRenderer.color = Color.Lerp( FromColor, ToColor, ElapsedPulseTime / PulseDurationSeconds );
        }
    }

    void FadeTowardFromColor()
    {
        if ( ElapsedPulseTime >= PulseDurationSeconds )
        {
            BackgroundSpriteRenderer.color = FromColor;
            FadingTo = true;
            ElapsedPulseTime = 0;
        }
        else
        {
            BackgroundSpriteRenderer.color = Color.Lerp( ToColor, FromColor, ElapsedPulseTime / PulseDurationSeconds );
        }
    }
}
