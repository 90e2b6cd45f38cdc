/*
 * Drives persona reconciliation from a list of conflicting IDs to a resolved profile.
 * InitiateIdentityReconciliationFlow builds one IdentityData per ID. InitiateView then prunes
 * corrupt entries and either auto-selects or shows the selection screen with one entry view per
 * identity; it auto-selects when one or zero identities remain, or when the same set matches an
 * earlier choice in the history. Mediators call SetSelectedIdentity, DisplayConfirmationDialog,
 * LoadSelectedProfile and GoBackToIdentityReconciliationScreen as the player moves between the
 * selection and confirmation screens. Resolution goes through IdentityConflictManager by a remote
 * or a local path, and the choice is recorded through a save signal.
 */
using System;
using System.Collections.Generic;
using Carrot;
using UnityEngine;

namespace IxlaRia
{
	public  class IdentityReconciliationController
	{
		[Inject] public IScreenLoader ScreenLoader { protected get; set; }
		[Inject] public SocialTriggerGameToSoftRestartSignal SocialTriggerSoftRestartSignal { private get; set; }
		[Inject] public IxlaRiaUser IxlaRiaUser { private get; set; }
		[Inject] public IxlaRiaTelemetryModel IxlaRiaTelemetryModel { protected get; set; }
		[Inject] public SendIxlaRiaTelemetrySignal SendIxlaRiaTelemetrySignal { protected get; set; }
		[Inject] public SocialViewStatusEventSignal SocialViewStatusEventSignal { protected get; set; }
		[Inject] public ConflictResolveWithIdentityChangeSignal ConflictResolveWithIdentityChangeSignal { private get; set; }
		[Inject] public ConflictResolveWithoutIdentityChangeSignal ConflictResolveWithoutIdentityChangeSignal { private get; set; }

		[Inject] public IIxlaRiaConfig IxlaRiaConfig { protected get; set; }

		[Inject] public SaveToIdentityReconciliationHistorySignal SaveToIdentityReconciliationHistorySignal { private get; set; }
		[Inject] public OnIdentityReconciliationHistoryFetchedSignal OnIdentityReconciliationHistoryFetchedSignal { private get; set; }

		[Inject] public IdentityConflictScreenBlockingDialogDismissedSignal IdentityConflictScreenBlockingDialogDismissedSignal { get; set; }
        [Inject] public IdentityConflictManager IdentityConflictManager { get; set;  }

	    [Inject] public IdentityConflictStateChangeSignal IdentityConflictStateChangeSignal { protected get; set; }

		private IdentityReconciliationState currentState;
		/// <summary>
		/// The setter dispatches IdentityConflictStateChangeSignal on every assignment, even when
		/// the value does not change.
		/// </summary>
		public IdentityReconciliationState CurrentState
		{
			get{ return currentState; }
			set
			{
				currentState = value;
				IdentityConflictStateChangeSignal.Dispatch( currentState );
			}
		}

		/// <summary>
		/// Rebuilt from the ID array in InitiateIdentityReconciliationFlow, then replaced by clones
		/// of the non-corrupt items in PruneCorruptedEntries.
		/// </summary>
		protected List<IdentityData> IdentityData;

		/// <summary>
		/// Always a clone, never the list item itself; other code matches it to list items by
		/// PersonaID or Index.
		/// </summary>
		protected IdentityData SelectedIdentity;
		protected IdentityReconciliationMenuView View;
		protected IdentityReconciliationConfirmationMenuView ConfirmationView;
		protected List<IdentityReconciliationEntryView> Entries;

		/// <summary>
		/// Persona IDs as first offered, before pruning; saved into the history together with the
		/// final choice.
		/// </summary>
		private List<string> personaIDsToPickFrom;
		private ProfileReconciliationHistory profileReconciliationHistory;
		/// <summary>
		/// Written by CheckIfPlayerHasAlreadyMadeThisChoice and read by
		/// AutoSelectPreviouslyChosenProfile.
		/// </summary>
		private string previouslySelectedProfileIfOfferedTheSameChoice;

		[PostConstruct]
		public void Init()
		{
			// The history starts empty whenever the controller is built and grows only through
			// OnIdentityReconciliationHistoryFetchedSignal.
			profileReconciliationHistory = new ProfileReconciliationHistory();
			profileReconciliationHistory.Selections = new List<ProfileReconciliationSelection>();
			OnIdentityReconciliationHistoryFetchedSignal.AddListener(OnIdentityReconciliationHistoryFetched);
			IdentityData = new List<IdentityData>();
			Entries = new List<IdentityReconciliationEntryView>();
		}
		
		
		/// <summary>
		/// Each dispatch appends one past choice without merging duplicates;
		/// CheckIfPlayerHasAlreadyMadeThisChoice uses the first matching set.
		/// </summary>
		private void OnIdentityReconciliationHistoryFetched(List<string> personaIDsToPickFrom, string personaIDPicked)
		{
			profileReconciliationHistory.Selections.Add(new ProfileReconciliationSelection(personaIDsToPickFrom, personaIDPicked));
		}

		/// <summary>
		/// Virtual factory, so a subclass can supply a derived IdentityData whose Clone keeps that
		/// type.
		/// </summary>
		protected virtual IdentityData CreateIdentityData (int index, string personaId)
		{
			return new IdentityData (index, personaId);
		}

		public void FetchProfileData()
		{
			GatherIdentityDataForConflictingIDs();
		}

		
		/// <summary>
		/// Example: ids {A, B} gives IdentityData [0:A, 1:B] and personaIDsToPickFrom [A, B]. Data
		/// gathering runs before the view so that an override can fill in names and corruption
		/// flags first.
		/// </summary>
		public void InitiateIdentityReconciliationFlow(string[] ids)
		{
			IdentityData = new List<IdentityData>(ids.Length);
			personaIDsToPickFrom = new List<string>();
			for (int i=0; i < ids.Length; ++i)
			{
				var newData = CreateIdentityData (i, ids[i]);
				IdentityData.Add( newData );
				personaIDsToPickFrom.Add(newData.PersonaID);
			}
			GatherIdentityDataForConflictingIDs();
			InitiateView ();

		}

		public virtual bool IsValidProfileSelected()
		{
			return (SelectedIdentity != null && !SelectedIdentity.IsDataCorrupt);
		}

		/// <summary>
		/// The base version fetches nothing; it only sets the state to Loaded, which dispatches the
		/// state change signal.
		/// </summary>
		protected virtual void GatherIdentityDataForConflictingIDs()
		{
			CurrentState = IdentityReconciliationState.Loaded;
		}

		protected virtual void InitiateView()
		{
			bool isProfileAutoSelected = CheckAndAutoSelectProfileOnCertainConditions();
			if (!isProfileAutoSelected)
			{
				ShowIdentityReconciliationScreen();
			}
		}

		protected virtual bool CheckAndAutoSelectProfileOnCertainConditions()
		{
			// Pruning runs first so that the count check and the history comparison see only
			// usable identities.
			PruneCorruptedEntries();
			
			bool needToAutoSelect = CheckIfNeedToAutoSelect();
			if (needToAutoSelect)
			{
				// Entries may be empty here, so a single valid profile is selected directly.
				SelectDefaultEntry();
				// With exactly one identity left it becomes the selection; with none left, nothing
				// is selected here.
				if (IdentityData.Count == 1)
				{
					SelectedIdentity = IdentityData[0].Clone();
				}
				LoadSelectedProfile();
				return true;
			}

			// Reached only with two or more identities.
			bool playerHasPreviouslyChosenToSelectThisProfile = CheckIfPlayerHasAlreadyMadeThisChoice();
			if (playerHasPreviouslyChosenToSelectThisProfile)
			{
				AutoSelectPreviouslyChosenProfile();
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Keeps non-corrupt items in order and stores clones of them. Example: [A, B(corrupt), C]
		/// becomes [A, C], with the copied Index values 0 and 2 kept.
		/// </summary>
		private void PruneCorruptedEntries ()
		{
			List<IdentityData> tempData = new List<IdentityData>();
			for (int i = 0; i < IdentityData.Count; ++i)
			{
				if (!IdentityData[i].IsDataCorrupt)
				{
					tempData.Add (IdentityData[i]);
				}
				else
				{
				}
			}

			IdentityData = new List<IdentityData> (tempData.Count);
			for (int i = 0; i < tempData.Count; ++i)
			{
				IdentityData.Add (tempData [i].Clone ());
			}
		}

		private bool CheckIfNeedToAutoSelect()
		{
			// True for zero or one remaining identity.
			return IdentityData.Count <= 1;
		}

		/// <summary>
		/// Matches a stored set regardless of order: the counts must be equal and every current
		/// PersonaID must appear in the stored list. Example: current [B, A] matches stored [A, B].
		/// </summary>
		private bool CheckIfPlayerHasAlreadyMadeThisChoice()
		{
			foreach (ProfileReconciliationSelection selection in profileReconciliationHistory.Selections)
			{
				if (IdentityData.Count != selection.IdentitiesToPickFrom.Count)
				{
					continue;
				}

				bool isSame = true;
				
				for (int i = 0; i < IdentityData.Count; ++i)
				{
					if (!selection.IdentitiesToPickFrom.Contains(IdentityData[i].PersonaID))
					{
						isSame = false;
					}
				}

				if (isSame)
				{
					previouslySelectedProfileIfOfferedTheSameChoice = selection.IdentityPicked;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Picks the first identity whose PersonaID differs from the signed-in user's; if all of
		/// them match, SelectedIdentity is left unchanged.
		/// </summary>
		protected void FindAndSelectRemoteIdentity()
		{
			for (int i = 0; i < IdentityData.Count; i++)
			{
				if (!String.Equals(IdentityData[i].PersonaID, IxlaRiaUser.PersonaID))
				{
					SelectedIdentity = IdentityData[i].Clone();
					break;
				}
			}
		}

		
		
		/// <summary>
		/// Loads the menu only once and reuses it afterwards, clearing its old entries before
		/// rebuilding them, as happens when returning from the confirmation screen.
		/// </summary>
		protected virtual void ShowIdentityReconciliationScreen()
		{
			if (null == View)
			{
				View = ScreenLoader.LoadScreenView<IdentityReconciliationMenuView>(PrefabPathConfigKey.IdentityReconciliationMenu);
			}
			else
			{
				ClearEntries();
			}
			
			AddEntriesForConflictingIds();
			// If an identity was already selected, the highlight follows the same persona after
			// the rebuild.
			SelectDefaultEntry();
			
			if (View != null)
			{
				SocialViewStatusEventSignal.Dispatch(new SocialViewStatusParams(View.gameObject, SocialViewLayer.IdentityConflictResolver, SocialViewAction.Visible));
			}
		}

		/// <summary>
		/// Returns early when the menu failed to load, so no telemetry is sent and no entries are
		/// created.
		/// </summary>
		protected virtual void AddEntriesForConflictingIds()
		{
			if (View == null)
			{
				return;
			}
			
			SendIxlaRiaTelemetrySignal.Dispatch(GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_START, new Dictionary<string,string>()
			                                    {
				{GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE, IxlaRiaTelemetryModel.IdentityReconciliationSource},
				{GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_TYPE, GlobalTelemetryValues.TELEMETRY_TYPE_FOR_CLICK}});

			Entries = new List<IdentityReconciliationEntryView> (IdentityData.Count);
			for (int i = 0; i < IdentityData.Count; ++i)
			{
				// A view that fails to load stays in Entries as a null slot, so positions still
				// line up with IdentityData.
				Entries.Add(ScreenLoader.LoadView<IdentityReconciliationEntryView>(PrefabPathConfigKey.IdentityReconciliationListItem, View.GetIdentityReconciliationListParent()));
				if (Entries[i] != null)
				{
					Entries [i].Setup(IdentityData[i]);
				}

			}
		}
		
		/// <summary>
		/// Highlights by comparing the identity's Index with entry positions, so it relies on Index
		/// matching the position in Entries. Entry mediators call it when an accept button is
		/// pressed.
		/// </summary>
		public void SetSelectedIdentity( IdentityData data )
		{
			SelectedIdentity = data.Clone();
			for (int i = 0; i < Entries.Count; ++i)
			{
				if (SelectedIdentity.Index == i)
				{
					Entries[i].SelectIdentity(true);
				}
				else
				{
					Entries[i].SelectIdentity(false);
				}
			}
		}

		protected void ClearEntries()
		{
			View.ClearListItems ();
			Entries.Clear ();
		}

		/// <summary>
		/// Highlights the entry whose PersonaID equals the current selection, or the first entry
		/// otherwise, and replaces SelectedIdentity with a fresh clone. Example: data [A, B] with B
		/// selected gives index 1. Does nothing when Entries or IdentityData is empty.
		/// </summary>
		protected virtual void SelectDefaultEntry()
		{
			var entryCount= Entries.Count;
			var dataCount = IdentityData.Count;
			if (entryCount > 0 && dataCount > 0)
			{
				int defaultIndex = 0;
				if (SelectedIdentity != null)
				{
					for (int i = 0; i < dataCount && i < entryCount; ++i)
					{
						var entry = IdentityData[i];
						if (entry.PersonaID == SelectedIdentity.PersonaID)
						{
							defaultIndex = i;
							break;
						}
					}
				}

				// A null view at the chosen index leaves both the highlight and the selection
				// unchanged.
				if (null != Entries [defaultIndex])
				{
					Entries [defaultIndex].SelectIdentity (true);
					SelectedIdentity = IdentityData [defaultIndex].Clone ();
				}
				else
				{
				}

			}
		}

		protected virtual void ShowIdentityReconciliationConfirmationScreen()
		{
			ConfirmationView = ScreenLoader.LoadScreenView<IdentityReconciliationConfirmationMenuView>(PrefabPathConfigKey.IdentityReconciliationConfirmationMenu);

			// If the confirmation screen fails to load, the selection menu is closed and no
			// telemetry is sent.
			if (ConfirmationView == null)
			{
				View.Close();
				return;
			}

			SendIxlaRiaTelemetrySignal.Dispatch (GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_START, new Dictionary<string,string> () {
				{ GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE, IxlaRiaTelemetryModel.IdentityReconciliationSource },
				{ GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_TYPE, GlobalTelemetryValues.TELEMETRY_TYPE_FOR_SUBMIT }
			});
			
			ConfirmationView.Setup(SelectedIdentity);
		}
		
		public void DisplayConfirmationDialog()
		{
			// Sends the completion event for the selection step before the confirmation screen
			// opens.
			SendIxlaRiaTelemetrySignal.Dispatch(GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_COMPLETE, new Dictionary<string,string>() {{GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_SUBTYPE, string.Empty}});
			ShowIdentityReconciliationConfirmationScreen();
		}


		private void AutoSelectPreviouslyChosenProfile()
		{
			// If the earlier pick is the signed-in user's own persona, the local profile is kept.
			// Otherwise the identity with the matching persona ID is selected, if one exists, and
			// the remote path runs.
			if (String.Equals(IxlaRiaUser.PersonaID, previouslySelectedProfileIfOfferedTheSameChoice))
			{
				UseLocalProfile();
			}
			else
			{
				for (int i = 0; i < IdentityData.Count; ++i)
				{
					if (String.Equals(IdentityData[i].PersonaID, previouslySelectedProfileIfOfferedTheSameChoice))
					{
						SetSelectedIdentity(IdentityData[i]);
						break;
					}
				}
				UseRemoteProfile();
			}
		}
		
		
		public void LoadSelectedProfile()
		{
			// A selected persona that differs from the signed-in user's switches to the remote
			// profile; an equal one keeps the local profile.
			if (!String.Equals(IxlaRiaUser.PersonaID, SelectedIdentity.PersonaID))
			{
				UseRemoteProfile();
			}
			else
			{
				UseLocalProfile();
			}
			
			if (ConfirmationView != null)
			{
				ConfirmationView.Close();
			}
		}

		protected void UseRemoteProfile()
		{
			// Does nothing while offline. Online, it signals the identity change and sends
			// telemetry before attempting resolution. Only on CONFLICT_RESOLVED does it mark a
			// soft restart, trigger it and save the choice.
			if (!IsOffline())
			{
				ConflictResolveWithIdentityChangeSignal.Dispatch ();
				
				SendIxlaRiaTelemetrySignal.Dispatch (GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_COMPLETE, new Dictionary<string,string> () {
					{ GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_SUBTYPE, GlobalTelemetryValues.TELEMETRY_SUBTYPE_FOR_NEW_PROFILE_CHOSEN }
				});
				
				if (IdentityConflictManager.ResolveConflict (SelectedIdentity.PersonaID) == EConflictResolution.CONFLICT_RESOLVED)
				{
					IxlaRiaConfig.IsAppSoftRestarting = true;
					SocialTriggerSoftRestartSignal.Dispatch ();
					SaveToIdentityReconciliationHistorySignal.Dispatch(personaIDsToPickFrom, SelectedIdentity.PersonaID);
				}
				else
				{
				}

				// Sent with true whether or not resolution succeeded; the menu mediator closes the
				// selection menu on this signal.
				IdentityConflictScreenBlockingDialogDismissedSignal.Dispatch(true);
			}
			else
			{
			}
		}

		private void UseLocalProfile()
		{
			// Unlike the remote path, the signals and telemetry here are sent only after a
			// successful resolution, and the dismissed signal carries false.
			if (IdentityConflictManager.ResolveConflict (IxlaRiaUser.PersonaID) == EConflictResolution.CONFLICT_RESOLVED)
			{
				ConflictResolveWithoutIdentityChangeSignal.Dispatch();
			
				SendIxlaRiaTelemetrySignal.Dispatch(GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_COMPLETE, new Dictionary<string,string>()
				                                    {
				                                    	{ GlobalTelemetryValues.TELEMETRY_UIBEHAVIOR_SUBTYPE, GlobalTelemetryValues.TELEMETRY_SUBTYPE_FOR_CURRENT_PROFILE_CHOSEN }
				                                    });
			
				IdentityConflictScreenBlockingDialogDismissedSignal.Dispatch(false);
				SaveToIdentityReconciliationHistorySignal.Dispatch(personaIDsToPickFrom, IxlaRiaUser.PersonaID);
			}
			else
			{
			}
		}

		public void GoBackToIdentityReconciliationScreen()
		{
			// Rebuilds the selection menu before closing the confirmation view.
			ShowIdentityReconciliationScreen();
			if (ConfirmationView != null)
			{
				ConfirmationView.Close();
			}
		}

		private bool IsOffline()
		{
			// Any network status other than STATUS_OK counts as offline.
			return (IxlaRiaWrapper.Instance.NimbleNetworkWrapper.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK);
		}

		public void CloseIdentityReconciliationScreens ()
		{
			if (View!=null)
			{
				View.Close ();
			}
			if (ConfirmationView!=null)
			{
				ConfirmationView.Close();
			}
		}

	}
}
