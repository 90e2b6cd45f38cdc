/*
 * Loadable screen that, after each of its prefabs is instantiated, passes its PlayIntroAnimation
 * flag to a PvpIntroScreenView on that prefab's root object; prefabs without one are left as they
 * are.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpIntroLoadableScreen : PrefabListLoadableScreen
    {
        public bool PlayIntroAnimation;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var view = instantiatedObject.GetComponent<PvpIntroScreenView>();
            if (view != null)
            {
                SetupView(view);
            }
        }

        private void SetupView(PvpIntroScreenView view)
        {
            view.SetPlayIntroAnimation(PlayIntroAnimation);
        }
    }
}
