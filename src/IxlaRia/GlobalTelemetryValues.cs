/*
 * Telemetry string constants: two UI-behavior event names, keys for entry source, type, subtype
 * and user friend data, and type and subtype values for profile reconciliation.
 */
using System;

namespace IxlaRia
{
	public class GlobalTelemetryValues
	{
		/// <summary>
		/// These are static readonly rather than const, so other assemblies read the current value
		/// at run time instead of compiling it in.
		/// </summary>
		public static readonly string TELEMETRY_UIBEHAVIOR_START = "UIBehavior_Start";
		public static readonly string TELEMETRY_UIBEHAVIOR_COMPLETE = "UIBehavior_Complete";
		public static readonly string TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE = "EntrySource";
		public static readonly string TELEMETRY_UIBEHAVIOR_TYPE = "Type";
		public static readonly string TELEMETRY_UIBEHAVIOR_SUBTYPE = "Subtype";
		public static readonly string TELEMETRY_USER_FBID = "User_FBID";
		public static readonly string TELEMETRY_USER_FB_FRIENDS = "User_FBFriends";
		public static readonly string TELEMETRY_USER_INGAME_FRIENDS = "User_InGameFriends";
		public static readonly string TELEMETRY_TYPE_FOR_CLICK = "ProfileReconClick";
		public static readonly string TELEMETRY_TYPE_FOR_SUBMIT = "ProfileReconConfirm";
		public static readonly string TELEMETRY_SUBTYPE_FOR_NEW_PROFILE_CHOSEN = "NewProfile";
		public static readonly string TELEMETRY_SUBTYPE_FOR_CURRENT_PROFILE_CHOSEN = "CurrentProfile";
	}
}
