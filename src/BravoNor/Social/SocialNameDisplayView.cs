/*
 * Shows a name in a text field and hides its own game object whenever that name is null or empty.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    public class SocialNameDisplayView : View
    {
        public Text NameText;
        public string FallbackText;

        public void SetNameText(string text)
        {
            NameText.text = text;
            gameObject.SetActive(!string.IsNullOrEmpty(text));
        }
    }
}
