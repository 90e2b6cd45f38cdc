namespace BravoNor.Common
{
	//This interface is to allow telemetry into the network request queue prioritization system
	public interface ThrottleOverrider
	{
		/// <summary>
		/// Overrides are keyed by throttle key. IsOverrideSet tells whether GetOverrideValue has a
		/// value to return for that key.
		/// </summary>
		void ClearAllOverrides();
		void ClearOverride(string throttleKey);
		bool IsOverrideSet(string throttleKey);
		float GetOverrideValue(string throttleKey);
		void SetOverride(string throttleKey, float value);
	}
}
