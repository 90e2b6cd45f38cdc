using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Drives local scale from the curve sample. Axes switched off keep whatever scale they had.
    /// </summary>
    public class ScalePropertyAnimator : SimplePropertyAnimator
    {
        // Use these to narrow down what exactly makes use of the animation. We apply the animation sample to the specified axes.
        public bool ApplyToX = true;
        public bool ApplyToY = true;
        public bool ApplyToZ = true;

        protected override void UpdateProperty(GameObject targetGameObject, float animationSample)
        {
            // Starts from the current scale so that disabled axes are preserved rather than reset.
            var newScale = targetGameObject.transform.localScale;
            if (ApplyToX)
            {
                newScale.x = animationSample;
            }
            if (ApplyToY)
            {
                newScale.y = animationSample;
            }
            if (ApplyToZ)
            {
                newScale.z = animationSample;
            }
            targetGameObject.transform.localScale = newScale;
        }
    }
}
