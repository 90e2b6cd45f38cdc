/*
 * Records one injected friend's COPPA compliance in the wrapper's shared per-persona cache,
 * creating or upgrading that entry and signalling listeners when a compliant one is stored.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class FriendInfoCacheUpdateFriendInfoCommand : Command
	{
		[Inject]
		public SocialFriendInfoCacheChangedSignal SocialFriendInfoCacheChangedSignal
		{
			get;
			set;
		}
		[Inject]
		public FriendRecord Friend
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
		/// <summary>
		/// Entries are only added, or replaced when they move from non-compliant to compliant; a
		/// compliant entry is never downgraded. The changed signal fires only for compliant
		/// entries.
		/// </summary>
		public override void Execute()
		{
			FriendCachedInformation friendCachedInformation;
			// TryGetValue guards the Add below, which would throw on a persona id already in the
			// map.
			bool isCached = IxlaRiaWrapper.FriendsCachedInformation.InfoMap.TryGetValue(this.Friend.PersonaId, out friendCachedInformation);
			if (!isCached)
			{
				FriendCachedInformation newInformation = new FriendCachedInformation(this.Friend.IsCoppaCompliant);
				IxlaRiaWrapper.FriendsCachedInformation.InfoMap.Add(this.Friend.PersonaId, newInformation);
				// A new non-compliant entry is stored silently, so a later compliant update for
				// this persona still signals.
				if (this.Friend.IsCoppaCompliant)
				{
					this.SocialFriendInfoCacheChangedSignal.Dispatch(this.Friend.PersonaId, newInformation);
				}
			}
			else if (isCached && !friendCachedInformation.IsCoppaCompliant && this.Friend.IsCoppaCompliant)
			{
				FriendCachedInformation newInformation = new FriendCachedInformation(this.Friend.IsCoppaCompliant);
				// The entry is replaced by a new object rather than changed in place, and
				// listeners receive that new object.
				IxlaRiaWrapper.FriendsCachedInformation.InfoMap[this.Friend.PersonaId] = newInformation;
				this.SocialFriendInfoCacheChangedSignal.Dispatch(this.Friend.PersonaId, newInformation);
			}
		}
	}
}
