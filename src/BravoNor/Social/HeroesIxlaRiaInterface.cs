using IxlaRia;
using BravoNor.Game;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Social
{
	public class HeroesIxlaRiaInterface : IxlaRiaInterface
	{
		public HeroesIxlaRiaInterface()
		{
		}

        protected override IxlaRiaInterfaceContext CreateContext()
        {
            return new HeroesIxlaRiaContext(this);
        }

		/// <summary>
		/// Config values are set after base initialization so they go to an already built context.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			SetupConfig();
		}

		private void SetupConfig()
		{
			SetConfigValue(GeneralConfigKey.NimbleAnonymousSecretKey, HeroesNimbleClientConfig.AnonymousSecret);
			SetConfigValue(GeneralConfigKey.EnableFriendsService, true);
			SetConfigValue(GeneralConfigKey.EnableMessagingService, true);
			SetConfigValue(GeneralConfigKey.EnablePresenceService, true);
			SetConfigValue(GeneralConfigKey.EnableDrateDorService, true);
		}

		/// <summary>
		/// Resolves any injected instance, not only signals; the context is expected to be an
		/// IxlaRiaContext, otherwise the cast yields null and this throws.
		/// </summary>
		public T GetSignal<T>()
		{
            return (context as IxlaRiaContext).injectionBinder.GetInstance<T>();
		}

		public List<FriendRecord> GetFriends()
		{
            FriendsDatabase friends = IxlaRiaWrapper.Instance.GetFriendsDatabase();
            return friends.FriendRecords;
		}
	}
}
