/*
 * Holds the inspector references for the recycle-extra-cards screen: count texts, a localization
 * key, an animator trigger and three buttons. The view has no logic of its own.
 */
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Crafting;
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{
	public class RecycleExtraCardsScreenView : ScreenView<RecycleExtraCardsScreenContext>
	{
		public TextMeshProUGUI RecycledCardCount;
		public string RecycledCardCountLocStringKey;
		public TextMeshProUGUI RewardSparkCount;
		public Animator ScreenAnimator;

		public string TransitionToConfirmationAnimTrigger;

		public HeroesButton RecycleExtrasButton;
		public HeroesButton CancelButton;
		public HeroesButton ContinueButton;
	}
}
