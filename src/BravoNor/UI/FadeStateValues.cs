/*
 * Holds fade state: whether faded, the layer, the alpha, and the backdrop object.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public struct FadeStateValues
    {
        public bool IsFaded;
        public int Layer;
        public float FadeAlpha;
        public GameObject ToBackdrop;
    }
}
