using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Carrot;
using UnityEngine;

namespace IxlaRia
{
    /// <summary>
    /// Collects presence messages in a dev log panel. Entries are kept only in debug builds.
    /// </summary>
    [UnityEngine.AddComponentMenu( "IxlaRia/Presence Log Wrapper" )]
	public class PresenceLog : SingletonMonoBehaviour< PresenceLog >
	{
		public CarrotSingleLogData Data = new CarrotSingleLogData();

		public void Start()
		{
			Data.Name = "Presence Log";
			Data.Attach();
		}

        protected override void OnDestroy()
		{
			Data.Detach();
		}
		/// <summary>
		/// In non-debug builds the text is discarded, so nothing important should rely on this log.
		/// </summary>
		public void Add( string text )
		{
			// If this needs to show up in production for non-dev-menu purposes,
			// the other callers should log to their own respective logs instead.
			if ( UnityEngine.Debug.isDebugBuild )
			{
				Data.Add( text, CarrotLogVerbosity.Info );
			}
		}
		/// <summary>
		/// Does nothing when no instance exists in the scene.
		/// </summary>
		public static void Log( string message )
		{
			if ( PresenceLog.Exists )
			{
				PresenceLog.Instance.Add( message );
			}
		}
	}
}
