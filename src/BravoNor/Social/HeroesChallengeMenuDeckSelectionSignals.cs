/*
 * Pairs two strange signals with commands that move the challenge menu's deck choice between the
 * shared model and persisted player state. The initialize command loads the saved PvP faction and
 * the most recent valid deck of each faction into the model. The commit command writes the model's
 * faction, and the deck id stored for it, back through the persisters. Commit indexes
 * SelectedDeckIds by faction, so it depends on initialize having filled the dictionary first.
 */
using IxlaRia;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.PVP;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
	#region CommitChallengeMenuDeckSelectionSignal, Command
	public class CommitChallengeMenuDeckSelectionSignal : Signal
	{
		public CommitChallengeMenuDeckSelectionSignal()
		{
		}
	}

	public class CommitChallengeMenuDeckSelectionCommand : Command
	{
		[Inject]
		public HeroesChallengeMenuDeckSelectionModel HeroesChallengeMenuDeckSelectionModel { private get; set; }
		[Inject]
		public PvpSelectionPersister SelectionPersister { private get; set; }
		[Inject]
		public SelectedDeckPersister SelectedDeckPersister { private get; set; }
		[Inject]
        public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			// The lambda defers building the message, including the model's ToString output, to
			// the logger.
			ChannelLogger.LogDebug("SOCIAL", () => string.Format("Committing DeckSelectionModel: " + HeroesChallengeMenuDeckSelectionModel));
			FactionType faction = HeroesChallengeMenuDeckSelectionModel.SelectedFaction;
			// The faction is persisted as its enum name, for example "Plants".
			SelectionPersister.PersistFaction(faction.ToString());
			// This id is an empty string when initialize found no valid deck for the faction; it
			// is passed on unchanged.
			SelectedDeckPersister.SelectDeck(HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[faction]);
		}
    }
    #endregion

    #region InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal, Command
    public class InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal : Signal
	{
		public InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal()
		{
		}
	}

	public class InitializeChallengeMenuDeckSelectionModelFromGlobalStateCommand : Command
	{
		[Inject]
		public HeroesChallengeMenuDeckSelectionModel HeroesChallengeMenuDeckSelectionModel { private get; set; }
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }
		[Inject]
		public SelectedDeckProvider SelectedDeckProvider { private get; set; }
		[Inject]
        public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			FactionType faction = LocalDataProvider.GetLocalData().PvpFaction;
			// Any saved value other than the two playable factions falls back to Plants, so the
			// model always starts with a playable faction.
			if (faction != FactionType.Plants && faction != FactionType.Zombies)
			{
				faction = FactionType.Plants;
			}
			HeroesChallengeMenuDeckSelectionModel.SelectedFaction = faction;

			// Both factions are filled, not just the selected one, so switching faction in the
			// menu always finds a key. A faction without a valid deck maps to an empty string.
			PlayerDeck plantsDeck = SelectedDeckProvider.GetMostRecentValidDeck(FactionType.Plants);
			HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[FactionType.Plants] = plantsDeck != null ? plantsDeck.Id : string.Empty;
			PlayerDeck zombiesDeck = SelectedDeckProvider.GetMostRecentValidDeck(FactionType.Zombies);
			HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[FactionType.Zombies] = zombiesDeck != null ? zombiesDeck.Id : string.Empty;

			ChannelLogger.LogDebug("SOCIAL", () => string.Format("Initialized DeckSelectionModel to " + HeroesChallengeMenuDeckSelectionModel));
		}
	}
    #endregion
}
