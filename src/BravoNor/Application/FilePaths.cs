/*
 * Builds file-system and asset paths in one place. Init runs after injection and resolves the
 * internal and external storage roots from the Android activity's files directories. Whenever that
 * JNI lookup fails it falls back to Unity's persistentDataPath, and it then points
 * PersistentDataPath at the internal root. The store catalog lives under that root. Localized
 * string files, data assets and asset bundle paths are built from Unity's streaming-assets, data
 * and temporary-cache paths, the working directory, or a language code from the injected
 * corrector. Most getters are virtual so a subclass can redirect them.
 */
using Channels = BravoNor.Engine.LogChannels;
using System;
using System.IO;
using UnityEngine;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Application
{
    public class FilePaths
    {
        public const string ASSET_BUNDLE_FILE_EXTENSION = ".ab";

		public const string STORE_CATALOG_FILE = "Catalog.json";
		public const string STORE_FOLDER = "store";

		private const string CURRENT_ACTIVITY_CLASS = "com.unity3d.player.UnityPlayer";
		
		#region Factory Methods
		/// <summary>
		/// Builds an instance outside injection with only the language-code corrector set.
		/// ChannelLogger stays unset and Init is not called, so the storage path properties remain
		/// null until Init runs.
		/// </summary>
		public static FilePaths GetInstance(LocaleProvider localeProvider)
		{
			return new FilePaths
			{
				LanguageCodeCorrector = new LanguageCodeCorrector{ LocaleProvider = localeProvider },
			};
		}
		#endregion  // Factory Methods

		#region Injected Properties
		[Inject]
		public ILanguageCodeCorrector LanguageCodeCorrector { private get; set; }
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
		#endregion  // Injected Properties

		#region Properties
		/// <summary>
		/// Holds the same value as InternalDataPath once Init has run; the store catalog path is
		/// built from it.
		/// </summary>
		public virtual string PersistentDataPath { get; private set; }

		/// <summary>
		/// Path to file storage location within development sandbox (inaccessible by user).
		/// </summary>
		public virtual string InternalDataPath { get; private set; }

		/// <summary>
		/// Path to file storage location in public space (can be taken by user)
		/// </summary>
		public virtual string ExternalDataPath { get; private set; }
		#endregion  // Properties

		/// <summary>
		/// Runs after injection because the Android lookups log through ChannelLogger. The external
		/// root is resolved, but PersistentDataPath takes only the internal one.
		/// </summary>
		[PostConstruct]
		public void Init()
		{
			InternalDataPath = DetermineInternalDataPath();

			ExternalDataPath = DetermineExternalDataPath();

			PersistentDataPath = InternalDataPath;
		}

		/// <summary>
		/// Uses Unity's persistentDataPath directly, not the PersistentDataPath property, so on
		/// Android it can differ from the store root.
		/// </summary>
		public virtual string GetHistoryLoggingPath()
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, "timelogs");
		}

		private string GetStoredCatalogFolder()
		{
			return Path.Combine(PersistentDataPath, STORE_FOLDER);
		}

		public virtual string GetStoredCatalogPath()
		{
			return Path.Combine(GetStoredCatalogFolder(), STORE_CATALOG_FILE);
		}

		public virtual string GetPackDataPath()
		{
			return "DataAssets/Store/PackData";
		}

		public virtual string GetPackArtMapPath()
		{
			return "DataAssets/Store/PackArtMap";
		}

		public virtual string GetDataAssetManifestPath()
		{
			return string.Format("{0}/DataAssetList.json", UnityEngine.Application.streamingAssetsPath);
		}

        /// <summary>
        /// Path.Combine returns relativePath unchanged when it is rooted, so an absolute path
        /// bypasses the DataAssets base.
        /// </summary>
        public virtual string GetDataAssetOriginPath(string relativePath)
        {
			string originBasePath = Path.Combine(UnityEngine.Application.streamingAssetsPath, "DataAssets");

            return Path.Combine(originBasePath, relativePath);
        }

        /// <summary>
        /// The caller supplies the extension, and the parts are joined with '/' rather than
        /// Path.Combine, e.g. "a/b.json" becomes "{temporaryCachePath}/a/b.json".
        /// </summary>
        public virtual string GetDataAssetCachePath(string relativePathWithExtension)
        {
            return string.Format("{0}/{1}", UnityEngine.Application.temporaryCachePath, relativePathWithExtension);
        }

		private string GetLocalizedFolderPath(string basePath)
		{
			return GetLocalizedFolderPath(basePath, LanguageCodeCorrector.GetCorrectedLanguageCode());
		}

		/// <summary>
		/// Example: base "DataAssets" with code "fr" gives "DataAssets/Locale/fr".
		/// </summary>
		private string GetLocalizedFolderPath(string basePath, string languageCode)
		{
			return string.Format("{0}/Locale/{1}", basePath, languageCode);
		}

		private string GetLocalizedStringFilePath(string basePath)
		{
			return GetLocalizedFolderPath(basePath) + "/LocalizedStrings.csv";
		}

		/// <summary>
		/// Without an argument the language code comes from LanguageCodeCorrector, giving e.g.
		/// "DataAssets/Locale/fr/LocalizedStrings", which has no file extension.
		/// </summary>
		public virtual string GetLocalizedStringAssetPath()
		{
			return GetLocalizedFolderPath("DataAssets") + "/LocalizedStrings";
		}

		public virtual string GetLocalizedStringAssetPath(string languageCode)
		{
			return GetLocalizedFolderPath("DataAssets", languageCode) + "/LocalizedStrings";
		}

		/// <summary>
		/// Points at the CSV inside the project's Ship/DataAssets folder:
		/// "{dataPath}/Ship/DataAssets/Locale/{code}/LocalizedStrings.csv".
		/// </summary>
		public virtual string GetLocalizedStringDataPath()
		{
			return GetLocalizedStringFilePath(UnityEngine.Application.dataPath + "/Ship/DataAssets");
		}

		public virtual string GetLocalizedStringDataCachePath()
		{
			return GetLocalizedStringFilePath(UnityEngine.Application.temporaryCachePath);
		}

		public virtual string GetLocalizedStringFolderCachePath()
		{
			return GetLocalizedFolderPath(UnityEngine.Application.temporaryCachePath);
		}

		/// <summary>
		/// Relative to the process working directory, not to any Unity data path.
		/// </summary>
		public virtual string GetRootAssetBundlesPath()
		{
			return Path.Combine(Directory.GetCurrentDirectory(), "assetbundles");
		}

		/// <summary>
		/// The platform name is lower-cased invariantly, so "Android" and "ANDROID" map to the same
		/// folder.
		/// </summary>
		public virtual string GetRootAssetBundlesPathForPlatform(string platform)
		{
			return Path.Combine(GetRootAssetBundlesPath(), platform.ToLowerInvariant());
		}

		public virtual string GetBoardAssetBundlesPathForPlatform(string buildPlatform)
		{
			return GetRootAssetBundlesPathForPlatform(buildPlatform) + "/boards";
		}

		/// <summary>
		/// Example: scene "Arena" on "Android" gives "{cwd}/assetbundles/android/boards/arena.ab".
		/// The scene name is lower-cased with the current culture.
		/// </summary>
		public virtual string GetBoardAssetBundlePath(string sceneName, string buildPlatform)
		{
			string bundlePath = GetBoardAssetBundlesPathForPlatform(buildPlatform) + "/" + sceneName.ToLower() + FilePaths.ASSET_BUNDLE_FILE_EXTENSION;

			return bundlePath;
		}

		/// <summary>
		/// Strips the platform root, so ".../assetbundles/android/boards/arena.ab" becomes
		/// "boards/arena.ab".
		/// </summary>
		public virtual string GetRelativeAssetBundleName(string assetBundlePath, string platformString)
		{
			string basePath = GetRootAssetBundlesPathForPlatform(platformString) + "/";

			return GetPathRelativeTo(assetBundlePath, basePath);
		}

		/// <summary>
		/// Both arguments must be absolute paths, because new Uri throws UriFormatException on
		/// relative ones. The result is an escaped URI string using '/', so a space appears as %20.
		/// </summary>
		public virtual string GetPathRelativeTo(string path, string relativeToPath)
		{
			Uri pathUri = new Uri(path);
			// Trailing slashes are trimmed and a single '/' is appended so the base is always
			// treated as a folder. Without it, MakeRelativeUri would resolve against the parent
			// folder.
			Uri pathResolverUri = new Uri(relativeToPath.TrimEnd("\\/".ToCharArray()) + "/");
			string relativePath = pathResolverUri.MakeRelativeUri(pathUri).ToString();

			return relativePath;
		}

		/// <summary>
		/// Version 3 gives "{ManifestVersionDir}/UnityABVersion_3", and the cache path below adds
		/// "AssetPathsManifest" under it.
		/// </summary>
		public virtual string GetAssetBundlePathsManifestLocalCacheFolder(int version)
		{
			string manifestFileName = string.Format("UnityABVersion_{0}", version);
			string manifestFilePath = Path.Combine(AssetBundleManifestVersionPathsProvider.ManifestVersionDir, manifestFileName);

			return manifestFilePath;
		}

		public virtual string GetAssetBundlePathsManifestLocalCachePath(int version)
		{
			string manifestFilePath = GetAssetBundlePathsManifestLocalCacheFolder(version);
			manifestFilePath = Path.Combine(manifestFilePath, "AssetPathsManifest");

			return manifestFilePath;
		}

        /// <summary>
        /// A null from the Android lookup, including on any JNI failure, falls back to Unity's
        /// persistentDataPath.
        /// </summary>
        private string DetermineInternalDataPath()
        {
			return GetAndroidContextInternalFilesDir() ?? UnityEngine.Application.persistentDataPath;
        }

		private string DetermineExternalDataPath()
		{
			return GetAndroidContextExternalFilesDir() ?? UnityEngine.Application.persistentDataPath;
		}

		/// <summary>
		/// Any exception, including a null activity or directory, is logged and leaves the result
		/// null so the caller falls back.
		/// </summary>
		private string GetAndroidContextExternalFilesDir()
		{
			string externalFilesPath = null;

			try
			{
				using (AndroidJavaClass jc = new AndroidJavaClass(CURRENT_ACTIVITY_CLASS))
				{
					using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						if(currentActivity == null)
						{
							throw new Exception(string.Format("Unable to get currentActivity for {0}", CURRENT_ACTIVITY_CLASS));
						}

						// A null type argument asks Android for the root of the app's external
						// files directory; Android returns null when external storage is
						// unavailable.
						AndroidJavaObject externalFilesDirectoryFile = currentActivity.Call<AndroidJavaObject>("getExternalFilesDir", null);
						if(externalFilesDirectoryFile == null)
						{
							throw new Exception(string.Format("Unable to get externalFilesDir for {0}", CURRENT_ACTIVITY_CLASS));
						}

						externalFilesPath = externalFilesDirectoryFile.Call<string>("getAbsolutePath");
					}
				}
			}
			catch (Exception e)
			{
				ChannelLogger.LogError(LogChannels.PERSISTENCE, string.Format("Error fetching native Android external storage dir: {0}", e));
			}

			ChannelLogger.LogVerbose(LogChannels.PERSISTENCE, string.Format("GetAndroidContextExternalFilesDir end, with path:{0}", externalFilesPath));

			return externalFilesPath;
		}

		/// <summary>
		/// Diagnostic only: logs the external storage state reported by android.os.Environment
		/// between start and end markers, all at error level, and swallows any failure.
		/// </summary>
		public void LogExternalStorageInfo()
		{
			ChannelLogger.LogError(LogChannels.PERSISTENCE, "LogExternalStorageInfo start");

			try
			{
				using (AndroidJavaClass environmentClass = new AndroidJavaClass("android.os.Environment"))
				{
					string storageState = environmentClass.CallStatic<string>("getExternalStorageState");

					ChannelLogger.LogError(LogChannels.PERSISTENCE, string.Format("getExternalStorageState:{0}", storageState));
				}
			}
			catch (Exception e)
			{
				ChannelLogger.LogError(LogChannels.PERSISTENCE, string.Format("Error fetching native Android external storage state: {0}", e));
			}
			ChannelLogger.LogError(LogChannels.PERSISTENCE, "LogExternalStorageInfo end");
		}

		/// <summary>
		/// Follows the same pattern as the external lookup but calls getFilesDir, the app's private
		/// internal storage, and logs no verbose trace of the result.
		/// </summary>
		private string GetAndroidContextInternalFilesDir()
		{
			string internalFilesPath = null;

			try
			{
				using (AndroidJavaClass jc = new AndroidJavaClass(CURRENT_ACTIVITY_CLASS))
				{
					using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						if(currentActivity == null)
						{
							throw new Exception(string.Format("Unable to get currentActivity for {0}", CURRENT_ACTIVITY_CLASS));
						}

						AndroidJavaObject internalFilesDirectoryFile = currentActivity.Call<AndroidJavaObject>("getFilesDir");
						if(internalFilesDirectoryFile == null)
						{
							throw new Exception(string.Format("Unable to get filesDir for {0}", CURRENT_ACTIVITY_CLASS));
						}

						internalFilesPath = internalFilesDirectoryFile.Call<string>("getAbsolutePath");
					}
				}
			}
			catch (Exception e)
			{
				ChannelLogger.LogError(LogChannels.PERSISTENCE, string.Format("Error fetching native Android internal storage dir: {0}", e));
			}

			return internalFilesPath;
		}
    }
}
