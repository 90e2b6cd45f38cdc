/*
 * Fills an outgoing request's header dictionary with authentication data: the current auth token,
 * the persona identity, a client id chosen from the platform name, and the current UTC time as an
 * epoch-millisecond string. All four values come from injected providers at the moment AddHeaders
 * runs, so each call gets the values that are current then. WebRequestFactory builds one instance
 * and attaches it to a request only through AddAuthTokenHeaders.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Multiplayer.Networking
{
	public class AuthedRequestHeaderProvider : WebRequestHeaderProvider
	{
		private const string AUTH_TOKEN_HEADER_NAME = "PELBERIX-AUTH-TOKEN";
		private const string USER_ID_HEADER_NAME = "PELBERIX-PERSONA-ID";
		private const string CLIENT_ID_HEADER_NAME = "X-PELBERIX-Client-Id";
		private const string ANDROID_PLATFORM_STRING = "Android";
		private const string IOS_PLATFORM_STRING = "iOS";
		private const string WINDOWS_PLATFORM_STRING = "Windows";

		public const string ANDROID_CLIENT_ID = "<android-client-id>";
		public const string IOS_CLIENT_ID = "<ios-client-id>";
		public const string WINDOWS_CLIENT_ID = "<windows-client-id>";
		public const string X_PVZH_UTC = "X-Pvzh-UTC";

		private readonly AuthedIdentityProvider AuthedIdentityProvider;
		private readonly AuthTokenProvider AuthTokenProvider;
		private readonly PlatformProvider PlatformProvider;
		private readonly DateTimeFactory DateTimeFactory;
		
		public AuthedRequestHeaderProvider(AuthedIdentityProvider authedIdentityProvider,
			AuthTokenProvider authTokenProvider, PlatformProvider platformProvider, DateTimeFactory dateTimeFactory)
		{
			AuthedIdentityProvider = authedIdentityProvider;
			AuthTokenProvider = authTokenProvider;
			PlatformProvider = platformProvider;
			DateTimeFactory = dateTimeFactory;
		}

		/// <summary>
		/// Writes through the indexer, so a header with the same name that is already present is
		/// replaced rather than causing a duplicate-key exception.
		/// </summary>
		public void AddHeaders(Dictionary<string, string> headerDictionary)
		{
			headerDictionary[AUTH_TOKEN_HEADER_NAME] = AuthTokenProvider.GetCurrentAuthToken();
			headerDictionary[USER_ID_HEADER_NAME] = AuthedIdentityProvider.GetIdentity();
			headerDictionary[CLIENT_ID_HEADER_NAME] = GetCurrentClientId();
			headerDictionary[X_PVZH_UTC] = GetCurrentUtcTimeInMillisecondsAsString();
		}

		/// <summary>
		/// Reads the clock through DateTimeFactory, so the stamp follows whatever time that factory
		/// supplies. The converted number is then formatted with ToString.
		/// </summary>
		private string GetCurrentUtcTimeInMillisecondsAsString()
		{
			return DateTimeUtils.ToEpochTimeMillisInt64(DateTimeFactory.UtcNow()).ToString();
		}

		private static double RemoveTicks(double milliseconds)
		{
			return Math.Floor(milliseconds);
		}

		/// <summary>
		/// Matches the platform string exactly and case-sensitively. Any other value falls back to
		/// the iOS client id, for example "android" or null, because a null switch value matches no
		/// case.
		/// </summary>
		private string GetCurrentClientId()
		{
			var platform = PlatformProvider.GetCurrentPlatformString();
			switch (platform)
			{
				case ANDROID_PLATFORM_STRING:
					return ANDROID_CLIENT_ID;
				case IOS_PLATFORM_STRING:
					return IOS_CLIENT_ID;
				case WINDOWS_PLATFORM_STRING:
					return WINDOWS_CLIENT_ID;
			}
			return IOS_CLIENT_ID;
		}
	}
}
