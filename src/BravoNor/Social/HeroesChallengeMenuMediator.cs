/*
 * Mediates the challenge menu. It wires view and global signals to handlers, keeps the shared deck
 * selection model in step with the UI, and publishes the chosen faction as challenge metadata. On
 * register it loads the model from saved state, shows the opponent's rank, then applies the
 * current challenge status; a received challenge forces the faction opposite the opponent's. Deck
 * choices arrive from a separately loaded selector screen and enable the accept and send buttons
 * only for valid decks. When the challenge is ready to play, the selection is committed.
 */
using IxlaRia;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.PVP;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Social
{
	public class HeroesChallengeMenuMediator : Mediator
	{
		[Inject]
		public HeroesChallengeMenuView View { private get; set; }
		[Inject]
		public InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal { private get; set; }

		[Inject]
		public CommitChallengeMenuDeckSelectionSignal CommitChallengeMenuDeckSelectionSignal { private get; set; }
		[Inject]
		public IScreenLoader IScreenLoader { private get; set; }
		[Inject]
		public ChallengeManager ChallengeManager { get; set; }
		[Inject]
		public HeroesChallengeMetadataParser HeroesChallengeMetadataParser { private get; set; }
		[Inject]
		public IFriendsRankService FriendsRankService { private get; set; }
		[Inject]
		public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

		/// <summary>
		/// Holds the selector screen loaded by HandleDeckWidgetTapped. It is null while no selector
		/// is open, and CloseDeckSelector resets it.
		/// </summary>
		ScreenView DeckSelectorScreenView;
		/// <summary>
		/// Once true, HandleFactionSelected ignores every later faction change; nothing in this
		/// class sets it back to false.
		/// </summary>
		bool FactionSelectionDisabled = false;
		/// <summary>
		/// Blocks opening the deck selector. HandleDeckSelectionChanged overwrites it with true for
		/// an invalid deck and false for a valid one, replacing any earlier value.
		/// </summary>
		bool DeckSelectionDisabled = false;
		[Inject]
        public ChannelLogger ChannelLogger { private get; set; }
		[Inject]
		public IRoutineRunner IRoutineRunner { private get; set; }
		[Inject]
		public GameConfig Config { private get; set; }
		[Inject]
		public ChallengeGetReadyForPlaySignal ChallengeGetReadyForPlaySignal { private get; set; }
		[Inject]
		public OnChallengeStatusChangedSignal OnChallengeStatusChangedSignal { get; set; }
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		[Inject]
		public SocialChallengeAllowClientOverrideSignal SocialChallengeAllowClientOverrideSignal { private get; set; }
		[Inject]
		public DeckSelectedSignal DeckSelectedSignal { private get; set; }
		[Inject]
		public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }
		[Inject]
		public HeroesChallengeMenuDeckSelectionModel DeckSelectionModel { private get; set; }
		[Inject]
		public RecentDeckHelper RecentDeckHelper { private get; set; }
		[Inject]
		public SelectedDeckProvider SelectedDeckProvider { private get; set; }

		public override void OnRegister()
		{
			View.FactionSelectedSignal.AddListener(HandleFactionSelected);
			DeckSelectedSignal.AddListener(HandleDeckSelectedFromSelector);
			UpdateRankSignal.AddListener(UpdateOpponentRank);
			ChallengeGetReadyForPlaySignal.AddListener(HandleChallengeGetReadyForPlay);

			View.ChallengeMenuView.OnChallengeMenuStateShownSignal.AddListener(HandleChallengeStatusChangedSignal);

			InitializeFactionSelectView();

			// Relies on the dispatched command having filled the model before
			// InitWithChallengeState reads SelectedFaction and the deck ids.
			InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal.Dispatch();

			// Shows the opponent's profile now; the listener added above repeats this each time
			// the friends rank list finishes updating.
			UpdateOpponentRank();

			InitWithChallengeState(ChallengeManager.CurrentStatus);
		}

		void InitializeFactionSelectView()
		{
			View.FactionSelectView.SetMode(PvpMode.Challenge);
			View.FactionSelectView.DeckSelectionPanel.OnDeckWidgetTapped.AddListener(HandleDeckWidgetTapped);
		}

		public override void OnRemove()
		{
			View.FactionSelectedSignal.RemoveListener(HandleFactionSelected);
			DeckSelectedSignal.RemoveListener(HandleDeckSelectedFromSelector);
			UpdateRankSignal.RemoveListener(UpdateOpponentRank);
			View.ChallengeMenuView.OnChallengeMenuStateShownSignal.RemoveListener(HandleChallengeStatusChangedSignal);

		}

		/// <summary>
		/// Persists the menu's faction and deck through CommitChallengeMenuDeckSelectionCommand
		/// once the challenge is ready to start.
		/// </summary>
		void HandleChallengeGetReadyForPlay(ChallengeState challengeState)
		{
			CommitChallengeMenuDeckSelectionSignal.Dispatch();
		}

		/// <summary>
		/// Only WaitingForOpponentToAccept has an effect. The faction from
		/// Config.PlayerSelectionData stays selected, the other faction button is disabled, and the
		/// deck selector is locked.
		/// </summary>
		void HandleChallengeStatusChangedSignal(ChallengeMenuView.ChallengeMenuState newChallengeState)
		{
			if (newChallengeState == ChallengeMenuView.ChallengeMenuState.WaitingForOpponentToAccept)
			{
				DisableFactionSelection(Config.PlayerSelectionData.Faction);
				DeckSelectionDisabled = true;
			}
		}

		void UpdateOpponentRank()
		{
			string oppPersonaId = View.ChallengeMenuView.Opponent.PersonaId;
			// Without a persona id there is nothing to look up, so the profile is left unchanged.
			if (!string.IsNullOrEmpty(oppPersonaId))
			{
				View.OpponentProfile.SetProfileViewData(FriendsRankService.GetProfileData(oppPersonaId));
			}
		}

		void InitWithChallengeState(ChallengeStatus currentStatus)
		{
			// None or Preparing means the local player may still choose, so the model's faction is
			// applied. ChallengeReceived lets the opponent's metadata decide. Other statuses leave
			// the UI as it is.
			if (currentStatus == ChallengeStatus.None || currentStatus == ChallengeStatus.Preparing)
			{
				HandleFactionSelected(DeckSelectionModel.SelectedFaction.ToString());
			}
			else if (currentStatus == ChallengeStatus.ChallengeReceived)
			{
				ChannelLogger.LogDebug("SOCIAL", () => "Incoming challenge received w/ string: " + ChallengeManager.GameMetadataOpponent);
				// The parser returns null when JSON parsing throws.
				var opponentMetaData = HeroesChallengeMetadataParser.ParseFromMetadataString(ChallengeManager.GameMetadataOpponent);
				if (opponentMetaData == null)
				{
					ChannelLogger.LogError("SOCIAL", () => "Failed to parse metadata from opponent!");
					// The decline goes through a coroutine so it is dispatched a frame later, not
					// during registration.
					IRoutineRunner.StartCoroutine(WaitThenCancelChallenge());
				}
				else
				{
					// The local player takes the other side: an opponent on Plants gives Zombies,
					// and an opponent on Zombies gives Plants.
					FactionType localFaction = opponentMetaData.GetFaction() == FactionType.Plants ? FactionType.Zombies : FactionType.Plants;

					ChannelLogger.LogDebug("SOCIAL", () => "Opponent faction parsed as " + opponentMetaData.GetFaction());
					// Select first, then lock. HandleFactionSelected returns early once
					// FactionSelectionDisabled is set, so reversing these two calls would leave
					// the faction unapplied.
					HandleFactionSelected(localFaction.ToString());
					DisableFactionSelection(localFaction);
				}
			}
		}

		/// <summary>
		/// Unity calls this every frame, so the decline check, including its signal dispatch, runs
		/// continuously while the mediator is enabled.
		/// </summary>
		void Update()
		{
			CheckForAndPerformInstantDecline();
		}

		void CheckForAndPerformInstantDecline()
		{
			if (ShouldDeclineChallenge())
			{
				ForceInstantDeclineChallenge();
			}
		}

		bool ShouldDeclineChallenge()
		{
			bool shouldDecline = false;
			// Only a callback invoked during this dispatch counts. A later call would set a local
			// that is no longer read.
			SocialChallengeAllowClientOverrideSignal.Dispatch(() => { shouldDecline = true; });

			if (shouldDecline)
			{
				return true;
			}
			// Even without an override, the challenge is declined whenever the local player's
			// presence is not challengeable.
			if (!IxlaRiaUser.StaticPlayerPresence.Challengeable)
			{
				return true;
			}

			return false;
		}

		void ForceInstantDeclineChallenge()
		{
			View.ChallengeMenuView.OnForceInstantDeclineChallengeSignal.Dispatch();
		}

		IEnumerator WaitThenCancelChallenge()
		{
			yield return (null);
			View.ChallengeMenuView.OnDeclineChallengeButtonClickedSignal.Dispatch();
		}

		/// <summary>
		/// Takes the faction that must stay selected and disables the other one's button; for
		/// example, Zombies disables the Plants button. Any value other than Plants is treated like
		/// Zombies.
		/// </summary>
		void DisableFactionSelection(FactionType forcedFactionSelection)
		{
			FactionSelectionDisabled = true;
			FactionType disabledFaction = forcedFactionSelection == FactionType.Plants ? FactionType.Zombies : FactionType.Plants;
			View.SetFactionButtonDisabled(disabledFaction);
		}

		void HandleDeckSelectedFromSelector(string deckId)
		{
			CloseDeckSelector();
			// The id is stored under whichever faction is selected at this moment.
			DeckSelectionModel.SelectedDeckIds[DeckSelectionModel.SelectedFaction] = deckId;
			HandleDeckSelectionChanged();
		}

		void CloseDeckSelector()
		{
			if (DeckSelectorScreenView != null)
			{
				DeckSelectorScreenView.Close();
				DeckSelectorScreenView = null;
			}
		}

		/// <summary>
		/// Opens the deck selector only for picking: no delete, no new deck and no invalid custom
		/// decks. It starts on the model's current faction.
		/// </summary>
		void HandleDeckWidgetTapped()
		{
			if (DeckSelectionDisabled) return;

			DeckSelectorScreenView = IScreenLoader.LoadScreenView<ScreenView>("Prefabs/UI/FancyDeckSelectorScreen");
			FancyDeckSelectorScreenView deckWidget = DeckSelectorScreenView.gameObject.GetComponent<FancyDeckSelectorScreenView>();
			FancyDeckSelectorScreenContext deckContext = new FancyDeckSelectorScreenContext()
			{
				StartingFaction = DeckSelectionModel.SelectedFaction,
				FlippyTappy = false,
				EnableDelete = false,
				EnableCreateNewDeck = false,
				ShowSelectionIndicator = true,
				EnableInvalidCustomDeckSelection = false,
				ShowBackgroundFade = true
			};
			deckWidget.SetContext(deckContext);
			CanvasCameraSetter canvasCameraSetter = DeckSelectorScreenView.GetComponent<CanvasCameraSetter>();
			canvasCameraSetter.SetLayer(CanvasCameraSetter.CanvasLayer.PreviouslyScreenSpace);
			var canvas = DeckSelectorScreenView.GetComponent<Canvas>();
			// Higher sortingOrder values draw above lower ones within the same layer.
			canvas.sortingOrder = 4;
		}

		/// <summary>
		/// Receives faction changes from the view and from InitWithChallengeState. The string must
		/// be a FactionType name, because Enum.Parse throws on anything else.
		/// </summary>
		void HandleFactionSelected(string factionString)
		{
			if (FactionSelectionDisabled) return;

			FactionType faction = (FactionType)FactionType.Parse(typeof(FactionType), factionString);

			DeckSelectionModel.SelectedFaction = faction;
			// Stores the faction in ChallengeManager.GameMetadataPlayer before the view is
			// updated.
			SetFactionInChallengeMetadata(faction);

			View.SetFaction(faction);
			View.FactionSelectView.Play(); //update the deck selection UI

			HandleDeckSelectionChanged();
		}

		void SetFactionInChallengeMetadata(FactionType faction)
		{
			// For Plants this produces {"FactionString":"P","MetadataVersion":1} through
			// JsonUtility.
			var metadataObject = new HeroesChallengeMetadata();
			metadataObject.SetFaction(faction);
			var metadataString = HeroesChallengeMetadataParser.ParseToMetadataString(metadataObject);
			ChallengeManager.GameMetadataPlayer = metadataString;
		}

		/// <summary>
		/// Records the selected faction's deck as the recent deck when it is valid, then enables
		/// the accept and send buttons only for a valid deck.
		/// </summary>
		void HandleDeckSelectionChanged()
		{
			FactionType faction = DeckSelectionModel.SelectedFaction;
			// An empty id, left by initialization when no valid deck existed, is passed to both
			// providers unchanged.
			string deckId = DeckSelectionModel.SelectedDeckIds[faction];

			PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);
			bool isValidDeck = SelectedDeckProvider.IsValidDeck(deckId);
			if (isValidDeck)
			{
				RecentDeckHelper.SaveRecentDeck(faction, deck.HeroId, deckId);
			}
			DeckSelectionDisabled = !isValidDeck;
			View.ChallengeMenuView.AcceptButton.interactable = isValidDeck;
			View.ChallengeMenuView.SendChallengeButton.interactable = isValidDeck;

			UpdateDeckWidget(faction);
		}

		/// <summary>
		/// Refreshes the deck panel for the faction's deck and notifies the boost multiplier view
		/// when one exists. It then attaches menu sound handlers, tagged MenuChallenge, to the
		/// objects under the deck widget attach point.
		/// </summary>
		void UpdateDeckWidget(FactionType faction)
		{
			string deckId = DeckSelectionModel.SelectedDeckIds[faction];
			View.FactionSelectView.DeckSelectionPanel.SetViewForDeck(deckId);
			if (View.FactionSelectView.ScheduledEventsBoostMultiplierView != null)
			{
				View.FactionSelectView.ScheduledEventsBoostMultiplierView.OnDeckSelected.Dispatch(deckId);
			}
			AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(View.FactionSelectView.DeckSelectionPanel.DeckWidgetAttachPoint.gameObject, "MenuChallenge");
		}
	}
}
