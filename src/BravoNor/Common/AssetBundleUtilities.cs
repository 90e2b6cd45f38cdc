/*
 * Lays out the on-disk cache under Application.persistentDataPath and offers helpers that create
 * parent folders before writing, copy files, read JSON back into objects and build versioned
 * bundle file names. The version list of cached bundles is stored as JSON in a single versions
 * file under the bundles folder. AssetBundlePrefs exposes bundle option flags that are all fixed
 * to false.
 */
using System.IO;
using UnityEngine;

public static class AssetBundlePrefs
{
	public static bool SimulateBundles { get { return false; } }
	public static bool DisableStreamingAudioCopy { get { return false; } }
	public static bool DisableAssetBundleDownload { get { return false; } }
	public static bool DownloadAllBundlesOnLaunch { get { return false; } }
	public static bool DeployAllBundles { get { return false; } }
}

namespace BravoNor.Common
{
	public static class AssetBundleUtilities
	{
		/// <summary>
		/// Resulting tree: cache/, cache/bundles/, cache/bundles/files/, cache/bundles/staged/ and
		/// cache/abg/, with the versions file directly in cache/bundles/.
		/// </summary>
		public static readonly string CacheDir = string.Format("{0}/cache/", UnityEngine.Application.persistentDataPath);
		public static readonly string BundleCacheDir = string.Format("{0}bundles/", CacheDir);
		public static readonly string FinalBundleCacheDir = string.Format("{0}files/", BundleCacheDir);
		public static readonly string StagedBundleCacheDir = string.Format("{0}staged/", BundleCacheDir);
		public static readonly string AbgCacheDir = string.Format("{0}abg/", CacheDir);

		static readonly string VersionsFilePath = string.Format("{0}versions", BundleCacheDir);

		/// <summary>
		/// Logs every child folder of dir at error level, then recurses into each child. Each
		/// folder's direct children are listed together before any grandchildren.
		/// </summary>
		public static void PrintDirs(string dir)
		{
			Debug.LogError(string.Format("Children of {0}", dir));
			var dirs = Directory.GetDirectories(dir);
			foreach (var childDir in dirs)
			{
				Debug.LogError(childDir);
			}

			foreach (var childDir in dirs)
			{
				PrintDirs(childDir);
			}
		}

		public static void Write(string filepath, string contents)
		{
			EnsureDirectoryExists(filepath);

			File.WriteAllText(filepath, contents);
		}

		public static void WriteBytes(string filepath, byte[] contents)
		{
			EnsureDirectoryExists(filepath);

			File.WriteAllBytes(filepath, contents);
		}

		public static void CopyFile(string targetPath, string sourcePath)
		{
			EnsureDirectoryExists(targetPath);

			// Overwrites any file at targetPath; the target comes first in the argument order.
			File.Copy(sourcePath, targetPath, true);
		}

		/// <summary>
		/// Returns null when the path has no directory part, the directory is missing or the file
		/// is absent; otherwise the whole file is parsed as JSON.
		/// </summary>
		public static T Read<T>(string filepath) where T : class
		{
			var parentDir = Path.GetDirectoryName(filepath);

			if (!string.IsNullOrEmpty(parentDir) && Directory.Exists(parentDir) && File.Exists(filepath))
			{
				return JsonUtility.FromJson<T>(File.ReadAllText(filepath));
			}

			return null;
		}

		/// <summary>
		/// Takes a file path, not a folder: only its parent is created, along with any missing
		/// ancestors, and an existing folder is left as is. A bare file name has no parent, so it
		/// is logged and nothing is created.
		/// </summary>
		public static void EnsureDirectoryExists(string filepath)
		{
			var dirPath = Path.GetDirectoryName(filepath);

			if (string.IsNullOrEmpty(dirPath))
			{
				Debug.LogErrorFormat("Null directory: {0}", filepath);
				return;
			}

			Directory.CreateDirectory(dirPath);
		}

		/// <summary>
		/// Bundle "ui" at version 3 maps to &lt;persistentDataPath&gt;/cache/bundles/files/ui_3;
		/// the staging variant below differs only in the staged/ folder.
		/// </summary>
		public static string GetPathForBundle(string bundleName, int version)
		{
			return string.Format("{0}{1}_{2}", FinalBundleCacheDir, bundleName, version);
		}

		public static string GetStagingPathForBundle(string abName, int version)
		{
			return string.Format("{0}{1}_{2}", StagedBundleCacheDir, abName, version);
		}

		public static string GetBundleGroupFilename(string groupName)
		{
			return string.Format("{0}.abg", groupName);
		}

		public static string GetBundleGroupFilePath(string groupName)
		{
			// Same folder as AbgCacheDir, with GetBundleGroupFilename's "name.abg" form.
			return string.Format("{0}abg/{1}.abg", CacheDir, groupName);
		}

		public static void WriteVersionFilesPath(HeroesAssetBundleCache.CacheEntries entries)
		{
			Write(VersionsFilePath, JsonUtility.ToJson(entries));
		}

		public static HeroesAssetBundleCache.CacheEntries ReadVersionFilePath()
		{
			return Read<HeroesAssetBundleCache.CacheEntries>(VersionsFilePath);
		}
	}
}
