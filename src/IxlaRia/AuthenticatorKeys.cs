/*
 * String IDs for login providers; note that GOOGLE_PLAY's value is "GOOGLE", not the field name.
 */
namespace IxlaRia
{
	public class AuthenticatorKeys
	{
		public static readonly string UNKNOWN = "UNKNOWN";
		public static readonly string GAME_CENTER = "GAMECENTER";
		public static readonly string FACEBOOK = "FACEBOOK";
		public static readonly string GOOGLE_PLAY = "GOOGLE";
		public static readonly string DRATEDOR = "DRATEDOR";
	}
}
