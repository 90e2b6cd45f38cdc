/*
 * View that turns a BoxCollider on or off, plus the bool signal type used to request that.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class ScreenInputBlockerView : View
    {
        public UnityEngine.BoxCollider BoxCollider;

        public void SetEnabled(bool enable)
        {
            BoxCollider.enabled = enable;
        }
    }

    public class EnableScreenInputBlockerSignal : Signal<bool> { }
}
