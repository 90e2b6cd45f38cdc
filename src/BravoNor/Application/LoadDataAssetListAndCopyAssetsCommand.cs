/*
 * Copies each data asset named in a JSON manifest from its origin path to its cache path, in two
 * asynchronous steps that share one TextFileLoader. ListLoader loads the manifest, deserializes it
 * into AssetsToCopy, then hands off to AssetLoader. AssetLoader loads the assets one at a time,
 * and each success or failure callback starts the next load. Index is the shared position the
 * callbacks advance. A manifest failure dispatches FatalErrorSignal, while a failure on a single
 * asset is only logged and skipped.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	/// <summary>
	/// Copies basic Data Assets from asset folders to project.
	/// Basic Data Assets are non-state changing (bible) files that don't require fetching.
	/// The list of assets to copy is read from the data asset manifest.
	/// </summary>
	public class LoadDataAssetListAndCopyAssetsCommand : HeroesCommand
	{
		/// <summary>
		/// Position in AssetsToCopy of the asset being loaded. Only AssetLoader advances it, after
		/// each load finishes.
		/// </summary>
		private int Index = 0;

		protected List<string> AssetsToCopy = new List<string>();
		private readonly ListLoader StepOne = new ListLoader();
		private readonly AssetLoader StepTwo = new AssetLoader();

		[Inject] public TextFileLoader TextFileLoader { private get; set; }
		[Inject] public FileSystem FileSystem { private get; set; }
		[Inject] public FilePaths FilePaths { private get; set; }
		[Inject] public JsonClassDeserializationWrapper JsonSerializer { private get; set; }
		[Inject] public FatalErrorSignal FatalErrorSignal { private get; set; }
		[Inject] public ChannelLogger Log { private get; set; }

		public override void Execute()
		{
			// Keeps the command open across the loader callbacks until AssetLoader calls Release
			// at the end of the list.
			Retain();
			StartStepOne();
		}

		private void StartStepOne()
		{
			StepOne.Execute(this);
		}

		private void StartStepTwo()
		{
			StepTwo.Execute(this);
		}

		private class ListLoader
		{
			private LoadDataAssetListAndCopyAssetsCommand Parent;

			public void Execute(LoadDataAssetListAndCopyAssetsCommand parent)
			{
				Parent = parent;
				string dataAssetManifestPath = Parent.FilePaths.GetDataAssetManifestPath();
				Parent.TextFileLoader.GetSuccessSignal().AddListener(HandleListLoaded);
				Parent.TextFileLoader.GetFailureSignal().AddListener(HandleListFailed);
				Parent.TextFileLoader.LoadFile(dataAssetManifestPath);
			}

			private void HandleListLoaded()
			{
				// Both steps listen on the same loader signals, so these handlers come off before
				// step two adds its own. Otherwise every asset load would also fire this handler.
				RemoveListHandlers();
				try
				{
					string fileContents = Parent.TextFileLoader.GetText();
					// A manifest that is not a JSON string array gives null from the as cast, and
					// the check below turns that into a fatal error.
					List<string> assets = Parent.JsonSerializer.Deserialize(typeof(List<string>), fileContents) as List<string>;

					if (assets == null)
					{
						throw new Exception("LoadDataAssetListAndCopyAssetsCommand: deserialized JSON manifest is null.");
					}

					Parent.AssetsToCopy = assets;
				}
				catch (Exception exception)
				{
					Parent.FatalErrorSignal.Dispatch(exception.Message);
					return;
				}

				Parent.StartStepTwo();
			}

			private void HandleListFailed(string message)
			{
				Parent.FatalErrorSignal.Dispatch(message);
				RemoveListHandlers();
			}

			private void RemoveListHandlers()
			{
				Parent.TextFileLoader.GetSuccessSignal().RemoveListener(HandleListLoaded);
				Parent.TextFileLoader.GetFailureSignal().RemoveListener(HandleListFailed);
			}
		}

		private class AssetLoader
		{
			private LoadDataAssetListAndCopyAssetsCommand Parent;

			public void Execute(LoadDataAssetListAndCopyAssetsCommand parent)
			{
				Parent = parent;
				Parent.TextFileLoader.GetSuccessSignal().AddListener(HandleAssetLoaded);
				Parent.TextFileLoader.GetFailureSignal().AddListener(HandleAssetFailed);
				LoadAssetAt(Parent.Index);
			}

			private void LoadAssetAt(int index)
			{
				// With manifest ["a","b"], index 0 loads a and index 1 loads b. Index 2 is not
				// below Count 2, so the handlers are removed and the command is released. An empty
				// manifest releases at once.
				if (Parent.Index < Parent.AssetsToCopy.Count)
				{
					string dataAsset = Parent.AssetsToCopy[index];
					string sourcePath = Parent.FilePaths.GetDataAssetOriginPath(dataAsset);
					Parent.TextFileLoader.LoadFile(sourcePath);
				}
				else
				{
					RemoveAssetHandlers();
					Parent.Release();
				}
			}

			private void HandleAssetLoaded()
			{
				try
				{
					CopyDataAssetToCache();
				}
				catch (Exception exception)
				{
					Parent.Log.LogError("ASSET_TASK", exception.Message);
				}

				// Advancing even when the copy threw keeps the walk going, so one bad asset does
				// not stall the rest.
				LoadAssetAt(++Parent.Index);
			}

			private void CopyDataAssetToCache()
			{
				string sourceText = Parent.TextFileLoader.GetText();
				// Reads the name at the current Index, so this must run before the handler
				// increments it.
				string sourceName = Parent.AssetsToCopy[Parent.Index];
				string destinationPath = Parent.FilePaths.GetDataAssetCachePath(sourceName);
				// Creates the destination's parent directory if it is missing, so the write has
				// somewhere to go.
				VerifyAssetDataCachePathExists(destinationPath);
				Parent.FileSystem.WriteAllTextToFile(destinationPath, sourceText);
			}

			private void VerifyAssetDataCachePathExists(string destinationPath)
			{
				string directoryPath = Path.GetDirectoryName(destinationPath);

				if (!Parent.FileSystem.DirectoryExists(directoryPath))
				{
					Parent.FileSystem.CreateDirectory(directoryPath);
				}
			}

			private void HandleAssetFailed(string message)
			{
				Parent.Log.LogError("ASSET_TASK", message);
				LoadAssetAt(++Parent.Index);
			}

			private void RemoveAssetHandlers()
			{
				Parent.TextFileLoader.GetSuccessSignal().RemoveListener(HandleAssetLoaded);
				Parent.TextFileLoader.GetFailureSignal().RemoveListener(HandleAssetFailed);
			}
		}
	}
}
