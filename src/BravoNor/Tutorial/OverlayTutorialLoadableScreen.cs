/*
 * After each listed prefab is instantiated, copies the base screen name and dismissal signal onto
 * its OverlayTutorialView, so the view's mediator can dispatch that signal when the tutorial
 * finishes.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class OverlayTutorialLoadableScreen : PrefabListLoadableScreen
    {
        public string BaseScreenName;
        public Signal OnTutorialDismissed;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            instantiatedObject.GetComponent<OverlayTutorialView>().BaseScreenName = BaseScreenName;
            instantiatedObject.GetComponent<OverlayTutorialView>().TutorialDismissedSignal = OnTutorialDismissed;
        }
    }
}
