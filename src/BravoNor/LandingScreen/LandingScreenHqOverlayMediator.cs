/*
 * Fills the landing-screen headquarters overlay with the current progression's title, stage
 * counter, new badge and play or continue label, or hides the overlay. On registration it first
 * decides whether the overlay is active for the view's faction. If it is, it looks up that
 * faction's current progression node and the node's config, and writes to the view only when a
 * config is found. The ShowFullPveProgressionCounter throttle toggle picks between two display
 * layouts.
 */
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;



namespace BravoNor.LandingScreen
{
	public class LandingScreenHqOverlayMediator : Mediator
	{
		private const string CONTINUE_LOC_KEY = "LANDING_SCREEN_CONTINUE";
		private const string PLAY_LOC_KEY = "LANDING_SCREEN_PLAY";

		[Inject]
		public LandingScreenHqOverlay View { private get; set; }

		[Inject]
		public LocalizationMapper LocalizedText { private get; set; }

		[Inject]
		public ProgressionUtility ProgressionUtility { private get; set; }

		[Inject]
		public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

		[Inject]
		public ProgressionDataService ProgressionDataService { private get; set; }

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		public override void OnRegister ()
		{
			bool isActive = GetIsActive();

			if(isActive)
			{
				SetProgressData();
			}
			else
			{
				View.Hide();
			}
		}

		private void SetProgressData()
		{
			ProgressionNode progressionNode = GetProgressionNode();
			ProgressionConfig progressionConfig = GetProgressionConfig(progressionNode);

			// A null node yields a null config, so a faction with no current node leaves the view
			// as it is rather than hiding it.
			if (progressionConfig != null)
			{
				SetDataInView(progressionConfig, progressionNode);
			}
		}

		/// <summary>
		/// The plant overlay is always active. The zombie overlay is inactive while the unlock
		/// sequence is still pending; after that it follows whether the zombie headquarters is
		/// unlocked.
		/// </summary>
		private bool GetIsActive()
		{
			if(View.Faction == FactionType.Plants)
			{
				return true;
			}

			bool shouldShowUnlockSequence = FeatureUnlockUtils.ShouldShowZombieHqUnlockSequence();
			if(shouldShowUnlockSequence)
			{
				return false;
			}

			bool zombieHqUnlocked = FeatureUnlockUtils.IsZombieHqUnlocked();
			return zombieHqUnlocked;
		}

		private ProgressionNode GetProgressionNode()
		{
			if(View.Faction == FactionType.Plants)
			{
				return ProgressionUtility.GetCurrentPlantProgressionNode();
			}

			return ProgressionUtility.GetCurrentZombieProgressionNode();
		}

		private ProgressionConfig GetProgressionConfig(ProgressionNode progressionNode)
		{
			if (progressionNode == null)
			{
				return null;
			}

			return ProgressionDataService.GetProgressionConfig(progressionNode.ProgressionName);
		}


		private void SetDataInView(ProgressionConfig progressionConfig, ProgressionNode progressionNode)
		{
			// With the toggle on, the counter spans the whole faction. Node index 4 out of 20
			// total nodes calls SetProgress(5, 20), the badge is hidden, and the label always uses
			// the play text.
			if(ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ShowFullPveProgressionCounter))
			{
				string titleKey =  LocalizedText.TranslateString(progressionConfig.TitleKey);
				View.SetTitle(titleKey);

				int stageCount = ProgressionUtility.GetTotalNodeCount(View.Faction);
				int nodeIndex = ProgressionUtility.GetNodeIndex(progressionNode);

				View.SetProgress(nodeIndex + 1, stageCount);
				View.SetNewBadgeVisibility(false);

				string playKey = LocalizedText.TranslateString(PLAY_LOC_KEY);
				View.SetActionText(playKey);
			}
			else
			{
				// Title text			

				string titleKey =  LocalizedText.TranslateString(progressionConfig.TitleKey);
				View.SetTitle(titleKey);

				// Stage progress

				View.SetProgress(progressionNode.NodeIndex, progressionConfig.NodeIds.Count);

				// New badge

				bool isFirstStage = progressionNode.NodeIndex == 0;
				// With the toggle off, the counter is local to the progression. NodeIndex 0 in a
				// config with 6 node ids gives SetProgress(0, 6), shows the badge and uses the
				// play text. NodeIndex 2 gives SetProgress(2, 6), hides the badge and uses the
				// continue text.
				View.SetNewBadgeVisibility(isFirstStage);

				// Play / Continue

				string key = isFirstStage? PLAY_LOC_KEY : CONTINUE_LOC_KEY;
				string actionText = LocalizedText.TranslateString(key);
				View.SetActionText(actionText);
			}	
		}
	}
}
