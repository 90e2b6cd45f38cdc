/*
 * Reads the stored manifest version, loads the matching asset paths manifest from the local cache,
 * and hands it to both the asset path provider and the asset bundle heap. A null result triggers
 * PerformFailureBehavior and then fails the command. The base behavior dispatches a download error
 * naming the cache path. The subclass throws instead, so its failure ends with an exception before
 * Fail is reached.
 */
using System;

using BravoNor.Application;
using BravoNor.Common;

using strange.extensions.injector.api;
using strange.extensions.command.impl;

using UnityEngine;

using BravoNor.ContentDelivery;

namespace BravoNor.Game
{
  public class LoadAssetPathsManifestCommand : TimedCommand
  {
    [Inject] public AssetPathsManifestLoader AssetPathsManifestLoader {private get; set;}
    [Inject] public AssetPathProviderInterface AssetPathProvider {private get; set;}
    [Inject] public AssetBundleHeap AssetBundleHeap {private get; set;}
    [Inject] public ManifestDownloadErrorSignal ManifestDownloadErrorSignal {private get; set;}
    [Inject] public FilePaths FilePaths { private get; set; }
    [Inject] public ManifestVersion ManifestVersion { private get; set; }

    public LoadAssetPathsManifestCommand() 
    {
    }

    protected virtual void PerformFailureBehavior() 
    {
      int intManifestVersion = this.ManifestVersion.Read();
      String localPath = this.FilePaths.GetAssetBundlePathsManifestLocalCachePath(intManifestVersion);
      // The cache path for the current version is rebuilt here for the error arguments.
      ManifestDownloadErrorSignal.Dispatch(new AssetBundleDownloadErrorEventArgs(localPath, "Couldn't load cached version.", 0)); 
    }

    protected override void OnExecute()
    {
      int intManifestVersion = this.ManifestVersion.Read();

      // load the manifest from the local cache
      AssetPathsManifest manifest = AssetPathsManifestLoader.LoadManifest(intManifestVersion);

      // load attempt failed
      if(manifest == null)
      {
        PerformFailureBehavior();
        Fail();
        return;
      }

      // Both consumers receive the same manifest instance.
      this.AssetPathProvider.SetAssetPathsManifest(manifest);
      this.AssetBundleHeap.AssetPathsManifest = manifest;
    }
  }

  public class ExceptionThrowingLoadAssetPathsManifestCommand : LoadAssetPathsManifestCommand
  {
    public ExceptionThrowingLoadAssetPathsManifestCommand() 
    {
    }

    protected override void PerformFailureBehavior()
    {
      // Thrown from within OnExecute, so it propagates out of the command.
      throw new Exception("Loading asset paths manifest from bootstrap failed. This build is unusable.");
    }
  }
}
