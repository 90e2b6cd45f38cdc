/*
 * Loads the view for secondary authenticator data not fetched, using its prefab path key; it does
 * nothing else.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class SecondaryAuthenticatorDataFetchUnsuccessfulCommand : Command
	{
		[Inject]
		public IScreenLoader ScreenLoader
		{
			get;
			set;
		}
		public override void Execute()
		{
			this.ScreenLoader.LoadScreenView<SecondaryAuthenticatorDataFetchUnsuccessfulView>(PrefabPathConfigKey.SecondaryAuthenticatorDataNotFetched);
		}
	}
}
