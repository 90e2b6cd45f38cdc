/*
 * An Image whose material is shared across instances through a static MaterialCache, keyed by a
 * hash of the image, its sprite and the material name. It also feeds an alpha-split texture to the
 * material when the sprite has one. SetMaterialDirty swaps in the cached material whenever the
 * hash changes and releases the old key, and OnDestroy releases the current key.
 * GetModifiedMaterial re-applies the alpha-split properties when they are flagged or the sprite
 * has changed.
 */
using BravoNor.Common;
using BravoNor.Utilities.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    [AddComponentMenu("UI/Heroes Image", 11)]
    public class HeroesImage : Image
    {
        private const string CUSTOM_MATERIAL_PATH = "Assets/Ship/Bootstrap/Materials/UI-Default-LocalMat.mat";

        /// <summary>
        /// Static, so every HeroesImage draws from the same cache.
        /// </summary>
        private static readonly MaterialCache Cache = new MaterialCache(); 
        private Sprite AlphaTextureSetForSprite;
        /// <summary>
        /// The key of the cache entry this image currently holds, kept so it can be released on
        /// re-key or destroy.
        /// </summary>
        private int HashCode;

        /// <summary>
        /// Set on enable and on re-key so the next material rebuild writes the alpha-split
        /// properties again.
        /// </summary>
        private bool NeedAlphaValueSet;

        protected override void Awake()
        {
            base.Awake();

            // Images without an assigned material skip the cache entirely and use Unity's default
            // material handling.
            if (m_Material == null) return;

            HashCode = MaterialCacheHashCreator.Generate(this, overrideSprite, m_Material.name);
            m_Material = Cache.GetMaterial(HashCode, m_Material);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            NeedAlphaValueSet = true;
        }

        public override void SetMaterialDirty()
        {
            base.SetMaterialDirty();

            if (m_Material == null) return;

            int oldHashCode = HashCode;

            int hashCode = MaterialCacheHashCreator.Generate(this, overrideSprite, m_Material.name);

            // Skipped when the key is unchanged and the cache already maps it to this material,
            // which avoids fetching and releasing on every dirty call.
            if (oldHashCode == hashCode && Cache.IsMaterialForHashCode(hashCode, m_Material)) return;

            HashCode = hashCode;
            m_Material = Cache.GetMaterial(hashCode, m_Material);

            // The old key is released only after the new material is fetched. When both keys are
            // equal, the lookup runs while the old reference is still held.
            Cache.RemoveReference(oldHashCode);

            NeedAlphaValueSet = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Cache.RemoveReference(HashCode);
        }

        public override Material GetModifiedMaterial(Material baseMaterial)
        {
            baseMaterial = base.GetModifiedMaterial(baseMaterial);

            // Runs when Unity rebuilds the render material. Comparing sprites catches a sprite
            // swap even if nothing set the flag.
            if (NeedAlphaValueSet || overrideSprite != AlphaTextureSetForSprite)
            {
                SetAlphaTexture(baseMaterial);
            }

            return baseMaterial;
        }

        /// <summary>
        /// Without an alpha texture, splitting is disabled and the white texture is bound. The flag
        /// then stays set, so every rebuild checks again. Once a texture is found, the flag is
        /// cleared.
        /// </summary>
        private void SetAlphaTexture(Material baseMaterial)
        {
            Texture2D alphaTex = TryFindAlphaSplitTexture();

            bool defaultMaterialUsed = alphaTex == null;

            baseMaterial.SetFloat(ShaderUtils.Properties.AlphaSplitEnabled, defaultMaterialUsed ? 0f : 1f);
            baseMaterial.SetTexture(ShaderUtils.Properties.AlphaTexture, alphaTex ?? Texture2D.whiteTexture);
            NeedAlphaValueSet = defaultMaterialUsed;
        }

        /// <summary>
        /// Records the sprite it checked, so GetModifiedMaterial can spot a later sprite change. A
        /// null sprite returns null without updating that record.
        /// </summary>
        private Texture2D TryFindAlphaSplitTexture()
        {
            if (overrideSprite == null)
            {
                return null;
            }

            AlphaTextureSetForSprite = overrideSprite;
            return AlphaTextureSetForSprite == null ? null : AlphaTextureSetForSprite.associatedAlphaSplitTexture;
        }
    }
}
