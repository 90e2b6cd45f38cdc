/*
 * Tints and desaturates every sprite under this object. It does so by setting shader properties
 * through one shared MaterialPropertyBlock. The sprite list is captured once in Awake, so
 * renderers added afterwards are not affected. Calls made before Awake have no renderers to work
 * with.
 */
using BravoNor.Utilities.Graphics;
using UnityEngine;

namespace BravoNor.Game
{
    public class Colorizer : MonoBehaviour
    {
        private SpriteRenderer[] Sprites;
        private MaterialPropertyBlock PropertyBlock;

        public void Awake()
        {
            Sprites = GetComponentsInChildren<SpriteRenderer>();
            // One block is kept and reused for every call.
            PropertyBlock = new MaterialPropertyBlock();
        }

        public void SetColorizeValue(Color color)
        {
            MaterialPropertyModifierUtil.SetSpriteRenderersMaterialValue(Sprites, ShaderUtils.Property.Colorize, color, PropertyBlock);
        }

        public void SetSaturation(float saturation)
        {
            MaterialPropertyModifierUtil.SetSpriteRenderersMaterialValue(Sprites, ShaderUtils.Property.Saturation, saturation, PropertyBlock);
        }
    }
}
