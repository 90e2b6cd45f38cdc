/*
 * Holds references to a random tile's Animator, background image and icon image, which
 * PCVignetteView sets and animates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PC
{
    public class TileHolder : MonoBehaviour
    {
        public Animator Animator;
        public Image Bg;
        public Image Icon;
    }
}
