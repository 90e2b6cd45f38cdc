/*
 * Copies the localized string data file into its cache location. It starts an asynchronous load of
 * the source text, then on success makes sure the cache folder exists and writes the text there.
 * Retain keeps the command alive while the loader works, and the success handler releases it. Load
 * failures and exceptions thrown during the copy are reported through FatalErrorSignal with their
 * message.
 */
using BravoNor.Utilities;
using BravoNor.Common;

namespace BravoNor.Application
{
	public class CopyLocalizedStringsCommand : HeroesCommand
	{	
		public CopyLocalizedStringsCommand() {}

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public BravoNor.Utilities.FileSystem FileSystem { private get; set; }

		[Inject]
		public TextFileLoader TextFileLoader { private get; set; }

		[Inject]
		public FatalErrorSignal FatalErrorSignal { private get; set; }

		public override void Execute()
		{
			Retain();
			string localizedStringDataPath = this.FilePaths.GetLocalizedStringDataPath();
			// The listeners are attached before LoadFile is called, so a load that completes right
			// away is still handled.
			TextFileLoader.GetSuccessSignal().AddListener(HandleTextFileLoadSuccess);
			TextFileLoader.GetFailureSignal().AddListener(HandleTextFileLoadFailure);
			TextFileLoader.LoadFile(localizedStringDataPath);
		}

		private void HandleTextFileLoadFailure(string message)
		{
			FatalErrorSignal.Dispatch(message);
		}

		private void HandleTextFileLoadSuccess()
		{
			try
			{
				CopyFile();
			}
			catch (System.Exception ex)
			{
				FatalErrorSignal.Dispatch(ex.Message);
			}
			// Release runs whether the copy succeeded or threw, because the exception is caught
			// above.
			Release();
		}

		private void CopyFile()
		{
			string cachePath = this.FilePaths.GetLocalizedStringDataCachePath();
			VerifyTargetFolderExists();
			FileSystem.WriteAllTextToFile(cachePath, TextFileLoader.GetText());
		}

		private void VerifyTargetFolderExists()
		{
			string localizedStringFolderCachePath = this.FilePaths.GetLocalizedStringFolderCachePath();
			if (FileSystem.DirectoryExists(localizedStringFolderCachePath) == false)
			{
				FileSystem.CreateDirectory(localizedStringFolderCachePath);
			}
		}
	}
}
