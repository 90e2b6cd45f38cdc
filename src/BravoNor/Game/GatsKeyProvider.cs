/*
 * Returns the AB-tested Gats key for a control id.
 */
namespace BravoNor.Game
{
	public interface GatsKeyProvider
	{
		string GetAbTestedGatsKey(string gatsControlId);
	}
}
