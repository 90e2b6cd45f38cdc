/*
 * Loads the pack data file asynchronously and hands its text to PackDataModel.SetPackData. The
 * command is retained during the load and released only after SetPackData returns without
 * throwing. A failed load, or an exception from SetPackData, dispatches FatalErrorSignal with a
 * message instead.
 */
using BravoNor;
using BravoNor.Game;
using strange.extensions.signal.impl;
using System;

namespace BravoNor.Application
{
	/// <summary>
	/// Loads PackData from file
	/// </summary>
	public class LoadPackDataCommand : TimedCommand
	{
		[Inject] public StringLoader StringLoader { private get; set; }
		[Inject] public FilePaths FilePaths { private get; set; }
		[Inject] public FatalErrorSignal FatalErrorSignal { private get; set; }
		[Inject] public PackDataModel PackDataModel { private get; set; }

		protected override void OnExecute()
		{
			Retain();

			string path = FilePaths.GetPackDataPath();

			StringLoader.LoadAsync(path, HandleFileLoaded);
		}

		private void HandleFileLoaded(bool success, string text)
		{
			if (!success)
			{
				FatalErrorSignal.Dispatch("Failed to load PackData.");
				return;
			}

			try
			{
				string fileContents = text;
				PackDataModel.SetPackData(fileContents);
				Release();
			}
			catch (Exception exception)
			{
				FatalErrorSignal.Dispatch(exception.Message);
			}
		}
	}
}
