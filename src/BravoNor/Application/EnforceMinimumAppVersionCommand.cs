/*
 * Startup check that stops an outdated build from going further. It reads a minimum version string
 * from the GATS client and compares it with the running bundle version using System.Version. When
 * the build is older, the command stays retained, instantiates the AppOutOfDate prefab, fills its
 * view with translated header and message text whose localization keys also come from GATS, and
 * hides both network spinners. A version that fails to parse counts as passing, so a bad
 * configuration value does not block the app.
 */
using Channels = BravoNor.Engine.LogChannels;
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LandingScreen;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class EnforceMinimumAppVersionCommand : TimedCommand
	{
		private const string PREFAB_PATH = "Bootstrap/AppOutOfDate";

		public const string MIN_APP_VERISON_GATS_KEY = "MinimumAppVersion";
		public const string HEADER_TEXT_GATS_KEY = "MinimumAppVersionHeaderTextKey";
		public const string MESSAGE_TEXT_GATS_KEY = "MinimumAppVersionTextKey";

		public EnforceMinimumAppVersionCommand()
		{
		}

		#region Injected Properties
		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject(AppContext.AppRootBindingNames.ResourceLoader)]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public HideBackgroundNetworkRequestSpinnerSignal HideBackgroundNetworkRequestSpinnerSignal { private get; set; }
		#endregion  // Injected Properties

		protected override void OnExecute()
		{
			// Both conditions must hold, and in this class IsNotEditor always returns true, so
			// only the version comparison decides.
			if (FailsMinimumAppVersion() && IsNotEditor())
			{
				// Keeps the command retained after OnExecute returns; nothing in this class
				// releases it.
				Retain();

				GameObject appOutOfDateGameObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(PREFAB_PATH, null);
				// The view is filled only when the prefab loads, but the spinners below are hidden
				// either way.
				if (appOutOfDateGameObject != null)
				{
					AppOutOfDateView appOutOfDateView = appOutOfDateGameObject.GetComponent<BravoNor.LandingScreen.AppOutOfDateView>();

					// GATS supplies localization keys, not display text; each defaults to an empty
					// key when the property is missing.
					string headerKey = GatsClient.GetStringProperty(HEADER_TEXT_GATS_KEY, string.Empty);
					string textKey = GatsClient.GetStringProperty(MESSAGE_TEXT_GATS_KEY, string.Empty);

					string header = LocalizationMapper.TranslateString(headerKey);
					string text = LocalizationMapper.TranslateString(textKey);

					appOutOfDateView.SetHeaderText(header);
					appOutOfDateView.SetMessageText(text);
				}

				HideForegroundNetworkRequestSpinnerSignal.Dispatch();
				HideBackgroundNetworkRequestSpinnerSignal.Dispatch();
			}
		}

		private bool FailsMinimumAppVersion()
		{
			// A missing GATS value defaults to "0.0.0", which any parseable current version meets
			// or exceeds.
			string minimumAppVersionString = GatsClient.GetStringProperty(MIN_APP_VERISON_GATS_KEY, "0.0.0");
			string currentAppVersionString = GetCurrentBuildVersion();

			try
			{
				System.Version minimumAppVersion = new System.Version(minimumAppVersionString);
				System.Version currentAppVersion = new System.Version(currentAppVersionString);

				// Components compare numerically, so a minimum of "2.1.0" against a current
				// "2.0.5" gives CompareTo 1 and the check fails, while "1.10.0" counts as newer
				// than "1.2.3".
				return minimumAppVersion.CompareTo(currentAppVersion) > 0;
			}
			catch (System.Exception e)
			{
				// A malformed string such as "2.1-beta" makes the Version constructor throw; the
				// error is logged and false is returned, so the app is let through.
				ChannelLogger.LogError(LogChannels.RESOURCE_LOADING, string.Format("Unable to check minimum app version. min: {0} current: {1}, reason: {2}", minimumAppVersionString, currentAppVersionString, e));
				return false;
			}
		}

		/// <summary>
		/// Virtual hook for the platform gate; this base version reports a non-editor build every
		/// time.
		/// </summary>
		protected virtual bool IsNotEditor()
		{
			return true;
		}

		protected virtual string GetCurrentBuildVersion()
		{
			return CurrentBundleVersion.Version;
		}
	}
}
