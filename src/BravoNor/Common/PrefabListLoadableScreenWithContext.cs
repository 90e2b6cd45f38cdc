/*
 * Passes Context to the ScreenViewBase on each instantiated prefab and, when WaitsForView is set,
 * lets that view's ready signal send the screen's ready notification. It also adds a signal for
 * the fully shown state.
 */
namespace BravoNor.Common
{
    public class PrefabListLoadableScreenWithContext : PrefabListLoadableScreen
    {
        public object Context;
        public strange.extensions.signal.impl.Signal OnScreenFullyShownSignal = new strange.extensions.signal.impl.Signal();

        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            base.PrefabInstantiated(prefabPath, instantiatedObject);
            // With a null Context no view is wired, so nothing here sends the ready notification.
            if ( Context != null )
            {
                ScreenViewBase view = instantiatedObject.GetComponent<ScreenViewBase>();
                if (view != null)
                {
                    view.SetLoadableScreen(this);
                    view.SetContext(Context);
                    if (WaitsForView)
                    {
                        // Ready is one-shot, so if several views signal, only the first one takes
                        // effect.
                        view.ViewIsReadyToShowSignal.AddListener(SendScreenReadyNotification);
                    }
                }
            }
        }

        public override void OnScreenFullyShown()
        {
            base.OnScreenFullyShown();
            OnScreenFullyShownSignal.Dispatch();
        }
    }
}
