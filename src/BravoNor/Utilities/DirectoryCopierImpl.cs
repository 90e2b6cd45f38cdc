/*
 * Copies a directory tree recursively through a file-system abstraction, logging each step on the
 * PERSISTENCE channel. Copy checks its arguments, builds the whole tree under a temporary sibling
 * path and then moves it onto the target, so the target name appears only after every file and
 * subdirectory has been copied. CopyDirectory creates a destination folder, copies its files, then
 * recurses into each subdirectory through CopyDirectoriesInDirectory.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using System;
using System.IO;

namespace BravoNor.Utilities
{
    public class DirectoryCopierImpl : DirectoryCopier
    {
        /// <summary>
        /// Never null: the constructor substitutes a NullLogger, so the logging calls below need no
        /// checks.
        /// </summary>
        private readonly ChannelLogger ChannelLogger;

        public DirectoryCopierImpl(ChannelLogger channelLogger = null)
        {
            ChannelLogger = channelLogger ?? new NullLogger();
        }

        public void Copy(string fromPath, string toPath, FileSystem fileSystem)
        {
            ChannelLogger.LogDebug("PERSISTENCE", $"Copy fromPath: '{fromPath}' toPath: '{toPath}'");
            if (!fileSystem.DirectoryExists(fromPath))
            {
                throw new ArgumentException($"fromPath not found: '{fromPath}'");
            }
            if (fileSystem.FileExists(toPath))
            {
                throw new ArgumentException($"toPath is a file: '{toPath}'");
            }
            // Example: toPath "saves/slot" is built first at "saves/slot.copyInProgress" and
            // renamed only after the copy returns; if copying throws, the move is skipped.
            var temporaryToPath = GenerateTemporaryToPath(toPath);
            CopyDirectory(fromPath, temporaryToPath, fileSystem);
            fileSystem.Move(temporaryToPath, toPath);
        }

        private static string GenerateTemporaryToPath(string toPath)
        {
            return toPath + ".copyInProgress";
        }

        private void CopyDirectory(string fromPath, string toPath, FileSystem fileSystem)
        {
            ChannelLogger.LogDebug("PERSISTENCE", $"Copying directory: '{fromPath}' to: '{toPath}'");
            // make directories
            ChannelLogger.LogDebug("PERSISTENCE", $"Creating directory: '{toPath}'");
            // The folder must exist before files are copied into it and before subdirectories are
            // created beneath it.
            fileSystem.CreateDirectory(toPath);
            CopyFilesInDirectory(fromPath, toPath, fileSystem);
            CopyDirectoriesInDirectory(fromPath, toPath, fileSystem);
        }

        private void CopyFilesInDirectory(string fromPath, string toPath, FileSystem fileSystem)
        {
            var filePaths = fileSystem.EnumerateFiles(fromPath);
            foreach (var filePath in filePaths)
            {
                // Blank entries are skipped silently; a path with no extractable file name is
                // logged as an error and skipped, so the copy carries on without that file.
                if (string.IsNullOrEmpty(filePath)) continue;

                var fileName = Path.GetFileName(filePath);
                if (string.IsNullOrEmpty(fileName))
                {
                    ChannelLogger.LogError("PERSISTENCE", $"Could not get file name for path '{filePath}'");
                    continue;
                }

                ChannelLogger.LogDebug("PERSISTENCE", $"Current file to copy: '{filePath}'");
                ChannelLogger.LogDebug("PERSISTENCE", $"Current file name to copy: '{fileName}'");
                var toFilePath = Path.Combine(toPath, fileName);
                ChannelLogger.LogDebug("PERSISTENCE", $"Copying file: '{filePath}' to '{toFilePath}'");
                // Overwrite is true, so a file left at the destination by an earlier unfinished copy
                // is replaced.
                fileSystem.CopyFile(filePath, toFilePath, true);
            }
        }

        private void CopyDirectoriesInDirectory(string fromPath, string toPath, FileSystem fileSystem)
        {
            var subDirectoryPaths = fileSystem.GetDirectories(fromPath);
            foreach (var subDirectoryPath in subDirectoryPaths)
            {
                ChannelLogger.LogDebug("PERSISTENCE", $"Current directory to copy: '{subDirectoryPath}'");
                var directoryName = Path.GetFileName(subDirectoryPath);
                if (string.IsNullOrEmpty(directoryName))
                {
                    ChannelLogger.LogError("PERSISTENCE", $"Could not get directory name for path '{subDirectoryPath}'");
                    continue;
                }

                ChannelLogger.LogDebug("PERSISTENCE", $"Current directory name to copy: '{directoryName}'");
                // The source path is rebuilt from fromPath and the bare name, just as the
                // destination is from toPath, keeping both paths parallel at every level of
                // recursion.
                var fromSubDirectoryPath = Path.Combine(fromPath, directoryName);
                var toSubDirectoryPath = Path.Combine(toPath, directoryName);
                CopyDirectory(fromSubDirectoryPath, toSubDirectoryPath, fileSystem);
            }
        }
    }
}
