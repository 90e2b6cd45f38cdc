/*
 * View that turns shake requests into ShakeData and dispatches them on its own signal; the
 * mediator forwards that signal to the app-wide one.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
	public class ShakeScreenNotifier : View
	{
		public readonly ShakeScreenSignal ShakeScreenSignal = new ShakeScreenSignal();
		public float RumbleMagnitude = 0.05f;

		/// <summary>
		/// Soft, Medium and Hard give 0.2/0.05, 0.3/0.15 and 0.5/0.3 as time and magnitude. Any
		/// other value dispatches a ShakeData with nothing assigned.
		/// </summary>
		public void ShakeScreen(ShakeScreenType type)
		{
			ShakeData data = GetShakeData(type);
			ShakeScreenSignal.Dispatch(data);
		}

		/// <summary>
		/// Uses the caller's duration with the RumbleMagnitude field, which is 0.05 unless changed
		/// in the inspector.
		/// </summary>
		public void RumbleScreen(float time)
		{
			ShakeData data = new ShakeData { Time = time, Magnitude = RumbleMagnitude };
			ShakeScreenSignal.Dispatch(data);
		}

		private ShakeData GetShakeData(ShakeScreenType type)
		{
			ShakeData data = new ShakeData();
			switch (type)
			{
				case ShakeScreenType.Soft:
					data.Time = 0.2f;
					data.Magnitude = 0.05f;
					break;
				case ShakeScreenType.Medium:
					data.Time = 0.3f;
					data.Magnitude = 0.15f;
					break;
				case ShakeScreenType.Hard:
					data.Time = 0.5f;
					data.Magnitude = 0.3f;
					break;
			}

			return data;
		}
	}
}
