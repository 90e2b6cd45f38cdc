/*
 * Quest HUD button that shows a counter, hidden at zero, and drives a new-quest animator flag.
 * Taps go out through OnButtonTappedSignal unless interaction is disabled. The mediator reads the
 * two include flags to decide which quest groups the counter adds up.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
namespace BravoNor.Quests
{
	public class QuestButtonView : View
	{
		public TextMeshProUGUI CounterText;
		
		public Animator QuestAnimator;
		
		public GameObject CounterHolder;
		
		public bool IncludeHeroQuestsInCount;
		
		public bool IncludeNonHeroQuestsInCount;
		
		private readonly AnimationParameter NewQuestParameter = new AnimationParameter
		{
			Name = "HasNewBool"
		};
		
		private bool InteractionDisabled;
		
		public readonly Signal OnButtonTappedSignal = new Signal();
		
		public QuestButtonView()
		{
		}
		
		public void OnButtonTapped()
		{
			if (InteractionDisabled)
			{
				return;
			}
			OnButtonTappedSignal.Dispatch();
		}
		
		public void SetCount(int count)
		{
			// Each serialized reference is null-checked, so a button without a counter or animator
			// still works.
			if (CounterText != null)
			{
				CounterText.text = count.ToString();
			}
			if (CounterHolder != null)
			{
				// The holder is hidden for zero and for any negative count.
				CounterHolder.SetActive(count > 0);
			}
		}
		
		public void SetQuestHudState(bool hasNew)
		{
			if (QuestAnimator != null)
			{
				QuestAnimator.SetBool(NewQuestParameter.Id, hasNew);
			}
		}
		
		public void SetInteractionDisabled(bool disable)
		{
			InteractionDisabled = disable;
		}
	}
}
