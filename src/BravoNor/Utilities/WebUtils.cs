/*
 * Opens the given URL by passing it straight to Unity's Application.OpenURL.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
	public static class WebUtils
	{
		public static void OpenURL(string url)
		{
			UnityEngine.Application.OpenURL(url);
		}
	}
}
