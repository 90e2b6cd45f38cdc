using System;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.PackOpening;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PackOpening
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class PackRewardView : View
	{
		public Signal RewardTappedSignal = new Signal();

		public GameObject RewardAttachPoint;
		public Animator RewardBannerAnimator;
		public TextMeshProUGUI NewBannerLabel;
		public TextMeshProUGUI RareBannerLabel;
		public TextMeshProUGUI DupeBannerLabel;

		// when attaching a reward view object, it must be on the same layer as the pack reward view.
		RewardInspectionView AttachedRewardViewObject;

		// keep track of some state how the reveal SHOULD end, but don't rely on it as the true value.
		System.Action OnRevealCompletion;
		string BannerAnimatorString;
		bool RevealButtonEnabled = false;
		Dimmer RewardDimmer;

		[HideInInspector]
		public bool Revealed;

		[HideInInspector]
		public bool CanInspect;

		protected override void Awake()
		{
			// The reveal is considered finished when the animator enters the idle state, which
			// fires whatever completion action PlayReveal stored.
			this.GetComponent<StateMachineBehaviourListener>().SetAnimator(GetComponent<Animator>());
			this.GetComponent<StateMachineBehaviourListener>().RegisterEnterAction(AnimatorStates.PackRewardIdleState.Id, HandleRevealAnimationComplete);
			base.Awake();
		}

		/// <summary>
		/// Layer and sorting are copied before parenting so the card renders with this view; the
		/// card is parented without keeping its world position.
		/// </summary>
		public void SetAttachedRewardViewObject(RewardInspectionView rewardViewGameObject)
		{
			UIUtilities.SetLayerRecursively(rewardViewGameObject.GetGameObject(), this.gameObject.layer);	
			UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(rewardViewGameObject.GetGameObject(), this.RewardAttachPoint);
			AttachedRewardViewObject = rewardViewGameObject;
			AttachedRewardViewObject.GetGameObject().transform.SetParent(this.RewardAttachPoint.transform, false);
		}

		public void SetControlledDimmer(Dimmer dimmer)
		{
			RewardDimmer = dimmer;
		}

		/// <summary>
		/// Detaches before Destroy because Destroy only takes effect at the end of the frame.
		/// Calling this twice is harmless.
		/// </summary>
		public void DestroyAttachedRewardViewObject()
		{
			// Don't make a big deal if the RewardViewObject is already null. Just ignore it.
			if (AttachedRewardViewObject != null)
			{
				AttachedRewardViewObject.GetGameObject().transform.SetParent(null);
				UnityEngine.Object.Destroy((AttachedRewardViewObject.GetGameObject()));
				AttachedRewardViewObject = null;
			}
		}

		/// <summary>
		/// Resets per-card flags so a reused view starts each reveal hidden and not inspectable.
		/// </summary>
		public void PrepareForReveal()
		{
			Revealed = false;
			CanInspect = false;
		}

		public void SetRarity(RarityValue rarity)
		{
			// Shifted by one, so the lowest rarity still sets a value above zero.
			GetComponent<Animator>().SetInteger("RarityValue", (int)(rarity + 1));
		}

		/// <summary>
		/// Stores the completion action, replacing any earlier one that has not fired yet.
		/// </summary>
		public void PlayReveal(RarityValue rarity, Action onCompletion)
		{
			OnRevealCompletion = onCompletion;
			GetComponent<Animator>().SetTrigger(GetRevealTriggerForRarityValue(rarity));
			if (RewardDimmer != null)
			{
				// Dims fully over half a second while the reveal plays; skipped when no dimmer was
				// given.
				RewardDimmer.SetTarget(1);
				RewardDimmer.DimTime = 0.5f;
			}
		}

		private string GetRevealTriggerForRarityValue(RarityValue rarity)
		{
			switch(rarity)
			{
			case RarityValue.R0:
				return "RevealCommonTrigger";
			case RarityValue.R2:
				return "RevealRareTrigger";
			case RarityValue.R3:
				return "RevealSuperRareTrigger";
			case RarityValue.R4:
				return "RevealLegendaryTrigger";
			// Rarities without their own trigger fall back to the common reveal.
			default:
				return "RevealCommonTrigger";
			}
		}

		// 	Handle whatever needs to happen once the reveal animation is complete.
		private void HandleRevealAnimationComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			// The reveal completion action will do whatever needs to be done once the animation is out of the way.
			if (OnRevealCompletion != null)
			{
				OnRevealCompletion();
			}
		}

		/// <summary>
		/// Taps are dropped until SetRevealButtonEnabled(true) is called.
		/// </summary>
		public void OnRewardTapped()
		{
			if (RevealButtonEnabled)
			{
				RewardTappedSignal.Dispatch();
			}
		}

		public void SetRevealButtonEnabled(bool isEnabled)
		{
			this.RevealButtonEnabled = isEnabled;
		}

		/// <summary>
		/// The rate is applied to the reveal, the banner and the attached card, so they stay in
		/// step when sped up.
		/// </summary>
		public void SetAnimatorRate(float rate)
		{
			GetComponent<Animator>().speed = rate;
			RewardBannerAnimator.speed = rate;
			if (AttachedRewardViewObject != null)
			{
				Animator cardAnimator = AttachedRewardViewObject.GetGameObject().GetComponent<Animator>();
				if (cardAnimator != null)
				{
					cardAnimator.speed = rate;
				}
			}
		}

		/// <summary>
		/// The SetBannerType methods only pick a trigger; nothing is shown until
		/// DisplayRequestedBannerType.
		/// </summary>
		public void SetBannerTypeNone()
		{
			BannerAnimatorString = "HideBanner";
		}

		public void SetBannerTypeNew(string label)
		{
			BannerAnimatorString = "ShowNewBanner";
			NewBannerLabel.text = label;
		}

		public void SetBannerTypeDupe(string label)
		{
			BannerAnimatorString = "ShowDupeBanner";
			DupeBannerLabel.text = label;
		}

		public void SetBannerTypeRare(string label)
		{
			BannerAnimatorString = "ShowRareBanner";
			RareBannerLabel.text = label;
		}

		public void HideBanner()
		{
			RewardBannerAnimator.SetTrigger("HideBanner");
		}

		/// <summary>
		/// If no SetBannerType method has been called yet, the trigger name is null.
		/// </summary>
		public void DisplayRequestedBannerType()
		{
			RewardBannerAnimator.SetTrigger(BannerAnimatorString);
		}

		// 	Focus tells the card to make use of its selection mechanism, so that it becomes more visible
		// once the banner pops up, or back into its resting state once focus is cleared for the next card.
		public void SetFocusOnAttachedObject(bool focused)
		{
			if (AttachedRewardViewObject != null)
			{
				AttachedRewardViewObject.SetFocusedPanel(focused);
			}
		}

		/// <summary>
		/// Requires an attached reward object; unlike SetFocusOnAttachedObject there is no null
		/// check here.
		/// </summary>
		public void PlayRevealOnAttachedObject()
		{
			AttachedRewardViewObject.PlayFrameRevealAnimation();
		}

		/// <summary>
		/// Inspection is turned off before the hide animation starts. No completion action is
		/// passed.
		/// </summary>
		public void PlayCollectOnAttachedObject()
		{
			CanInspect = false;
			AttachedRewardViewObject.PlayFrameHideAnimation(delegate {});
		}
	}
}
