/*
 * Defines standard presence status ids and localization keys, and a UserPresence record of flags,
 * a status id and a message key. Static factories build the default entries that UserPresenceMap
 * starts with, pairing each status id with its localization key.
 */
using UnityEngine;

namespace IxlaRia
{
	public class UserPresenceStandardLocalizationKeys
	{
		public static readonly string Unknown = "UNKNOWN";
		public static readonly string Offline = "FRIEND_PRESENCE_OFFLINE";
		public static readonly string Online = "FRIEND_PRESENCE_ONLINE";
		public static readonly string Busy = "FRIEND_PRESENCE_BUSY";
	}


	public class UserPresenceStandardStatusID
	{
		public static readonly string Unknown = "UNKNOWN";
		public static readonly string Offline = "OFFLINE";
		public static readonly string Online = "ONLINE";
		public static readonly string Busy = "BUSY";
	}


	public class UserPresence
	{
		public bool			Challengeable;
		public bool			CanChatToast;
		public bool			IsOnline;
		public string		StatusID;
		public string 		LocalizedStatusMessage;

		public UserPresence()
		{
		}

		public override string ToString()
		{
			// For example, the Online default prints ONLINE : Online [True] Challenge [True]
			// CanChatToast [True], followed by a line ending Localized [FRIEND_PRESENCE_ONLINE].
			return string.Format( "{0} : Online [{1}] Challenge [{2}] CanChatToast [{3}]\n \\__ Localized [{4}]", StatusID, IsOnline, Challengeable, CanChatToast, LocalizedStatusMessage );
		}
		
		public static UserPresence CreateDefault_Unknown()
		{
			// Here StatusID comes from the localization key table, though its text matches the
			// Unknown status id. LocalizedStatusMessage stays null and IsOnline is true.
			return new UserPresence()
			{
				CanChatToast 			= false,
				Challengeable 			= false,
				IsOnline				= true,
				StatusID 				= UserPresenceStandardLocalizationKeys.Unknown
			};
		}
		
		public static UserPresence CreateDefault_Offline()
		{
			return new UserPresence()
			{
				CanChatToast 			= false,
				Challengeable 			= false,
				IsOnline				= false,
				StatusID 				= UserPresenceStandardStatusID.Offline,
				LocalizedStatusMessage 	= UserPresenceStandardLocalizationKeys.Offline,
			};
		}
		
		public static UserPresence CreateDefault_Online()
		{
			return new UserPresence()
			{
				CanChatToast 			= true,
				Challengeable 			= true,
				IsOnline				= true,
				StatusID 				= UserPresenceStandardStatusID.Online,
				LocalizedStatusMessage 	= UserPresenceStandardLocalizationKeys.Online
			};
		}
		
		public static UserPresence CreateDefault_Busy()
		{
			return new UserPresence()
			{
				CanChatToast 			= false,
				Challengeable 			= false,
				IsOnline				= true,
				StatusID 				= UserPresenceStandardStatusID.Busy,
				LocalizedStatusMessage 	= UserPresenceStandardLocalizationKeys.Busy
			};
		}
	}
}
