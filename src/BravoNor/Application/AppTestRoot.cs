/*
 * Boots a test scene context. It spawns the sound engine under this object, then builds and starts
 * an AppContext. After Start it adds a test config provider binding and replaces cross-context
 * services with configurable or test singletons. It then replaces the asset bundle manager's FTUE
 * tracker with a null tracker, writes a fixed GameConfig and dispatches AppTestStartSignal bound
 * to the test start sequence. Unlike the minimal root, all rebinding here happens after Start,
 * through the context's injection binder.
 */
using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Quests;

namespace BravoNor.Application
{
  public class AppTestRoot : ContextView
  {
    public GameObject SoundEnginePrefab;

    public AppTestRoot()
    {
    }

    public void Awake()
    {
      GameObject soundEngineObject = GameObject.Instantiate(SoundEnginePrefab);
      soundEngineObject.transform.parent = this.transform;
      // Check DebugScripting.cs for more requirements
      AppContext appContext = new AppContext(this, false);

      // Started before the test bindings are made, so every step below reads or rebinds through
      // the context after it has started.
      appContext.Start();
      BindDependencies(appContext);
      BindTestServices(appContext);
      ReinjectBoundDependencies(appContext);
      SetupGameConfig(appContext);

      this.context = appContext;

      StartApp(appContext);
    }

    static void BindDependencies(AppContext appContext)
    {
      // Bound to itself as a singleton without CrossContext, so only this context's injector
      // resolves it.
      appContext.injectionBinder.Bind<TestGameConfigDataProvider>().ToSingleton();
    }

    /// <summary>
    /// Each service is removed from the cross-context binder and bound again to a replacement.
    /// JsonDeckDataService is added without a prior unbind. Compared with the minimal root,
    /// FeatureUnlockUtils is also replaced and the inventory holder is left as it is.
    /// </summary>
    static void BindTestServices(ICrossContextCapable appContext) {
      appContext.injectionBinder.CrossContextBinder.Unbind<DeckDataService>();
      appContext.injectionBinder.Bind<DeckDataService>().To<ConfigurableDeckDataService>().ToSingleton().CrossContext();
      appContext.injectionBinder.Bind<JsonDeckDataService>().To<JsonDeckDataService>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<QuestProvider>();
      appContext.injectionBinder.Bind<QuestProvider>().To<NullQuestProvider>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<ProgressionUtility>();
      appContext.injectionBinder.Bind<ProgressionUtility>().To<TestProgressionUtility>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<FeatureUnlockUtils>();
      appContext.injectionBinder.Bind<FeatureUnlockUtils>().To<TestFeatureUnlockUtils>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<NodeDataService>();
      appContext.injectionBinder.Bind<NodeDataService>().To<ConfigurableNodeDataService>().ToSingleton().CrossContext();
    }

    /// <summary>
    /// Gets the AssetBundleManager instance from the binder and swaps its tracker in place; this
    /// runs after the service replacements and before the config is written.
    /// </summary>
    static void ReinjectBoundDependencies(ICrossContextCapable appContext) {
      AssetBundleManager assetBundleManager = appContext.injectionBinder.GetInstance<AssetBundleManager>();
      assetBundleManager.FtueAssetBundleTracker = new NullFtueAssetBundleTracker();
    }

    private static void SetupGameConfig(AppContext appContext)
    {
      GameConfig config = appContext.injectionBinder.GetInstance<GameConfig>();
      config.PlayerSelectionData.PlayerId = "10";
      // Same fixed values as the minimal root, except that the third node argument is null here.
      config.ProgressionNode = new ProgressionNode("NonProgressionProgression",
                                                   -2,
                                                   null,
                                                   0,
                                                   false);
      config.LocalPlayerAIStrategy = PvpAIStrategy.Disabled;
    }

    /// <summary>
    /// Binds AppTestStartSignal to the test start sequence, then gets the signal from the injector
    /// and dispatches it to run the commands.
    /// </summary>
    private void StartApp(MVCSContext appContext)
    {
      ICommandBinding startingBinding = appContext.commandBinder.Bind<AppTestStartSignal>();
      AppTestStartBinder.BindStartSequence(startingBinding);
      appContext.injectionBinder.GetInstance<AppTestStartSignal>().Dispatch();
    }
  }
}
