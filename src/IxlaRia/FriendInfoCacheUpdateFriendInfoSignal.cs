/*
 * Signal that carries a single FriendRecord; it declares no members of its own.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class FriendInfoCacheUpdateFriendInfoSignal : Signal<FriendRecord>
	{
	}
}
