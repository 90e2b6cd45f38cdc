/*
 * Holds two TextMeshPro fields and lets a caller replace the header text and the message text
 * independently.
 */
using TMPro;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.LandingScreen
{
    public class AppOutOfDateView : View
    {
        public TextMeshPro MessageText;
        public TextMeshPro HeaderText;

        public void SetHeaderText(string text)
        {
            HeaderText.text = text;
        }

        public void SetMessageText(string text)
        {
            MessageText.text = text;
        }
    }
}
