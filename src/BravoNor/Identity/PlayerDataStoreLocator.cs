namespace BravoNor.Identity
{
	/// <summary>
	/// Each identity keeps its player files in a folder of its own under the persistent data path; the
	/// path starts with a separator, as the persister appends it to that path as it is.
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
			return "/Players/" + IdentityProvider.GetIdentity() + "/";
		}
	}
}
