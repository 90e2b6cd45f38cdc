/*
 * Answers build and platform questions for the app. Every method here returns a fixed value, so
 * the base reader reports an Android, non-editor, non-debug build with all feature flags off. Each
 * method is virtual, so a subclass can change any answer.
 */
namespace BravoNor.Application
{
	public class DefineReader
	{	
		private static DefineReader Instance;
		
		public DefineReader() {}

		/// <summary>
		/// includeEditor is ignored by these base versions.
		/// </summary>
		public virtual bool IsAndroid(bool includeEditor = false) { return true; }

		public virtual bool IsIOS(bool includeEditor = false) { return false; }

		public virtual bool IsWindows(bool includeEditor = false) { return false; }

		public virtual bool IsCheatsEnabled() { return false; }

		public virtual bool IsPerfTrackingEnabled() { return false; }

		public virtual bool IsTimeTrackingEnabled() { return false; }

		public virtual bool IsDebug() { return false; }

		public virtual bool IsEditor() { return false; }

		public static DefineReader GetInstance()
		{
			// The instance is created on the first call and reused by every later call.
			return Instance ?? (Instance = new DefineReader());
		}

		public virtual bool IsProfiling()
		{
			return false;
		}

		public virtual bool IsEnvironmentDev()
		{
			return false;
		}

		public virtual bool IsEnvironmentTest()
		{
			return false;
		}

		public virtual bool IsAutomationEnvironment()
		{
			return false;
		}
	}
}
