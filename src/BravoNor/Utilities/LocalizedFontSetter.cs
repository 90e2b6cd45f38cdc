/*
 * A Strange view that applies the localized font to a TextMeshPro or TextMeshProUGUI on its
 * GameObject. Start runs the first attempt at once, and Update keeps trying each frame until
 * injection has supplied the provider and a text component is found.
 */
using TMPro;

using strange.extensions.mediation.impl;

using UnityEngine;

namespace BravoNor.Utilities
{
    public class LocalizedFontSetter : View
    {
        [Inject] public LocalizedFontProvider LocalizedFontProvider { private get; set; }
        
        public bool Enabled = true;

        protected override void Start()
        {
            base.Start();
            Update();
        }

        protected void Update()
        {
            if (LocalizedFontProvider == null)
            {
                return;
            }

            if (!Enabled)
            {
                return;
            }

            var fontSet = false;
            TextMeshPro textMeshPro = GetComponent<TextMeshPro>();
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            if (textMeshPro != null && meshRenderer != null)
            {
                LocalizedFontProvider.SetLocalizedFont(textMeshPro, meshRenderer);
                fontSet = true;
            }

            TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
            if (textMeshProUGUI != null)
            {
                LocalizedFontProvider.SetLocalizedFont(textMeshProUGUI);
                fontSet = true;
            }

            // The component disables itself after the first call it makes to the provider, even if
            // the provider was not yet initialized and changed nothing, so no later retry happens.
            if (fontSet)
            {
                enabled = false;
            }
        }
    }
}
