/*
 * Stores the requested kind of social data in the shared config, then loads the screen for social
 * data that has not loaded.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class FetchSocialDataCommand : Command
	{
		[Inject]
		public FetchSocialDataType FetchSocialDataType
		{
			private get;
			set;
		}
		[Inject]
		public IScreenLoader ScreenLoader
		{
			get;
			set;
		}
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig
		{
			private get;
			set;
		}
		public override void Execute()
		{
			// This must be set before the screen loads, because its retry handler reads the type
			// from config.
			this.IxlaRiaConfig.TypeOfSocialDataToFetch = this.FetchSocialDataType;
			this.ScreenLoader.LoadScreenView<FetchSocialDataView>(PrefabPathConfigKey.SocialDataNotLoaded);
		}
	}
}
