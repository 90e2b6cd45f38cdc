/*
 * Defines the build environments and the interface that reports a build's version, its environment
 * and whether it is live.
 */
namespace BravoNor.Multiplayer.Config
{
	public enum BuildEnvironment
	{
		Dev = 0,
		Test = 1,
		Stage = 2,
		Prod = 3,
		LoadTest = 4,
		/// <summary>
		/// Values from here on continue from LoadTest's 4: Debug is 5, and so on up to PROD at 13.
		/// </summary>
		Debug,
		Beta,
		Local,
		Editor,
		Development,
		Prationalized,
		Live,
		STAGE,
		PROD,
	}

	public interface BuildInfoProvider
	{
		string GetBuildVersion();

		bool IsLiveEnvironment();

		BuildEnvironment GetBuildEnvironment();
	}
}
