/*
 * Shows a card's rarity as one of six badge holders and puts a single localized label into all of
 * them. SetRarity drives the other methods in a fixed order: it hides every holder, activates the
 * holder matching the rarity, passes the rarity to an optional badge animator, then writes the
 * label text. The holder and label fields are used without null checks, so all twelve must be
 * assigned in the scene.
 */
using UnityEngine;
using BravoNor.Engine.Components;

namespace BravoNor.CardInspection
{
	public class CardInspectionRarityView : strange.extensions.mediation.impl.View 
	{
        public GameObject CommonRarityHolder;
        public TMPro.TextMeshProUGUI CommonRarityLabel;
        public GameObject UncommonRarityHolder;
        public TMPro.TextMeshProUGUI UncommonRarityLabel;
		public GameObject RareRarityHolder;
        public TMPro.TextMeshProUGUI RareRarityLabel;
		public GameObject SuperRareRarityHolder;
        public TMPro.TextMeshProUGUI SuperRareRarityLabel;
		public GameObject LegendaryRarityHolder;
        public TMPro.TextMeshProUGUI LegendaryRarityLabel;
        public GameObject EventRarityHolder;
        public TMPro.TextMeshProUGUI EventRarityLabel;

        public Animator BadgeAnimator;
        public string BadgeAnimatorRarityParameter;
        
		/// <summary>
		/// Visibility and the animator parameter are set independently, so a rarity with no holder
		/// still sends its value to the animator.
		/// </summary>
		public void SetRarity(RarityValue rarity, string labelText, string set)
		{
            // Every holder is hidden first, so only one badge is visible after the switch.
            HideAllRarities();
            SetRarityVisible(rarity, set);
            SetAnimatorParam(rarity);
            // All labels get the same text, so whichever holder is active shows it.
            SetRarityLabels(labelText);
		}
        private void SetRarityLabels(string text)
        {
            string labelText = text;
            CommonRarityLabel.text = labelText;
            UncommonRarityLabel.text = labelText;
            RareRarityLabel.text = labelText;
            SuperRareRarityLabel.text = labelText;
            LegendaryRarityLabel.text = labelText;
            EventRarityLabel.text = labelText;
        }
        /// <summary>
        /// Public, so a caller can clear the badge without choosing a new one; label texts are left
        /// as they were.
        /// </summary>
        public void HideAllRarities()
        {
            CommonRarityHolder.SetActive(false);
            UncommonRarityHolder.SetActive(false);
            RareRarityHolder.SetActive(false);
            SuperRareRarityHolder.SetActive(false);
            LegendaryRarityHolder.SetActive(false);
            EventRarityHolder.SetActive(false);
        }

        /// <summary>
        /// R0 maps to the common holder and R1 to R4 map to uncommon through legendary, so the
        /// holder's rank is the suffix plus one. For example, R3 shows the super rare holder, which
        /// is the fourth.
        /// </summary>
        public void SetRarityVisible(RarityValue rarity, string set)
        {
            // Rarities without a case leave every holder hidden.
            switch (rarity)
            {
                case RarityValue.R1:
                    UncommonRarityHolder.SetActive(true);
                    break;
                case RarityValue.R2:
                    RareRarityHolder.SetActive(true);
                    break;
                case RarityValue.R3:
                    SuperRareRarityHolder.SetActive(true);
                    break;
                case RarityValue.R4:
                    LegendaryRarityHolder.SetActive(true);
                    break;
                case RarityValue.R0:
                    CommonRarityHolder.SetActive(true);
                    break;
                case RarityValue.Event:
                    EventRarityHolder.SetActive(true);
                    break;
            }
        }

        private void SetAnimatorParam(RarityValue rarity)
        {
            // The animator gets the rarity's integer value, and only when both the animator and
            // the parameter name are set.
            if (BadgeAnimator != null && string.IsNullOrEmpty(BadgeAnimatorRarityParameter) == false)
            {
                // The cast sends the enum's underlying number, so renumbering or reordering
                // RarityValue changes the value the animator receives.
                BadgeAnimator.SetInteger(BadgeAnimatorRarityParameter, (int)rarity);
            }
        }
	}
}
