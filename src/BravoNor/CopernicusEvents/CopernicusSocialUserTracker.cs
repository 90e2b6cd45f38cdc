/*
 * Collects three social user values that arrive in separate calls and dispatches them together as
 * one CopernicusSocialUserEvent. Each AddUserDataAndDispatch call stores or overwrites one value
 * and then checks that every key in RequiredDataTypes is present. Once all three are present, the
 * values are converted into the event, the dictionary is cleared and the event is sent through the
 * injected signal.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusSocialUserEvent
    {
        public string FbId;

        public int FbFriends;

        public int InGameFriends;
    }
	
	public class CopernicusSocialUserTracker
	{
		private readonly Dictionary<string, object> UserDataDict = new Dictionary<string, object>();
		/// <summary>
		/// Callers must use these exact key strings. SendCopernicusEvent reads them by index, so
		/// their order decides which field receives which value.
		/// </summary>
		private readonly string[] RequiredDataTypes = { "FBID", "FBFriends", "InGameFriends" };

		[Inject]
		public SendCopernicusSocialUserSignal SendCopernicusSocialUserSignal { private get; set; }

		public void AddUserDataAndDispatch(string userDataType, object userDataValue)
		{
			if (!UserDataDict.ContainsKey(userDataType))
			{
				UserDataDict.Add(userDataType, userDataValue);
			}
			else
			{
				UserDataDict[userDataType] = userDataValue;
			}

			if (IsReadyForDispatch())
			{
				SendCopernicusEvent();
			}
		}

		private void SendCopernicusEvent()
		{
		    var copernicusEvent = new CopernicusSocialUserEvent
		    {
		        FbId = UserDataDict[RequiredDataTypes[0]].ToString(),
		        FbFriends = Convert.ToInt32(UserDataDict[RequiredDataTypes[1]]),
		        InGameFriends = Convert.ToInt32(UserDataDict[RequiredDataTypes[2]])
		    };

		    // Clearing before dispatch means the next event needs all three values supplied again,
		    // even if only one has changed.
		    UserDataDict.Clear();

            SendCopernicusSocialUserSignal.Dispatch(copernicusEvent);
        }

		private bool IsReadyForDispatch()
		{
			bool hasAllEntries = true;

			foreach (var requiredType in RequiredDataTypes)
			{
				hasAllEntries &= UserDataDict.ContainsKey(requiredType);
			}

			return hasAllEntries;
		}
	}
}
