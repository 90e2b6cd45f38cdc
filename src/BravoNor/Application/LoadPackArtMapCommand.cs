/*
 * Loads the pack art map file asynchronously from its FilePaths location and stores its text in
 * PackDataModel. Retain holds the command open until the load callback runs. A failed load or an
 * exception while storing the text dispatches FatalErrorSignal. The exception path also marks the
 * command failed before releasing it.
 */
using BravoNor;
using BravoNor.Game;

namespace BravoNor.Application
{
	/// <summary>
	/// Loads PackArtMap data from file
	/// </summary>
	public class LoadPackArtMapCommand : TimedCommand
	{
		[Inject] public StringLoader StringLoader { private get; set; }
		[Inject] public FilePaths FilePaths { private get; set; }
		[Inject] public FatalErrorSignal FatalErrorSignal { private get; set; }
		[Inject] public PackDataModel PackDataModel { private get; set; }

		protected override void OnExecute()
		{
			Retain();
			string path = FilePaths.GetPackArtMapPath();
			StringLoader.LoadAsync(path, HandleFileLoaded);
		}

		private void HandleFileLoaded(bool success, string text)
		{
			if (!success)
			{
				FatalErrorSignal.Dispatch("Failed to load PackArtMap.");
				return;
			}

			try
			{
				string fileContents = text;
				PackDataModel.SetPackArtMapData(fileContents);
			}
			catch (System.Exception exception)
			{
				FatalErrorSignal.Dispatch(exception.Message);
				Fail();
			}

			Release();
		}
	}
}
