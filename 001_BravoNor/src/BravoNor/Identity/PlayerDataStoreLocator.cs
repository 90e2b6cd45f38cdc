namespace BravoNor.Identity
{
	/// <summary>
	/// Each identity keeps its player files in a folder of its own under the persistent data path.
	/// </summary>
	public class PlayerDataStoreLocator
	{
		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		/// <summary>
		/// Throws while no identity is set, as IdentityProvider.GetIdentity does.
		/// </summary>
		public virtual string GetBasePath()
		{
			return "Players/" + IdentityProvider.GetIdentity() + "/";
		}
	}
}
