using System.Globalization;

namespace BravoNor.Common
{
	/// <summary>
	/// Call UpdateLocale before the getters, so that they reflect the device's current locale.
	/// </summary>
	public interface LocaleProvider
	{
		/// <summary>
		/// Determines the Device's Locale
		/// </summary>
		void UpdateLocale();

		/// <summary>
		/// Grabs the Device Locale's Country Code
		/// </summary>
		/// <returns> The device locale's country code</returns>
		string GetCountryCode();

		/// <summary>
		/// Grabs the Device Locale's Language Code
		/// </summary>
		/// <returns>The Device Locale's Language Code</returns>
		string GetLanguageCode();

		/// <summary>
		/// Grabs the Device's full localecode
		/// Example: "en-US"
		/// </summary>
		/// <returns>The Device's entire locale code.</returns>
		string GetLocaleCode();

		/// <summary>
		/// Returns a .Net CultureInfo object for the device
		/// </summary>
		/// <returns>A Culture Info object for the device</returns>
		CultureInfo GetCultureInfo();
	}
}
