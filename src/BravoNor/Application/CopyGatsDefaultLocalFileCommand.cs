/*
 * Writes a default GATS config into local storage when no local copy exists yet. OnExecute first
 * checks GatsClientInterface's local file path and leaves an existing file untouched. It then
 * loads a text asset from Resources, rejects a missing or empty one, and passes its text to the
 * write path. Every failure, including any exception thrown while writing, ends in a
 * FatalErrorSignal dispatch with a message, and the command returns without writing.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Application
{
    public class CopyGatsDefaultLocalFileCommand : TimedCommand
    {
        public const string GATS_ANDROID_FILE = "defaultAndroidGatsConfig";
        public const string GATS_IOS_FILE = "defaultIosGatsConfig";
        public const string GATS_WINDOWS_FILE = "defaultWindowsGatsConfig";

        public CopyGatsDefaultLocalFileCommand()
        {
        }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public GatsClientInterface GatsClientInterface { private get; set; }

        [Inject]
        public FatalErrorSignal FatalErrorSignal { private get; set; }

        /// <summary>
        /// Resolves to the Android asset name on every platform, so the same Resources entry is
        /// loaded everywhere.
        /// </summary>
        private string DefaultGatsConfig { get { return GATS_ANDROID_FILE; } }

        protected override void OnExecute()
        {
            if (FileSystem.FileExists(GatsClientInterface.GetLocalFilePath()))
            {
                return;
            }

            // The as cast yields null both when nothing is found under that name and when the
            // asset is not a TextAsset.
            TextAsset textAsset = Resources.Load(DefaultGatsConfig) as TextAsset;
            if (textAsset == null)
            {
                FatalErrorSignal.Dispatch("Unable to load default GATS config - no asset");
                return;
            }
            
            var contents = textAsset.text;
            if (string.IsNullOrEmpty(contents))
            {
                FatalErrorSignal.Dispatch("Unable to load default GATS config - empty content");
                return;
            }

            TryCopyText(contents);
        }

        private void HandleTextFileLoadFailure(string message)
        {
            FatalErrorSignal.Dispatch(message);
        }

        private void TryCopyText(string contents)
        {
            try
            {
                CopyFile(contents);
            }
            catch (System.Exception e)
            {
                FatalErrorSignal.Dispatch(e.Message);
            }
        }

        private void CopyFile(string contents)
        {
            string path = GatsClientInterface.GetLocalFilePath();
            // Creates the folder given by GetLocalizedStringFolderCachePath if it is missing,
            // before the write is attempted.
            VerifyTargetFolderExists();

            FileSystem.WriteAllTextToFile(path,contents);
        }

        private void VerifyTargetFolderExists()
        {
            var storagePath = FilePaths.GetLocalizedStringFolderCachePath();
            if (!FileSystem.DirectoryExists(storagePath))
            {
                FileSystem.CreateDirectory(storagePath);
            }
        }
    }
}
