/*
 * Native queries for the raw country, language and script codes and the OS language, plus virtual
 * keyboard launch and hide.
 */
namespace BravoNor.Application
{
	public interface NativePlatformBridge
	{
		string GetRawCountryCode();

		string GetRawLanguageCode();

		string GetOSLanguage();

		string GetRawLanguageScriptCode();

		void LaunchVirtualKeyboard();

		void HideVirtualKeyboard();
	}
}
