using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	/// <summary>
	/// The user changes not yet sent to the server, loaded from their file on first use.
	/// </summary>
	public class UserDeltaHolder
	{
		[Inject]
		public UserDeltaPersister UserDeltaPersister { private get; set; }

		private User UserDelta;

		public virtual User GetUserDelta()
		{
			if (UserDelta == null)
			{
				UserDelta = UserDeltaPersister.LoadOrCreate();
			}
			return UserDelta;
		}

		/// <summary>
		/// Starts an empty delta and writes it, once the changes have reached the server.
		/// </summary>
		public virtual void ClearUserDelta()
		{
			UserDelta = new User();
			Save();
		}

		public virtual void Save()
		{
			UserDeltaPersister.Write(GetUserDelta());
		}
	}
}
