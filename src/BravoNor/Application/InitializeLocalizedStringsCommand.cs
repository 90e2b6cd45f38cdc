/*
 * Reloads the default localization mapper. When cheats are enabled, it also loads English into the
 * separate mapper bound under the EnglishCheatsOnly name.
 */
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class InitializeLocalizedStringsCommand : TimedCommand
	{
		public InitializeLocalizedStringsCommand() {}

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public DefineReader DefineReader { private get; set; }

		/// <summary>
		/// The name selects the named mapper binding, a singleton distinct from the unnamed
		/// default.
		/// </summary>
		[Inject(LocalizationMapperType.EnglishCheatsOnly)]
		public LocalizationMapper EnglishLocalizationMapper { private get; set; }

		override protected void OnExecute()
		{
			LocalizationMapper.Reload();

			if (this.DefineReader.IsCheatsEnabled())
			{
				EnglishLocalizationMapper.LoadSpecificLanguage("en");
			}
		}
	}
}
