/*
 * Carries a user's presence payload. It is built from a loose key/value map using the ID
 * constants, or written and read as indented JSON whose names follow the C# field names rather
 * than those constants. Missing map keys fall back to the Unknown state, false, the unknown
 * version and null.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using IxlaRia;

namespace IxlaRia
{
	public class UserPresenceMessageID
	{
		public static readonly string STATE					= "STATE";
		public static readonly string ISCOPPACOMPLIANT 		= "IS_COPPA_COMPLIANT";
		public static readonly string IXLARIAVERSION 		= "IXLARIA_VERSION";
		public static readonly string CUSTOMGAMEMETA 		= "CUSTOM_GAME_META";
	}

	[System.Serializable]
	public class UserPresenceMessage
	{
		public string 				State;
		public bool 				IsCoppaCompliant;
		public string 				IxlaRiaVersion;
		public string				GameCustom;

		/// <summary>
		/// A null map leaves every field at its default. A value of the wrong type makes its cast
		/// throw InvalidCastException.
		/// </summary>
		public UserPresenceMessage( Dictionary<string, object> dataMap )
		{
			if( dataMap != null )
			{
				State = dataMap.ContainsKey(UserPresenceMessageID.STATE) ? ((string) dataMap[UserPresenceMessageID.STATE]) : UserPresenceStandardStatusID.Unknown;
				IsCoppaCompliant = dataMap.ContainsKey (UserPresenceMessageID.ISCOPPACOMPLIANT) ? ((bool)dataMap [UserPresenceMessageID.ISCOPPACOMPLIANT]) : false;
				IxlaRiaVersion = dataMap.ContainsKey (UserPresenceMessageID.IXLARIAVERSION) ? ((string)dataMap [UserPresenceMessageID.IXLARIAVERSION]) : IxlaRiaConfig.UnknownVersion.ToString ();
				GameCustom = dataMap.ContainsKey (UserPresenceMessageID.CUSTOMGAMEMETA) ? ((string)dataMap [UserPresenceMessageID.CUSTOMGAMEMETA]) : null;
			}
		}

		public string Serialize()
		{
			return UnityEngine.JsonUtility.ToJson (this, true);
		}

		public static UserPresenceMessage Deserialize(string json)
		{
			UserPresenceMessage presenceMsg = UnityEngine.JsonUtility.FromJson<UserPresenceMessage> (json);
			// JSON without a version gets the unknown-version text, matching the map constructor's
			// fallback.
			if (presenceMsg.IxlaRiaVersion == null) 
			{
				presenceMsg.IxlaRiaVersion = IxlaRiaConfig.UnknownVersion.ToString ();
			}
			return presenceMsg;
		}
	}
}
