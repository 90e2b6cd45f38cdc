using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.PackOpening
{
	/// <summary>
	/// One pack on the pack opening overlay: the pack spins, opens, and shows its three rewards,
	/// which are revealed by tapping each or all at once, then collected. The flow controllers
	/// drive the steps; the mediator loads and reveals the rewards.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class PackOpeningPanelView : View
	{
		/// <summary>
		/// The value is the index into DisplayedRewards.
		/// </summary>
		public enum RewardLocation
		{
			Left = 0,
			Top = 1,
			Right = 2
		}

		public PackView Pack;
		public GameObject PackCounter;
		public PackRewardView RewardViewPrefab;
		public GameObject LeftRewardAttachPoint;
		public GameObject TopRewardAttachPoint;
		public GameObject RightRewardAttachPoint;

		/// <summary>
		/// The three rewards of the pack shown on this panel, in RewardLocation order.
		/// </summary>
		public List<PackOpeningScreenConfig.PackRewardDisplay> DisplayedRewards = new List<PackOpeningScreenConfig.PackRewardDisplay>();

		#region Signals
		public Signal<Action> CreateDisplayedRewardsRequestedSignal = new Signal<Action>();
		public Signal DestroyDisplayedRewardsRequestedSignal = new Signal();
		public Signal SpinSignal = new Signal();
		public Signal<bool> SetFocusSignal = new Signal<bool>();

		public Signal SpinAnimCompleteSignal = new Signal();
		public Signal PackOpenedSignal = new Signal();
		public Signal AllRewardsTappedSignal = new Signal();
		public Signal AllRewardsRevealedSignal = new Signal();
		public Signal RewardsCollectedSignal = new Signal();
		#endregion

		private readonly PackRewardView[] RewardViews = new PackRewardView[3];
		private bool RewardsCreated;

		public PackRewardView GetRewardView(RewardLocation location)
		{
			return RewardViews[(int)location];
		}

		/// <summary>
		/// Makes one reward view at each attach point; views made earlier are destroyed first.
		/// </summary>
		public void CreateRewardViews()
		{
			DestroyRewardViews();
			GameObject[] attachPoints = { LeftRewardAttachPoint, TopRewardAttachPoint, RightRewardAttachPoint };
			for (int i = 0; i < RewardViews.Length; i++)
			{
				PackRewardView view = Instantiate(RewardViewPrefab);
				view.transform.SetParent(attachPoints[i].transform, false);
				view.PrepareForReveal();
				view.SetRevealButtonEnabled(false);
				RewardViews[i] = view;
			}
		}

		private void DestroyRewardViews()
		{
			if (RewardsCreated)
			{
				DestroyDisplayedRewardsRequestedSignal.Dispatch();
			}
			for (int i = 0; i < RewardViews.Length; i++)
			{
				if (RewardViews[i] != null)
				{
					Destroy(RewardViews[i].gameObject);
					RewardViews[i] = null;
				}
			}
			RewardsCreated = false;
		}

		public void SetFocusedPanel(bool focused)
		{
			SetFocusSignal.Dispatch(focused);
		}

		public void HidePackCounter()
		{
			if (PackCounter != null)
			{
				PackCounter.SetActive(false);
			}
		}

		public void SetAnimatorRate(float rate)
		{
			GetComponent<Animator>().speed = rate;
			foreach (PackRewardView view in RewardViews)
			{
				if (view != null)
				{
					view.SetAnimatorRate(rate);
				}
			}
		}

		/// <summary>
		/// SpinAnimCompleteSignal follows when the spin animation calls OnSpinAnimComplete.
		/// </summary>
		public void SpinPack()
		{
			SpinSignal.Dispatch();
			GetComponent<Animator>().SetTrigger("Spin");
		}

		/// <summary>
		/// Called by the spin animation's last frame.
		/// </summary>
		public void OnSpinAnimComplete()
		{
			SpinAnimCompleteSignal.Dispatch();
		}

		/// <summary>
		/// PackOpenedSignal follows once the pack's open animation has finished.
		/// </summary>
		public void OpenPack()
		{
			Pack.AnimFinishedSignal.AddOnce(PackOpenedSignal.Dispatch);
			Pack.PlayOpen();
		}

		/// <summary>
		/// Asks for the rewards to be made, once; they are shown when all three have loaded.
		/// </summary>
		public void ShowRewards()
		{
			if (RewardsCreated)
			{
				return;
			}
			RewardsCreated = true;
			CreateDisplayedRewardsRequestedSignal.Dispatch(() => GetComponent<Animator>().SetTrigger("ShowRewards"));
		}

		public void SetRewardsInteractive(bool interactive)
		{
			foreach (PackRewardView view in RewardViews)
			{
				if (view != null)
				{
					view.SetRevealButtonEnabled(interactive);
				}
			}
		}

		/// <summary>
		/// Taps every reward not yet revealed, as the player would.
		/// </summary>
		public void RevealRemainingRewards()
		{
			foreach (PackRewardView view in RewardViews)
			{
				if (view != null && !view.Revealed)
				{
					view.OnRewardTapped();
				}
			}
		}

		public void OnAllRewardsTapped()
		{
			AllRewardsTappedSignal.Dispatch();
		}

		public void OnAllRewardsRevealed()
		{
			AllRewardsRevealedSignal.Dispatch();
		}

		/// <summary>
		/// RewardsCollectedSignal follows when the collect animation calls OnRewardsCollected.
		/// </summary>
		public void CollectRewards()
		{
			SetRewardsInteractive(false);
			foreach (PackRewardView view in RewardViews)
			{
				if (view != null)
				{
					view.PlayCollectOnAttachedObject();
				}
			}
			GetComponent<Animator>().SetTrigger("CollectRewards");
		}

		/// <summary>
		/// Called by the collect animation's last frame.
		/// </summary>
		public void OnRewardsCollected()
		{
			RewardsCollectedSignal.Dispatch();
		}

		protected override void OnDestroy()
		{
			DestroyRewardViews();
			base.OnDestroy();
		}
	}
}
