/*
 * Decides whether a progression node's pre-game or post-game narrative should play and, if it
 * should, shows it as a replacing screen. A narrative is skipped when the node has play history,
 * the narrative was already seen, or a remote flag turns narratives off. A skipped or empty
 * narrative invokes the completion callback at once. A shown narrative keeps its name and callback
 * until the screen reports completion, which records the name as seen, persists local data, calls
 * back and pops the screen.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Progression;
using BravoNor.UI;

namespace BravoNor.HeroReward
{
	public class ProgressionNarrativeScreenManager
	{
		public const string HERO_NARRATIVE_LOCATION = "Prefabs/UI/HeroNarratives/";

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public NarrativeLoadableScreen Screen { private get; set; }

		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		/// <summary>
		/// Held between LoadScreen and HandleNarrativeComplete; a new LoadScreen overwrites it, so
		/// only one narrative can be pending.
		/// </summary>
		private Action PassedInOnCompleteAction;

		private string CurrentNarrativeName;

		public virtual void ShowPreGameNarrative(ProgressionNode progressionNode, NodeConfig node, Action onNarrativeComplete)
		{
			int progressionId = progressionNode.ProgressionId;
			int nodeIndex = progressionNode.NodeIndex;

			string narrative = FindPreGameNarrativeToShow(progressionId, nodeIndex, node);
			ShowNarrative(onNarrativeComplete, narrative);
		}

		public virtual void ShowPostGameNarrative(ProgressionNode progressionNode, NodeConfig node, Action onNarrativeComplete)
		{
			int progressionId = progressionNode.ProgressionId;
			int nodeIndex = progressionNode.NodeIndex;

			string narrative = FindPostGameNarrativeToShow(progressionId, nodeIndex, node);
			ShowNarrative(onNarrativeComplete, narrative);
		}

		private void ShowNarrative(Action onNarrativeComplete, string narrativeName)
		{
			// An empty result from the Find methods means skip, so the callback runs synchronously
			// and no screen is loaded.
			if (String.IsNullOrEmpty(narrativeName))
			{
				onNarrativeComplete();
			}else
			{
				LoadScreen(narrativeName, onNarrativeComplete);
			}
		}

		void HandleNarrativeComplete()
		{
			LocalData localData = LocalDataProvider.GetLocalData();
			localData.NarrativesSeen.Add(CurrentNarrativeName);
			LocalDataProvider.PersistLocalData();

			// Removing the listener and prefab path leaves the screen object clean if it is loaded
			// again.
			Screen.OnNarrativeComplete.RemoveListener(HandleNarrativeComplete);
			Screen.PrefabPaths.Clear();
			// The callback runs before the screen is popped.
			PassedInOnCompleteAction();
			ScreenLoader.PopScreenByName(Screen.Name);
		}

		void LoadScreen(string narrativeName, Action passedInOnComplete)
		{
			PassedInOnCompleteAction = passedInOnComplete;
			CurrentNarrativeName = narrativeName;
			Screen.Name = "ProgressionNarrative";
			Screen.OnNarrativeComplete.AddListener(HandleNarrativeComplete);
			// A narrative named Intro01 loads Prefabs/UI/HeroNarratives/Intro01.
			Screen.PrefabPaths.Add($"{HERO_NARRATIVE_LOCATION}{narrativeName}");
			Screen.EnableTouchScript = true;
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
		}

		string FindPreGameNarrativeToShow(int progressionId, int nodeIndex, NodeConfig node)
		{
			bool narrativesDisabled = NarrativesDisabled();
			string narrative = node.PreGameConfig.Narrative;

			// Pre-game narratives are skipped after any recorded win or loss on the node.
			bool returningPlayerNarrativeAlreadyFinished = HasPreviouslyPlayedNode(progressionId, nodeIndex) 
			                                               || HasSeenNarrative(narrative) 
			                                               || narrativesDisabled;
			return returningPlayerNarrativeAlreadyFinished ? String.Empty : narrative;
		}

		string FindPostGameNarrativeToShow(int progressionId, int nodeIndex, NodeConfig node)
		{
			bool narrativesDisabled = NarrativesDisabled();
			string narrative = node.PostGameConfig.Narrative;

			// Post-game narratives look at wins only, so a node with losses but no second win
			// still shows them.
			bool returningPlayerNarrativeAlreadyFinished = HasPreviouslyWonNode(progressionId, nodeIndex)
			                                               || HasSeenNarrative(narrative)
			                                               || narrativesDisabled;
			return returningPlayerNarrativeAlreadyFinished ? String.Empty : narrative;
		}

		private bool HasSeenNarrative(string narrative)
		{
			LocalData localData = LocalDataProvider.GetLocalData();
			return localData.NarrativesSeen.Contains(narrative);
		}

		bool HasPreviouslyPlayedNode(int progressionId, int nodeIndex)
		{
			int numLosses = PvEProgressTracker.GetLosses(progressionId, nodeIndex);
			int numWins = PvEProgressTracker.GetWins(progressionId, nodeIndex);

			return numLosses + numWins > 0;
		}

		bool HasPreviouslyWonNode(int progressionId, int nodeIndex)
		{
			int numWins = PvEProgressTracker.GetWins(progressionId, nodeIndex);
			// Needs two or more wins; a single win returns false.
			return numWins > 1;
		}

		bool NarrativesDisabled()
		{
			// Remote boolean property that defaults to false, so narratives play unless it is
			// turned on.
			return GatsClient.GetBooleanProperty("TurnOffNarratives_Progression", false);
		}

	}
}
