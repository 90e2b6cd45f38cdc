/*
 * Merges newly fetched friend info into the wrapper's InfoMap. New keys are always added. An
 * existing entry is replaced only when the new value is COPPA compliant; otherwise the old entry
 * stays.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class OnFriendsCachedInformationFetchedCommand : Command
	{
		[Inject]
		public Dictionary<string, FriendCachedInformation> CachedInformation
		{
			get;
			set;
		}
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper
		{
			get;
			set;
		}
		public override void Execute()
		{
			foreach (KeyValuePair<string, FriendCachedInformation> current in this.CachedInformation)
			{
				if (!IxlaRiaWrapper.FriendsCachedInformation.InfoMap.ContainsKey(current.Key))
				{
					IxlaRiaWrapper.FriendsCachedInformation.InfoMap.Add(current.Key, current.Value);
				}
				else if (IxlaRiaWrapper.FriendsCachedInformation.InfoMap.ContainsKey(current.Key) && current.Value.IsCoppaCompliant)
				{
					IxlaRiaWrapper.FriendsCachedInformation.InfoMap[current.Key] = current.Value;
				}
			}
		}
	}
}
