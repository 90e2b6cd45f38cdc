/*
 * Swaps TextMeshPro text components to the font and materials for the device language. Init takes
 * the supported language codes and checks the locale's language against them. On a match, it loads
 * that language's font and every material named in a shared resource list from a per-language
 * folder. The SetLocalizedFont overloads then give a component that font plus the loaded material
 * whose name matches its current one, falling back to the default-named material. Until Init
 * succeeds, they do nothing.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Game;
using TMPro;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class LocalizedFontProvider
    {
        private const string FONT_PATH_TEMPLATE = "Localization/{0}/Cafeteria Black SDF FontAsset";
        private const string MATERIAL_PATH_TEMPLATE = "Localization/{0}/{1}";
        private const string MATERIAL_LIST_ASSET = "Localization/SDFFontMaterials";
        private const string MATERIAL_DEFAULT_NAME = "Cafeteria Black SDF";

        [Inject] public LocaleProvider LocaleProvider { private get; set; }

        [Inject] public ResourceLoader Loader { private get; set; }

        [Inject] public ILanguageCodeCorrector LanguageCodeCorrector { private get; set; }

        public string[] CurrentValidLanguages;

        private readonly List<Material> CurrentLanguageMaterials = new List<Material>();
        private TextMeshProFont CurrentLanguageFont;
        private Material DefaultMaterial;

        private bool IsInitialized;

        public void Init(string[] languages)
        {
            // Once initialized, later calls are ignored even with a different language list; an
            // unsupported language leaves IsInitialized false, so a later call can try again.
            if (IsInitialized)
            {
                return;
            }

            CurrentValidLanguages = languages;

            if (!IsValidLanguage())
            {
                return;
            }

            LoadFont();
            LoadMaterials();

            IsInitialized = true;
        }

        public void SetLocalizedFont(TextMeshPro textMeshPro, MeshRenderer meshRenderer)
        {
            if (!IsInitialized)
            {
                return;
            }

            // The mesh-renderer overload needs a first material to match against, so a renderer
            // without one is left untouched.
            if (meshRenderer == null || meshRenderer.materials.Length == 0 || meshRenderer.materials[0] == null)
            {
                return;
            }

            Material material = GetMaterial(meshRenderer.materials[0]);

            if (CurrentLanguageFont != null)
            {
                textMeshPro.font = CurrentLanguageFont;

                if (material == null)
                {
                    material = DefaultMaterial;
                }

                // The renderer's material array is replaced by a single element, dropping any
                // further materials it had.
                meshRenderer.materials = new Material[] { material };
                textMeshPro.UpdateMeshPadding();
            }
        }

        public void SetLocalizedFont(TextMeshProUGUI textMeshProUgui)
        {
            if (!IsInitialized)
            {
                return;
            }

            Material material = GetMaterial(textMeshProUgui.fontSharedMaterial);

            if (CurrentLanguageFont != null)
            {
                textMeshProUgui.font = CurrentLanguageFont;

                if (material == null)
                {
                    material = DefaultMaterial;
                }

                textMeshProUgui.fontMaterial = material;
                textMeshProUgui.fontSharedMaterial = material;
                textMeshProUgui.UpdateMeshPadding();
            }
        }

        public bool IsValidLanguage()
        {
            foreach (string language in CurrentValidLanguages)
            {
                if (language.Equals(LocaleProvider.GetLanguageCode(), System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private void LoadMaterials()
        {
            ResourceListAsset module = Loader.LoadResource<ResourceListAsset>(MATERIAL_LIST_ASSET);
            foreach (string materialName in module.ResourceNames)
            {
                // Folders use the corrected language code, so a zh locale in cn or sg loads from
                // Localization/cn/, while IsValidLanguage compares the uncorrected code.
                string materialPath = string.Format(MATERIAL_PATH_TEMPLATE, LanguageCodeCorrector.GetCorrectedLanguageCode(), materialName);
                Material material = Loader.LoadResource<Material>(materialPath);
                CurrentLanguageMaterials.Add(material);

                // DefaultMaterial is the fallback the setters use when a component's material
                // matches no loaded name.
                if (material.name == MATERIAL_DEFAULT_NAME)
                {
                    DefaultMaterial = material;
                }
            }
        }

        private void LoadFont()
        {
            string fontPath = string.Format(FONT_PATH_TEMPLATE, LanguageCodeCorrector.GetCorrectedLanguageCode());
            CurrentLanguageFont = Loader.LoadResource<TextMeshProFont>(fontPath);
        }

        private Material GetMaterial(Material input)
        {
            if (input == null)
            {
                return null;
            }

            string inputName = SanitizeName(input.name);
            // After sanitizing, matching is exact and case-sensitive, and the first loaded
            // material with that name is returned.
            foreach (Material material in CurrentLanguageMaterials)
            {
                if (material.name == inputName)
                {
                    return material;
                }
            }

            return null;
        }

        private string SanitizeName(string input)
        {
            // Example: "Outline Material (Instance)" becomes "Outline" after both removals, and
            // "Outline Masking ID: 3" is cut to "Outline"; a mask marker found at index 0 is not
            // cut.
            string result = input.Replace(" (Instance)", string.Empty).Replace(" Material", string.Empty);

            // Need to remove "Masking ID" as well, since this is added whenever auto-masking is used for an object
            int maskIndex = result.IndexOf(" Masking ID:", System.StringComparison.InvariantCultureIgnoreCase);
            if (maskIndex > 0)
            {
                result = result.Substring(0, maskIndex);
            }

            return result;
        }
    }
}
