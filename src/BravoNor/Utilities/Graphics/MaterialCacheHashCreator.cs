/*
 * Builds a cache key by hashing an anonymous object made from the material name, the image's main
 * texture, the sprite's alpha-split texture (null without a sprite) and the maskable flag. Equal
 * inputs give equal keys.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities.Graphics
{
    public static class MaterialCacheHashCreator
    {
        public static int Generate(Image image, Sprite sprite, string materialName)
        {
            var alphaTexture = sprite != null ? sprite.associatedAlphaSplitTexture : null;
            return new
            {
                materialName,
                image.mainTexture,
                alphaTexture,
                image.maskable
            }.GetHashCode();
        }
    }
}
