/*
 * Error contract exposing a code, reason and domain; GetCause returns another HeroesNimbleError,
 * so errors can form a chain.
 */
namespace BravoNor.Application
{
	public interface HeroesNimbleError
	{
		bool IsNull();
		int GetCode();
		string GetReason();
		HeroesNimbleError GetCause();
		string GetDomain();
	}
}
