/*
 * Percent-encodes spaces in a URL string and leaves every other character unchanged.
 */
using strange.extensions.injector.api;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Common
{
	public static class AssetBundleHelper
	{
		public static string EscapeUrl(string url)
		{
			return url.Replace(" ", "%20");
		}
	}
}
