/*
 * Supplies the file name under which UserDeltaHolder's unsent user changes persist.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	public class UserDeltaPersister : AbstractIdentityBasedPersister<User>
	{
		protected override string GetFileName()
		{
			return "UserDelta";
		}
	}
}
