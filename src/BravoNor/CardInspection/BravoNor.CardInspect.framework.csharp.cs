/*
 * Groups card-inspection data and view contracts: text for an inspection panel, a card-id context
 * for quest auto-completion, and views that play craftable-frame and reward-inspection animations.
 */
using System;
using UnityEngine;

namespace BravoNor.CardInspection
{
	public struct CardInspectionPanelTextData
	{
		public string Name;
		public string ShortDescriptionLocalizationKey;
		public string LongDescriptionLocalizationKey;
		public string FlavorText;
		public string TypesText;
		public string CreationSourceText;
		public bool HasDescription;
	}

	public struct AutoCompleteQuestsContext
	{
		public int CardId;
	}

	public interface CraftableFrameView {
		void PlayFrameBuyAnimation();
		void PlayFrameSellAnimation();
		void SetItemCount(int itemCount);

	}

	public interface RewardInspectionView {
		void PlayFrameUnrevealedAnimation();
		void PlayFrameRevealAnimation();
		void PlayFrameRevealedAnimation();
		/// <summary>
		/// Takes a callback for when hiding finishes, and IsHiding lets callers ask whether a hide
		/// is in progress.
		/// </summary>
		void PlayFrameHideAnimation(Action onHidden);
		bool IsHiding();
		void SetFocusedPanel(bool inFocus);
		void SetInspectedItem(InspectionItem item);
		GameObject GetGameObject();
	}
}
