/*
 * Reads Unity's fullscreen flag and screen pixel size again on every property access.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class UnityScreenPropertiesProvider : IScreenPropertiesProvider
	{
		public bool IsFullScreen => Screen.fullScreen;

		public int ScreenWidth => Screen.width;

		public int ScreenHeight => Screen.height;
	}
}
