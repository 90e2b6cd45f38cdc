/*
 * Reports whether a social account is connected and returns its id.
 */
namespace BravoNor.Common
{
	public interface FacebookInfoProvider
	{
		bool IsFacebookConnected();
		string GetFacebookId();
	}
}
