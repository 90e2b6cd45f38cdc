/*
 * Names the file holding the full User, apart from delta and sync.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	public class UserPersister : AbstractIdentityBasedPersister<User>
	{
		protected override string GetFileName()
		{
			return "User";
		}
	}
}
