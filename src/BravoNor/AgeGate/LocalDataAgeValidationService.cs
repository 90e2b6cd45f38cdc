/*
 * Stores the player's birth date in the user record and decides age compliance by comparing the
 * computed age with a required age read from the Nimble application environment. Start must run
 * first. It copies a birth date from older local data into the user record when the record has
 * none, subscribes to the compliance-refreshed notification, and runs a first evaluation.
 * SetNewAge and RefreshCompliance both lead into EvaluateAge. EvaluateAge recomputes the cached
 * age and, once a required age is known, writes the compliance flag to local data. While no
 * required age is known it asks Nimble to refresh, and a successful refresh notification runs the
 * evaluation again.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.Social;
using UnityEngine;

namespace BravoNor.AgeGate
{
    public class LocalDataAgeValidationService : AgeValidationService
    {

		/// <summary>
		/// Session telemetry key under which SetNewAge reports the derived birth date, formatted by
		/// NIMBLE_AGE_FORMAT to year and month only.
		/// </summary>
		public const string NIMBLE_AGE_KEY = "ageGateDob";
		public const string NIMBLE_AGE_FORMAT = "yyyy-MM";

		[Inject]
	    public LocalDataProvider              LocalDataProvider              { private get; set; }

	    [Inject]
	    public UserService                    UserService                    { private get; set; }

		[Inject]
		public ISyncCoordinator               ServerSyncCoordinator          { private get; set; }

		[Inject]
	    public HeroesNimbleApplicationEnvironmentFactory NimbleApplicationEnvironmentFactory { private get; set; }

		[Inject]
		public NimbleTelemetry				  NimbleTelemetry				 { private get; set; }

		[Inject]
	    public NimbleNotificationListener     NimbleNotificationListener     { private get; set; }

	    [Inject]
	    public DateTimeFactory                DateTimeFactory                { private get; set; }

	    [Inject]
	    public ChannelLogger ChannelLogger { private get; set; }

	    [Inject]
	    public SocialService SocialService { private get; set; }

		/// <summary>
		/// Cached age in years. -1 means not computed yet or no birth date, and GetAge computes it
		/// lazily only while it is negative.
		/// </summary>
		private int Age = -1;

	    public void Start()
		{
		    ChannelLogger.LogVerbose("NIM_EVT", "[LocalDataAgeValidationService Start]");
		    MigrateData();
		    NimbleNotificationListener.RegisterListener("nimble.notification.age_compliance_refreshed", NimbleAgeComplianceRefreshed);
			RefreshCompliance();
		}

	    private void MigrateData()
	    {
		    // Migration runs only when the user record lacks a birth date and local data holds a
		    // non-default one, so an existing user birth date is never overwritten.
		    if (UserService.GetDate(NamedDates.Birth).HasValue || !LocalDataHasBirthDate())
		    {
			    return;
		    }

		    SetBirthDate(LocalDataProvider.GetLocalData().Birthdate);
	    }

	    /// <summary>
	    /// Every birth-date change goes through here: write to the user record, save it, then
	    /// request a user data sync so the server receives the new date.
	    /// </summary>
	    private void SetBirthDate(DateTime birthDate)
	    {
		    UserService.SetDate(NamedDates.Birth, birthDate);
			UserService.Save();
			SyncBirthDate();
	    }

	    private void SyncBirthDate()
	    {
		    ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.IfDelta);
		    ServerSyncCoordinator.SyncData();
	    }

	    private bool LocalDataHasBirthDate()
	    {
		    // A default DateTime stands for no birth date in local data.
		    return !LocalDataProvider.GetLocalData().Birthdate.Equals(default(DateTime));
	    }

	    private void NimbleAgeComplianceRefreshed(Dictionary<string, object> userData)
		{
			ChannelLogger.LogVerbose(
				"NIM_EVT",
				string.Format("[LocalDataAgeValidationService NimbleAgeComplianceRefreshed] userData: {0}", userData.ToDebugString())
			);

			// Refreshes are ignored until a birth date exists, since evaluating without one would
			// compute an age of -1.
			if(!HasEnteredAge())
			{
				return;
			}

		    // Expects the "result" key to be present and to hold a string. Only "1" triggers
		    // re-evaluation; any other value is only logged.
		    if ((string)userData["result"] == "1")
		    {
                ChannelLogger.LogVerbose("NIM_EVT", "Successful Event: nimble.notification.age_compliance_refreshed");
			    RefreshCompliance();
		    }
		    else
		    {
                ChannelLogger.LogWarning("NIM_EVT", "Unsuccessful Event: nimble.notification.age_compliance_refreshed");
            }
		}

		public int GetAge()
		{
			// Recomputes only when nothing is cached and the user is loaded. Otherwise it returns
			// the cached value, which stays -1 before any evaluation.
			if (Age < 0 && UserService.IsUserLoaded())
			{
				Age = CalcAgeFromBirthdate(GetBirthDate());
			}
			return Age;
		}

		public DateTime? GetBirthDate()
		{
			return UserService.GetDate(NamedDates.Birth);
		}

		public bool IsAgeCompliant()
		{
			// Returns the flag last persisted by EvaluateAge, not a fresh comparison against the
			// required age.
			return LocalDataProvider.GetLocalData().IsAgeCompliant;
		}

		public void SetNewAge(int age)
		{
			Age = age; // Providing a new calculated age saves us from re-calc-ing it from DOB.

			// Whole years are subtracted from the current UTC time. For age 13, the date moves
			// back 13 years to the same day and month, so CalcAgeFromBirthdate yields exactly 13
			// again today.
			DateTime birthDate = DateTimeFactory.UtcNow().AddYears(-Age);
            SetBirthDate(birthDate);

			NimbleTelemetry.AddCustomSessionValue(NIMBLE_AGE_KEY, birthDate.ToString(NIMBLE_AGE_FORMAT));

			EvaluateAge(birthDate);
		}

		public void RefreshCompliance()
		{
			EvaluateAge(GetBirthDate());
		}

		private void EvaluateAge(DateTime? birthDate)
		{
			ChannelLogger.LogVerbose("NIM_EVT", string.Format("[LocalDataAgeValidationService EvaluateAge] birthDate: {0}", birthDate));
			if (birthDate.HasValue)
			{
				// Only a known birth date is passed to the native compliance bridge. With none,
				// Age becomes -1 just below.
				NimbleBridge_AgeCompliance.setBirthdate(birthDate.Value);
			}

			// Ages can change day to day so we don't want to rely on the cached value.
			Age = CalcAgeFromBirthdate(birthDate);
			// Called with the fresh age before the required-age check, so it runs even when Nimble
			// has no required age yet.
			SocialService.CoppaAgeEnteredForEditor(Age);

			int nimbleRequiredAge = GetRequiredAgeFromNimble();
			ChannelLogger.LogVerbose("NIM_EVT", string.Format("[LocalDataAgeValidationService EvaluateAge] requiredAge:{0}", nimbleRequiredAge));
			// A negative required age means Nimble has no answer yet. The method requests a
			// refresh and stops without touching the compliance flag, and the refresh notification
			// later calls back into RefreshCompliance.
			if (nimbleRequiredAge < 0)
			{
				// Refresh Age Compliance from Nimble.
				NimbleApplicationEnvironmentFactory.GetInstance().RefreshAgeCompliance();
				return;
			}

			// Example: a required age of 13 with an age of 12 gives false. With no birth date, an
			// age of -1 is never compliant against a non-negative requirement.
			bool isAgeCompliant = (Age >= nimbleRequiredAge);
			// Local data is written and persisted only when the flag actually changes.
			if (isAgeCompliant != LocalDataProvider.GetLocalData().IsAgeCompliant)
			{
				LocalDataProvider.GetLocalData().IsAgeCompliant = isAgeCompliant;
				LocalDataProvider.PersistLocalData();
			}
			SocialService.CoppaAgeEntered();
		}

		private int CalcAgeFromBirthdate(DateTime? birthDate)
		{
			if(!birthDate.HasValue)
			{
				return -1;
			}

			DateTime todaysDate = DateTimeFactory.UtcNow();
			int age = todaysDate.Year - birthDate.Value.Year;
			// Subtract the years, then take one off if this year's birthday is still ahead. Born
			// in month 8 of year Y-10 and checked in month 3 of year Y: 10 at first, then 9.
			if (birthDate.Value > todaysDate.AddYears(-age)) age--;
			return age;
		}

		private int GetRequiredAgeFromNimble()
		{
			return NimbleApplicationEnvironmentFactory.GetInstance().GetAgeCompliance();
		}

		public bool HasEnteredAge()
		{
			// Any birth date in the user record counts as entered, whether it was migrated, typed
			// in, or derived by SetNewAge.
			return UserService.GetDate(NamedDates.Birth).HasValue;
		}
	}
}
