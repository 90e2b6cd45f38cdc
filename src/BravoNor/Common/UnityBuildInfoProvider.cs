/*
 * Reports the build version from CurrentBundleVersion and logs it with the environment once
 * injection completes. GetBuildEnvironment returns Live unconditionally, so IsLiveEnvironment is
 * always true.
 */
using System;
using BravoNor.Engine;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Common
{
	public class UnityBuildInfoProvider : BuildInfoProvider
	{
		public UnityBuildInfoProvider ()
		{
		}
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[PostConstruct]
		public void Init() {

			ChannelLogger.LogDebug("NET", String.Format("Build: {0} Environment: {1}", GetBuildVersion(), GetBuildEnvironment()));
		}

		public string GetBuildVersion()
		{
			
			return CurrentBundleVersion.Version;
		}
		
		public bool IsLiveEnvironment()
		{ 
			return GetBuildEnvironment() == BuildEnvironment.Live;
		}
		
		public BuildEnvironment GetBuildEnvironment()
		{
			return BuildEnvironment.Live;
			
		}
	}
}
