/*
 * Names a third User file, kept apart from the User and delta files.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	public class UserSyncPersister : AbstractIdentityBasedPersister<User>
	{
		protected override string GetFileName()
		{
			return "UserSyncInProgress";
		}
	}
}
