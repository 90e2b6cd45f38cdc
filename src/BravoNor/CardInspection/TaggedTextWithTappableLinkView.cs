/*
 * Shows a keyword description tooltip for links in a tagged text view, opening it on a tap or, on
 * Windows, a hover, and closing it on a second tap of the same link or a tap outside any link.
 * Init wires the text view's events to the two handlers. Configure must supply the faction and
 * description provider before any link handler runs. ShowingAbilityToolTip records which link's
 * tooltip is open, and -1 means none is.
 */
using System;
using UnityEngine;
using BravoNor.Engine;
using BravoNor.UI;

namespace BravoNor.CardInspection
{
    public class TaggedTextWithTappableLinkView : MonoBehaviour
    {
        public TaggedTextView TaggedTextView;

        public AbilityToolTipView AbilityToolTipView;

        private FactionType Faction;

        private KeywordAbilityInfoProvider KeywordAbilityInfoProvider;

        /// <summary>
        /// Index of the link whose tooltip is open, or -1 for none. It changes only while
        /// AbilityToolTipView is assigned, so without a view it stays -1.
        /// </summary>
        private int ShowingAbilityToolTip = -1;

        public void Init()
        {
            // Windows builds drive the tooltip with hover enter and exit; other platforms use taps
            // on and off links. Both paths reuse the same two handlers.
            if (BravoNor.Application.DefineReader.GetInstance().IsWindows(true))
            {
                this.TaggedTextView.OnLinkEntered.AddListener(new Action<int, string, string, Vector2>(this.HandleDescriptionLinkTapped));
                this.TaggedTextView.OnLinkExited.AddListener(new Action(this.HandleDescriptionNonLinkTapped));
            }
            else
            {
                this.TaggedTextView.OnLinkTapped.AddListener(new Action<int, string, string, Vector2>(this.HandleDescriptionLinkTapped));
                this.TaggedTextView.OnNonLinkTapped.AddListener(new Action(this.HandleDescriptionNonLinkTapped));
            }
        }

        public void Configure(FactionType faction, KeywordAbilityInfoProvider keywordAbilityInfoProvider)
        {
            this.Faction = faction;
            this.KeywordAbilityInfoProvider = keywordAbilityInfoProvider;
            // Closes any tooltip left over from the previous configuration at once, without
            // animating.
            this.HideToolTip(true);
        }

        public bool IsShowingTooltip()
        {
            return ShowingAbilityToolTip >= 0;
        }

        public void ShowToolTipView(string labelText, Vector2 anchoredPosition)
        {
            if (this.HasToolTipView())
            {
                this.AbilityToolTipView.Label.text = labelText;
                this.AbilityToolTipView.Show();
                this.AbilityToolTipView.SetAnchoredPosition(anchoredPosition);
            }
        }

        public void HideToolTip(bool instant)
        {
            if (this.HasToolTipView())
            {
                this.AbilityToolTipView.Hide(instant);
                this.ShowingAbilityToolTip = -1;
            }
        }

        private bool HasToolTipView()
        {
            return this.AbilityToolTipView != null;
        }

        private void ShowToolTip(int linkIndex, string text, Vector2 anchoredPosition)
        {
            if (this.HasToolTipView())
            {
                this.ShowToolTipView(text, anchoredPosition);
                this.ShowingAbilityToolTip = linkIndex;
            }
        }

        private void HandleDescriptionNonLinkTapped()
        {
            if (this.IsShowingTooltip())
            {
                HideToolTip(false);
            }
        }

        private void HandleDescriptionLinkTapped(int linkIndex, string link, string param, Vector2 linkCenterOnCanvas)
        {
            // A second tap on the open link closes it. Any other link replaces the tooltip's text
            // and position and becomes the open one.
            if (ShowingAbilityToolTip == linkIndex)
            {
                HideToolTip(false);
            }
            else
            {
                int abilityLevel;
                // A missing or non-numeric param leaves abilityLevel at 0, because TryParse writes
                // 0 when it fails; a param of "2" gives level 2.
                int.TryParse(param, out abilityLevel);
                string keywordDescription = KeywordAbilityInfoProvider.GetKeywordDescription(link, Faction, abilityLevel);
                ShowToolTip(linkIndex, keywordDescription, linkCenterOnCanvas);
            }
        }
    }
}
