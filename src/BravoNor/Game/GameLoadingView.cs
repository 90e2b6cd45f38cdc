/*
 * Exposes its own Unity GameObject so a mediator can switch the loading screen off.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class GameLoadingView : View
    {
        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
