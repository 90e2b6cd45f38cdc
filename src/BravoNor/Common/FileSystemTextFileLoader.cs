/*
 * Loads text through the injected FileSystem into Text, then dispatches either the success signal
 * or the failure signal with the exception message.
 */
using BravoNor.Utilities;
using strange.extensions.injector.api;
using System;

namespace BravoNor.Common
{
	public class FileSystemTextFileLoader : TextFileLoader
	{
		public FileSystemTextFileLoader ()
		{
		}

		[Inject]
		public FileSystem FileSystem { private get; set; }

		public override void LoadFile(string path)
		{
			try
			{
				Text = FileSystem.LoadFile(path);
			}
			catch (Exception exception)
			{
				FailureSignal.Dispatch(exception.Message);
				// The early return keeps the success signal from firing after a failure.
				return;
			}
			SuccessSignal.Dispatch();
		}
	}
}
