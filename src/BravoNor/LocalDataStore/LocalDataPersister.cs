/*
 * Supplies "Local" as the file name under which the identity-based persister base stores
 * LocalData.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.LocalDataStore
{
	public class LocalDataPersister : AbstractIdentityBasedPersister<LocalData>
	{
		protected override string GetFileName()
		{
		    return "Local";
		}
	}
}
