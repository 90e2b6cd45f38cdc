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
			bool flag = IxlaRiaWrapper.FriendsCachedInformation.InfoMap.TryGetValue(this.Friend.PersonaId, out friendCachedInformation);
			if (!flag)
			{
				FriendCachedInformation friendCachedInformation2 = new FriendCachedInformation(this.Friend.IsCoppaCompliant);
				IxlaRiaWrapper.FriendsCachedInformation.InfoMap.Add(this.Friend.PersonaId, friendCachedInformation2);
				if (this.Friend.IsCoppaCompliant)
				{
					this.SocialFriendInfoCacheChangedSignal.Dispatch(this.Friend.PersonaId, friendCachedInformation2);
				}
			}
			else if (flag && !friendCachedInformation.IsCoppaCompliant && this.Friend.IsCoppaCompliant)
			{
				FriendCachedInformation friendCachedInformation3 = new FriendCachedInformation(this.Friend.IsCoppaCompliant);
				IxlaRiaWrapper.FriendsCachedInformation.InfoMap[this.Friend.PersonaId] = friendCachedInformation3;
				this.SocialFriendInfoCacheChangedSignal.Dispatch(this.Friend.PersonaId, friendCachedInformation3);
			}
		}
	}
}
