/*
 * Groups string constants for inbox handling: message format names, the keys of the title and body
 * text fields, and action type names.
 */
namespace IxlaRia
{
	public class InboxMessageFormat
	{
		public static readonly string BasicText = "TEXT";
		public static readonly string BasicAction = "ACTION";
		public static readonly string BasicClaim = "CLAIM";
	}


	public class InboxMessageFields
	{
		public static readonly string TextFieldTitle = "title";
		public static readonly string TextFieldBody = "description";
	}


	public class InboxMessageActionTypes
	{
		//Defines which actions are allowed.
		public static readonly string ActionOpenURL = "OPEN_URL";
		public static readonly string ActionDeeplink = "DEEPLINK";
		public static readonly string ActionClaimReward = "CLAIM";
	}
}
