/*
 * Signal that carries a map from string keys to fetched friend info.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class OnFriendsCachedInformationFetchedSignal : Signal<Dictionary<string, FriendCachedInformation>>
	{
	}
}
