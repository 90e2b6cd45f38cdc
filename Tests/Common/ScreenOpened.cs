using System.Linq;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Tests.Common
{
    // A screen has opened when its transition has completed and its view is in the scene:
    // the transition queue idle, the top screen the one named, its root holding the view and, for a
    // view with a mediator binding, the mediator on the view's object.
    internal static class ScreenOpened
    {
        public static T View<T>(ScreenLoader loader, ScreenTransitionQueue queue, string name, bool mediated = true) where T : Component
        {
            ScreenRequest top = loader.GetTopScreen();
            if (queue.IsTransitionActive() || top == null || top.Name != name || top.RootGameObject == null) return null;
            T view = top.RootGameObject.GetComponentsInChildren<T>(true).FirstOrDefault();
            // GetComponents: a lookup on a blank prefab's object would put a blank mediator there.
            return view != null && (!mediated || view.GetComponents<Mediator>().Length > 0) ? view : null;
        }
    }
}
