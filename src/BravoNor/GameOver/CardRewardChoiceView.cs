/*
 * Holds the two option views and the card IDs offered as a reward, and passes animation triggers
 * to the Animator on its own GameObject. The IDs must be set through SetRewardOptionsIds before
 * the mediator registers, because the mediator reads them only then.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.GameOver
{
	public class CardRewardChoiceView : View
	{
		public Canvas MainCanvas;
		public CardRewardOptionView RewardLeft;
		public CardRewardOptionView RewardRight;

		public List<int> RewardOptionsCardIds;

		private Animator Animator;

		public CardRewardChoiceView()
		{
		}

		override protected void Awake()
		{
			this.Animator = GetComponent<Animator>();
		}

		public void PlayAnimation(string animationTriggerName)
		{
			Animator.SetTrigger(animationTriggerName);
		}

		public void SetRewardOptionsIds(List<int> cardIds)
		{
			RewardOptionsCardIds = cardIds;
		}
	}
}
