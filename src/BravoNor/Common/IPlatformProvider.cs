/*
 * Extends PlatformProvider with a platform string for any struct value and an asset bundle folder
 * name.
 */
using BravoNor.Multiplayer.Config;
using System;

namespace BravoNor.Common
{
    public interface IPlatformProvider : PlatformProvider
    {
		//Copernicus Platform String
        string GetPlatformString<T>(T platform) where T : struct;
        string GetPlatformAssetBundleFolder();
    }
}
