/*
 * Initializes the localized font provider with the language names stored in the resource list
 * asset at Localization/ValidLanguages.
 */
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Application
{
	public class InitializeLocalizedFontsCommand : TimedCommand
	{
		private const string VALID_LANGAUGES_ASSET = "Localization/ValidLanguages";

		public InitializeLocalizedFontsCommand() {}

		[Inject]
		public LocalizedFontProvider LocalizedFontProvider { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		override protected void OnExecute()
		{
			LocalizedFontProvider.Init(GetValidLanguages());
		}

		private string[] GetValidLanguages()
		{
			ResourceListAsset asset = this.ResourceLoader.LoadResource<ResourceListAsset>(VALID_LANGAUGES_ASSET);
			// The names are converted to an array with ToArray before being handed to the
			// provider's Init.
			return asset.ResourceNames.ToArray();
		}
	}
}
