/*
 * Drives the game side of identity reconciliation. It collects the persona IDs of the conflicting
 * identities, dispatches a fetch signal, and stores clones of the records that come back. With
 * more than one record it requests persona display names, replaces default-length names with a
 * numbered label, turns each last-played timestamp into a localized date, rebuilds the entries and
 * moves to Loaded. A single record goes straight to the auto-selection checks. An empty result or
 * a failed persona request sets Error.
 */
using System.Collections.Generic;
using System.Text;

namespace IxlaRia{
	
	public class GameIdentityReconciliationController : IdentityReconciliationController
	{
		[Inject]
		public OnCompleteFetchDataForIdentityReconciliationSignal  OnCompleteFetchDataForIdentityReconciliationSignal{ private get; set; }

		[Inject]
		public StartFetchDataForIdentityReconciliationSignal  StartFetchDataForIdentityReconciliationSignal{ private get; set; }

		[Inject]
		public ILocalizer Localizer { private get; set;}

		public override bool IsValidProfileSelected()
		{
			// Also requires Loaded, so nothing can be confirmed while data is loading or after an
			// error.
			return CurrentState == IdentityReconciliationState.Loaded && base.IsValidProfileSelected();
		}

		protected override void GatherIdentityDataForConflictingIDs()
		{
			// Persona IDs come from the current list, which OnIdentityDataPopulated later replaces
			// with the fetched records.
			List<string> pidList = new List<string>();
			for (int ii = 0; ii < IdentityData.Count; ++ii)
			{
				pidList.Add(IdentityData[ii].PersonaID);
			}

			// Subscribe and enter LoadingData before dispatching so a synchronous completion is
			// not missed nor its state overwritten; AddOnce drops the handler after the first result.
			OnCompleteFetchDataForIdentityReconciliationSignal.AddOnce(OnIdentityDataPopulated);
			CurrentState = IdentityReconciliationState.LoadingData;
			StartFetchDataForIdentityReconciliationSignal.Dispatch(pidList);
		}

		protected override IdentityData CreateIdentityData(int index, string personaId)
		{
			return new GameIdentityData(index, personaId);
		}

		protected override bool CheckAndAutoSelectProfileOnCertainConditions()
		{
			// The remote-profile rule is tried only when the base conditions selected nothing. The
			// return value says whether either path selected a profile.
			bool wasProfileSelected = base.CheckAndAutoSelectProfileOnCertainConditions();
			if (false == wasProfileSelected)
			{
				
				if (CheckIfNeedToAutoSelectRemoteProfile())
				{
					UseRemoteProfile();
					wasProfileSelected = true;
				}
			}
			return wasProfileSelected;
		}

		bool CheckIfNeedToAutoSelectRemoteProfile()
		{
			// Counts the identities whose cardsCollected is exactly "0". If every identity
			// matches, it selects the remote identity and returns true. For example, "0" and "0"
			// select remote, while "0" and "12" leave the choice to the player. An empty list also
			// selects remote, because 0 equals Count.
			int numValidProfiles = 0;
			for (int ii = 0; ii < IdentityData.Count; ++ii)
			{
				GameIdentityData conflictIdentity = IdentityData[ii] as GameIdentityData;
				bool isMissingData = false;

				if (string.Equals(conflictIdentity.cardsCollected, "0"))
					isMissingData = true;

				if (isMissingData)
				{
					++numValidProfiles;
				}
			}

			if (numValidProfiles == IdentityData.Count)
			{
				FindAndSelectRemoteIdentity();
				return true;
			}
			return false;
		}

		void OnIdentityDataPopulated(IdentityData[] data)
		{
			// Stores each received record through Clone rather than the array element itself, with
			// capacity sized to the result.
			IdentityData = new List<IdentityData>(data.Length);
			if (data.Length > 0)
			{
				for (int ii = 0; ii < data.Length; ++ii)
				{
					IdentityData.Add(data[ii].Clone());
				}
				// Several records need display names before they are listed. A lone record skips
				// naming and goes to auto-selection.
				if (IdentityData.Count > 1)
				{
					GatherDisplayNamesForProfiles();
				}
				else
				{
					CheckAndAutoSelectProfileOnCertainConditions();
				}
			}
			else
			{
				// An empty result leaves IdentityData empty and marks the flow as failed.
				CurrentState = IdentityReconciliationState.Error;
			}
		}

		void GatherDisplayNamesForProfiles()
		{
			HashSet<string> personaIds = new HashSet<string>();
			for (int ii = 0; ii < IdentityData.Count; ++ii)
			{
				personaIds.Add(IdentityData[ii].PersonaID);
			}
			IxlaRiaWrapper.Instance.RequestPersonaForPersonaIds(personaIds, OnPersonasReceived);
		}

		public void OnPersonasReceived(Dictionary<string, NimbleBridge_NexusPersona> personaMap, NimbleBridge_Error response )
		{
			if (!NimbleErrorUtilities.IsSuccess(response)) 
			{
				CurrentState = IdentityReconciliationState.Error;
			}
			else
			{
				// Only identities whose persona ID is in the map get a new name; the rest keep
				// theirs. ii+1 makes the label one-based, so the first identity becomes "Profile
				// 1".
				for (int ii = 0; ii < IdentityData.Count; ++ii)
				{
					if (personaMap.ContainsKey(IdentityData[ii].PersonaID))
					{
						string displayName = DoSanityCheckOnName(personaMap[IdentityData[ii].PersonaID].displayName, ii+1);
						IdentityData[ii].DisplayName = displayName;
					}
				}

				// Dates are converted before UpdateEntries so the rebuilt rows show localized
				// dates instead of raw timestamp strings.
				ConvertLastPlayedTimeFromEpochToDateTime();
				UpdateEntries();
			}
		}

		void UpdateEntries()
		{
			// Old entries are cleared before new ones are added and a default is chosen. Loaded is
			// set last, which is what lets IsValidProfileSelected pass.
			ClearEntries();
			AddEntriesForConflictingIds();
			SelectDefaultEntry();
			CurrentState = IdentityReconciliationState.Loaded;
		}

		void ConvertLastPlayedTimeFromEpochToDateTime()
		{
			for (int ii = 0; ii < IdentityData.Count; ++ii)
			{
				var lastPlayedIdData = IdentityData[ii] as GameIdentityData;

				// An empty or unparsable value is flagged as corrupt, but it is still converted
				// using timestamp 0. Its lastPlayed is then overwritten with the date formatted by
				// pattern "D". For example, "abc" and "" both become 0 and are flagged.
				var epoch = GetTimeStamp(lastPlayedIdData.lastPlayed);

				// Check if the data is corrupt
				bool isCorrupt = CheckForCorruptedData(lastPlayedIdData.lastPlayed);

				if (isCorrupt)
				{
					IdentityData[ii].IsDataCorrupt = true;
				}
				System.DateTime dateTime = TimeHelper.GetUtcNowFromUnixTimestamp(epoch);
				string localDateTime = Localizer.GetLocalizedDate(dateTime, "D");
				lastPlayedIdData.lastPlayed = localDateTime;
			}		
		}

		long GetTimeStamp(string time)
		{
			long epoch;
			// TryParse leaves epoch at 0 on failure, so null, empty, non-numeric or out-of-range
			// text yields 0 instead of throwing.
			long.TryParse(time, out epoch);
			return epoch;
		}

		bool CheckForCorruptedData(string lastPlayed)
		{
			// Zero doubles as the missing value, so a genuine timestamp of 0 also counts as
			// corrupt.
			if (string.IsNullOrEmpty(lastPlayed) || GetTimeStamp(lastPlayed) == 0)
				return true;

			return false;
			
		}

		string DoSanityCheckOnName(string name, int profileNumber)
		{
			// A name whose length equals the configured default length is replaced by the
			// localized profile label, or "Profile" if none exists, plus the number. For example,
			// profileNumber 2 gives "Profile 2". Names of any other length are returned unchanged.
			if (name.Length == IxlaRiaConfig.GetInt(GeneralConfigKey.NimbleDisplayNameDefaultLength))
			{
				var profileNumberString = new StringBuilder(
					Localizer.HasLocalization(LocalizationConfigKey.IdentityReconcilliationProfile)
						? Localizer.GetLocalizedString(LocalizationConfigKey.IdentityReconcilliationProfile)
						: "Profile");

				profileNumberString.Append(" ").Append(profileNumber.ToString());
				return profileNumberString.ToString();
			}
			return name;
		}
    }

}
