/*
 * Keeps the gem counter in step with the local player's inventory and animates increases.
 * Inventory changes snap both the displayed and target amounts to the inventory total, unless
 * syncing has been switched off by KeepTopHudCountsInSyncWithInventorySignal.
 * AnimateGemIncreaseSignal raises only the target, and Update then steps the display toward it one
 * gem per frame, with a sound and a sound-parameter update each step.
 */
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
	public class GemCounterViewMediator : Mediator
	{
		/// <summary>
		/// The amount currently shown. It trails TargetAmount while an increase is animating.
		/// </summary>
		private int CurrentAmount;
		private int TargetAmount;
		/// <summary>
		/// While false, inventory changes are ignored, so an animated increase is not overwritten
		/// by the snap to the inventory total.
		/// </summary>
		private bool SyncWithInventory = true;

		[Inject]
		public GemCounterView View { private get; set; }
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
		[Inject]
		public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }
		[Inject]
		public KeepTopHudCountsInSyncWithInventorySignal KeepTopHudCountsInSyncWithInventorySignal { private get; set; }
		[Inject]
		public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }
		[Inject]
		public GenericSoundSignal GenericSoundSignal { private get; set; }
		[Inject]
		public SoundManagerInterface SoundManagerInterface { private get; set; }
		[Inject]
		public StringFormatter StringFormatter { private get; set; }

		public override void OnRegister()
		{
			PlayerInventoryModifiedSignal.AddListener(UpdateViewToReflectPlayerInventory);
			KeepTopHudCountsInSyncWithInventorySignal.AddListener(HandleKeepGemCounterInSyncWithInventory);
			AnimateGemIncreaseSignal.AddListener(AnimateGemIncrease);
			UpdateViewToReflectPlayerInventory();
		}

		private void HandleKeepGemCounterInSyncWithInventory(bool keepInSync)
		{
			SyncWithInventory = keepInSync;
		}

		public override void OnRemove()
		{
			PlayerInventoryModifiedSignal.RemoveListener(UpdateViewToReflectPlayerInventory);
			KeepTopHudCountsInSyncWithInventorySignal.RemoveListener(HandleKeepGemCounterInSyncWithInventory);
			AnimateGemIncreaseSignal.RemoveListener(AnimateGemIncrease);
		}

		public void UpdateViewToReflectPlayerInventory()
		{
			if (!SyncWithInventory) return;
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			// Setting both amounts to the total also cancels any animation still in progress.
			TargetAmount = CurrentAmount = inventory.GetTotalGems();
			View.SetGemCount(StringFormatter.FormatAsStoreNumber(CurrentAmount));
			UpdateCounterRtpc(CurrentAmount);
		}

		private void AnimateGemIncrease(int delta)
		{
			// Only the target moves here. The display catches up in Update.
			TargetAmount += delta;
		}

		private void Update()
		{
			// One gem per frame: a delta of 30 takes 30 frames and plays 30 sounds, about half a
			// second at 60 fps. Decreases are never animated.
			if (TargetAmount > CurrentAmount)
			{
				CurrentAmount++;
				View.SetGemCount(StringFormatter.FormatAsStoreNumber(CurrentAmount));
				PlayCounterIncrementSound();
				UpdateCounterRtpc(CurrentAmount);
			}
		}

		private void PlayCounterIncrementSound()
		{
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.CounterIncrementSound));
		}

		private void UpdateCounterRtpc(float value)
		{
			// The gem count is passed as the value of the sound parameter named in the view.
			SoundManagerInterface.SetRtpc(View.CounterRtpc, value);
		}
	}
}
