/*
 * HQ overlay view whose setters each write to an optional UI reference and do nothing when it is
 * unassigned, so a prefab can omit any text field, the badge or the root. Hide deactivates Root
 * rather than the view's own game object.
 */
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.LandingScreen
{
    public class LandingScreenHqOverlay : View
    {
        public FactionType Faction;
        public TextMeshProUGUI ActionText;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI ProgressText;
        public GameObject NewBadge;
        public GameObject Root;
        /// <summary>
        /// {0} receives the current value and {1} the total. Example: 3 and 10 give "3/10" with the
        /// default format.
        /// </summary>
        public string ProgressFormat = "{0}/{1}";

        public void SetActionText(string action)
        {
            if (ActionText != null)
            {
                ActionText.text = action;
            }
        }

        public void SetTitle(string title)
        {
            if (TitleText != null)
            {
                TitleText.text = title;
            }
        }

        public void SetProgress(int current, int total)
        {
            if (ProgressText != null)
            {
                // A custom ProgressFormat with a placeholder index above {1} makes string.Format
                // throw.
                ProgressText.text = string.Format(ProgressFormat, current, total);
            }
        }

        public void SetNewBadgeVisibility(bool isVisible)
        {
            if (NewBadge != null)
            {
                NewBadge.SetActive(isVisible);
            }
        }

        public void Hide()
        {
            if (Root != null)
            {
                Root.SetActive(false);
            }
        }
    }
}
