/*
 * Holds the board's tap gesture and converts its screen position to a world point through the main
 * camera.
 */
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.Game
{
    using strange.extensions.mediation.impl;

    public class BoardViewComponent : View
    {
        public Gesture TapGesture;

        public Vector3 GetTapPosition()
        {
            return Camera.main.ScreenToWorldPoint(TapGesture.ScreenPosition);
        }
    }
}
