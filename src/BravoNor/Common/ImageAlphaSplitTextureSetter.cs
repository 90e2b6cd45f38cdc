/*
 * Gives an Image a material taken from a static cache, keyed by a hash of the material name, the
 * image's main texture, the sprite's alpha-split texture and the maskable flag. As a UI material
 * modifier, it also writes that alpha texture and an on/off flag into the material. Awake swaps in
 * the cached material and subscribes to the image's dirty-material callback. When the hash or the
 * cached material no longer matches, the callback moves to the material for the new hash and
 * releases the old hash. DoOnce and LastUsedSprite decide when GetModifiedMaterial rewrites the
 * texture properties.
 */
namespace BravoNor.Common
{
    using BravoNor.Utilities.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    [DisallowMultipleComponent]
    [RequireComponent(typeof(Image))]
    public class ImageAlphaSplitTextureSetter : MonoBehaviour, IMaterialModifier
    {
        private Image Image;
        private Sprite LastUsedSprite;
        private bool DoOnce;
        private int HashCode;

        /// <summary>
        /// A single cache for every instance of this component, so images that produce the same
        /// hash are served from one cache entry.
        /// </summary>
        private static readonly MaterialCache Cache = new MaterialCache();

        /// <summary>
        /// A set overrideSprite takes precedence over the image's own sprite; with no Image the
        /// result is null.
        /// </summary>
        private Sprite CurrentSprite => Image != null ? Image.overrideSprite ?? Image.sprite : null;

        private void Awake()
        {
            Image = GetComponent<Image>();

            var baseMaterial = Image.material;
            HashCode = MaterialCacheHashCreator.Generate(Image, CurrentSprite, baseMaterial.name);
            Image.material = Cache.GetMaterial(HashCode, baseMaterial);

            Image.RegisterDirtyMaterialCallback(OnMaterialChangedCallback);
        }

        private void OnMaterialChangedCallback()
        {
            var baseMaterial = Image.material;
            var oldHashCode = HashCode;
            var newHashCode = MaterialCacheHashCreator.Generate(Image, CurrentSprite, baseMaterial.name);

            // Nothing to do when the hashed inputs are unchanged and the cache still holds this
            // exact material for the hash.
            if (oldHashCode == newHashCode && Cache.IsMaterialForHashCode(newHashCode, baseMaterial))
            {
                return;
            }
            // Assigning Image.material marks the material dirty again, which would re-enter this
            // callback; unregistering around the swap prevents that.
            Image.UnregisterDirtyMaterialCallback(OnMaterialChangedCallback);

            HashCode = newHashCode;
            Image.material = Cache.GetMaterial(newHashCode, baseMaterial);
            // The old hash is released only after the new material is in place.
            Cache.RemoveReference(oldHashCode);

            Image.RegisterDirtyMaterialCallback(OnMaterialChangedCallback);

            // Forces the next GetModifiedMaterial call to write the alpha properties into the
            // newly assigned material.
            DoOnce = true;
        }

        private void OnDestroy()
        {
            Image.UnregisterDirtyMaterialCallback(OnMaterialChangedCallback);

            Cache.RemoveReference(HashCode);
        }

        private void OnEnable()
        {
            DoOnce = true;
        }

        private void SetAlphaTexture(Material baseMaterial)
        {
            var alphaTexture = TryFindAlphaSplitTexture();
            var isAlphaSplitDisabled = alphaTexture == null;

            baseMaterial.SetFloat(ShaderUtils.Properties.AlphaSplitEnabled, isAlphaSplitDisabled ? 0f : 1f);
            baseMaterial.SetTexture(ShaderUtils.Properties.AlphaTexture, alphaTexture ?? Texture2D.whiteTexture);

            // With no alpha texture found DoOnce stays true, so every later modifier call retries;
            // after a successful write the material is left alone until the sprite changes.
            DoOnce = isAlphaSplitDisabled;
        }

        private Texture2D TryFindAlphaSplitTexture()
        {
            if (Image == null || CurrentSprite == null)
            {
                return null;
            }

            // Records the sprite the properties were written for, which GetModifiedMaterial
            // compares against.
            LastUsedSprite = CurrentSprite;

            return LastUsedSprite == null ? null : CurrentSprite.associatedAlphaSplitTexture;
        }

        public Material GetModifiedMaterial(Material baseMaterial)
        {
            // Example: after writing for sprite A, DoOnce is false and LastUsedSprite is A;
            // switching the image to sprite B makes the sprites differ, so the properties are
            // rewritten.
            if (!DoOnce && (Image == null || CurrentSprite == LastUsedSprite))
            {
                return baseMaterial;
            }

            SetAlphaTexture(baseMaterial);

            return baseMaterial;
        }
    }
}
