/*
 * Moves saved data from the external data path to the internal one in a fixed order. It first
 * checks that external storage can be listed, then moves the PlayerData directory, then the single
 * file named by COPERNICUS_FILE_NAME, then every external root file whose name starts with
 * "Swrve_". Each item is skipped when the internal copy already exists, when the external source
 * is missing, or when both paths are equal, so existing internal data is never overwritten. Only
 * the access check is fatal; copy errors are logged and the remaining steps still run.
 */
using BravoNor.Utilities;
using System.IO;

namespace BravoNor.Application
{
	// Copies saved data from external storage into internal storage, for devices where platform permission
	// changes prevent the app from reading data it stored externally in earlier versions.
	public class MigrateExternalStorageDataCommand : HeroesCommand
	{
		private const string COPERNICUS_FILE_NAME = "copernicus_metrics_data_v1";

		[Inject] public FilePaths FilePaths { private get; set; }
		[Inject] public FileSystem FileSystem { private get; set; }

		public override void Execute()
		{
			Migrate();
		}

		private void Migrate()
		{
			Log(string.Format("External storage path: {0}", FilePaths.ExternalDataPath));
			Log(string.Format("Internal storage dir: {0}", FilePaths.InternalDataPath));
			Log(string.Format("Persistent storage dir: {0}", FilePaths.PersistentDataPath));

			// Throws on failure, so none of the migrations below run when external storage cannot
			// be listed.
			EnsureExternalStorageAccess();
			MigratePlayerData();
			MigrateCopernicusData();
			MigrateSwrveData();
		}

		private void EnsureExternalStorageAccess()
		{
			try
			{
				FileSystem.EnumerateFiles(FilePaths.ExternalDataPath);
				CommandLogger.LogDebug("PERSISTENCE", "External storage access: OK");
			}
			catch (System.Exception ex)
			{
				CommandLogger.LogError("PERSISTENCE", string.Format("Bad external storage access. Try rebooting your device. {0}", ex));
				FilePaths.LogExternalStorageInfo();

				// Marks the command failed and rethrows, so the exception leaves Execute.
				Fail();
				throw;
			}
		}

		private void MigratePlayerData()
		{
			string internalPlayerDataPath = Path.Combine(FilePaths.InternalDataPath, "PlayerData");
			bool internalPlayerDataPathPresent = this.FileSystem.DirectoryExists(internalPlayerDataPath);

			Log(string.Format("Internal player data directory found: {0}", internalPlayerDataPathPresent));

			if (internalPlayerDataPathPresent)
			{
				// NEVER overwrite internal player data that actually exists.
				Log("Internal player data already exists, not migrating.");
				return;
			}

			string externalPlayerDataPath = Path.Combine(FilePaths.ExternalDataPath, "PlayerData");
			bool externalPlayerDataPresent = FileSystem.DirectoryExists(externalPlayerDataPath);

			Log(string.Format("External player data directory found: {0}", externalPlayerDataPresent));

			if (!externalPlayerDataPresent)
			{
				// Nothing to do
				Log("External player data does not exist, not migrating.");
				return;
			}

			// When both roots are the same path, source and destination are one directory, so
			// there is nothing to move.
			if (internalPlayerDataPath.Equals(externalPlayerDataPath))
			{
				Log("Internal and external player data paths are the same, not migrating.");
				return;
			}

			DirectoryCopierImpl copier = new DirectoryCopierImpl(CommandLogger);

			try
			{
				copier.Copy(externalPlayerDataPath, internalPlayerDataPath, FileSystem);
			}
			catch (System.Exception ex)
			{
				// Caught and logged so that a failed directory copy does not stop the file
				// migrations that follow.
				CommandLogger.LogError("PERSISTENCE", string.Format("Exception while migrating player data: {0}", ex));
			}
		}

		private void MigrateCopernicusData()
		{
			this.MigrateFileFromExternalToInternalPersistentStorage(COPERNICUS_FILE_NAME);
		}

		private void MigrateFileFromExternalToInternalPersistentStorage(string fileName)
		{
			Log(string.Format("Migrate file: '{0}'", fileName));

			string internalFilePath = Path.Combine(FilePaths.InternalDataPath, fileName);
			bool internalFilePresent = this.FileSystem.FileExists(internalFilePath);
			Log(string.Format("Internal file found: {0}", internalFilePresent));

			if (internalFilePresent)
			{
				// NEVER overwrite internal player data that actually exists.
				Log("Internal file already exists, not migrating.");
				return;
			}

			string externalFilePath = Path.Combine(FilePaths.ExternalDataPath, fileName);
			bool externalFilePresent = FileSystem.FileExists(externalFilePath);

			Log(string.Format("External file found: {0}", externalFilePresent));

			if (!externalFilePresent)
			{
				// Nothing to do
				Log("External file does not exist, not migrating.");
				return;
			}

			if (internalFilePath.Equals(externalFilePath))
			{
				Log("Internal and external file paths are the same, not migrating.");
				return;
			}

			try
			{
				// overwrite: false is a second guard, on top of the existence check above, against
				// replacing an internal file.
				FileSystem.CopyFile(externalFilePath, internalFilePath, overwrite: false);
				Log(string.Format("Migrated file: '{0}'", fileName));
			}
			catch (System.Exception ex)
			{
				CommandLogger.LogError("PERSISTENCE", string.Format("Exception while migrating file: '{0}' data: {1}", fileName, ex));
			}
		}

		private void MigrateSwrveData()
		{
			// This relies on Swrve's backing files starting with "Swrve_".
			try
			{
				var root = this.FileSystem.EnumerateFiles(FilePaths.ExternalDataPath);

				foreach (var fromExternalRoot in root)
				{
					if (string.IsNullOrEmpty(fromExternalRoot))
					{
						continue;
					}

					// Only the base name is passed on, and the helper rebuilds both paths by
					// combining it with each root. So a file listed as <external>/Swrve_x is
					// copied to <internal>/Swrve_x.
					string baseName = Path.GetFileName(fromExternalRoot);

					if (string.IsNullOrEmpty(baseName))
					{
						// No file name, skip it.
						continue;
					}

					if (baseName.StartsWith("Swrve_"))
					{
						MigrateFileFromExternalToInternalPersistentStorage(baseName);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Covers errors from listing the external root; each file's copy errors are
				// already caught inside the helper.
				CommandLogger.LogError("PERSISTENCE", string.Format("Error while migrating Swrve data: {0}", ex));
			}
		}

		/// <summary>
		/// Sends progress messages to the PERSISTENCE channel at debug level, while errors go
		/// through LogError directly.
		/// </summary>
		private void Log(string msg)
		{
			CommandLogger.LogDebug("PERSISTENCE", msg);
		}
	}
}
