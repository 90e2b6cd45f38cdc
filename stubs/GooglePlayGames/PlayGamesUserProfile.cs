// Stands in for the Google Play Games plugin's user types (GooglePlayGames.PlayGamesUserProfile and
// PlayGamesLocalUser). A plain stand-in for the sign-in service: the local user is nobody, and the
// stand-in signs nobody in of its own accord: Authenticate answers false.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesUserProfile : IUserProfile
	{
		protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
		{
			userName = displayName;
			id = playerId;
			AvatarURL = avatarUrl;
		}

		public string userName { get; private set; }

		public string id { get; private set; }

		public string AvatarURL { get; private set; }

		public bool isFriend
		{
			get { return false; }
		}

		public UserState state
		{
			get { return UserState.Offline; }
		}

		// No picture is loaded from AvatarURL.
		public Texture2D image
		{
			get { return null; }
		}
	}

	public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
	{
		public PlayGamesLocalUser() : base(string.Empty, string.Empty, string.Empty)
		{
		}

		public bool authenticated
		{
			get { return false; }
		}

		public bool underage
		{
			get { return false; }
		}

		public IUserProfile[] friends
		{
			get { return new IUserProfile[0]; }
		}

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}

		public void Authenticate(Action<bool, string> callback)
		{
			callback(false, "Google Play Games sign-in is not available.");
		}

		public void LoadFriends(Action<bool> callback)
		{
			callback(false);
		}
	}
}
