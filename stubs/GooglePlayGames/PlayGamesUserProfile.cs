// Stands in for the Google Play Games plugin's user types (GooglePlayGames.PlayGamesUserProfile and
// PlayGamesLocalUser). A plain stand-in for the sign-in service: the local user is nobody until a
// sign-in happens, and the stand-in signs nobody in of its own accord.
namespace GooglePlayGames
{
	public class PlayGamesUserProfile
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
	}

	public class PlayGamesLocalUser : PlayGamesUserProfile
	{
		public PlayGamesLocalUser() : base(string.Empty, string.Empty, string.Empty)
		{
		}

		public bool authenticated
		{
			get { return false; }
		}
	}
}
