/*
 * View for a freeze effect. It shows and hides, raises a completion signal, and supplies the
 * timings, tint color and saturation for its freeze and unfreeze animations.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public interface SlowView : ViewObject
    {
        void Show();
        void Hide();
        Signal GetCompleteSignal();
        float GetFreezeAnimationTime();
        float GetUnfreezeAnimationTime();
        Color GetFreezeColor();
        float GetFreezeSaturation();
    }
}
