/*
 * A factory returns an environment wrapper whose age compliance can be refreshed and then read
 * back as an int.
 */
namespace BravoNor.Application
{
	public interface HeroesNimbleApplicationEnvironmentFactory
	{
		HeroesNimbleApplicationEnvironmentWrapper GetInstance();
	}

	public interface HeroesNimbleApplicationEnvironmentWrapper
	{
		void RefreshAgeCompliance();
		int GetAgeCompliance();
	}
}
