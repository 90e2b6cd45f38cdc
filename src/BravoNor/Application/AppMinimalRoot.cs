/*
 * Boots a reduced app context in a scene. It spawns the sound engine under this object, builds an
 * AppContext and binds the sound manager. It then replaces several cross-context services with
 * configurable or test singletons, writes a fixed GameConfig and dispatches AppTestStartSignal,
 * which is bound to the minimal start sequence. Awake fixes the order: bindings and the
 * OnMapBindings handler are set up before Start, the config is read after Start, and the start
 * signal fires last.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using BravoNor.Game;
using BravoNor.Core.Services;
using BravoNor.Quests;
using BravoNor.Inventory;
using BravoNor.Progression;

namespace BravoNor.Application
{
  public class AppMinimalRoot : global::strange.extensions.context.impl.ContextView
  {
    public GameObject SoundEnginePrefab;

    public AppMinimalRoot()
    {
    }

    public void Awake()
    {
      GameObject soundEngineObject = GameObject.Instantiate(SoundEnginePrefab);
      soundEngineObject.transform.parent = this.transform;
      // Check DebugScripting.cs for more requirements
      AppContext appContext = new AppContext(this, false);
      // Binds the interface to the existing SoundManager instance, cross-context, before the
      // context starts.
      appContext.injectionBinder.Bind<SoundManagerInterface>().To(SoundManager.GetInstance()).CrossContext();
      // The handler is attached before Start, so it is registered before the context runs its
      // binding step.
      appContext.OnMapBindings += BindTestServices;
      appContext.Start();
      // Runs after Start because it fetches GameConfig through the started context's injection
      // binder.
      SetupGameConfig(appContext);
      this.context = appContext;

      StartApp(appContext);
    }

    /// <summary>
    /// Each service is first removed from the cross-context binder and then bound again to a
    /// singleton replacement. In the last pair, PlayerInventoryHolder and AuthorableInventoryProxy
    /// are both bound as keys to one AuthorableInventoryProxy singleton.
    /// </summary>
    static void BindTestServices(ICrossContextCapable appContext) {
      appContext.injectionBinder.CrossContextBinder.Unbind<DeckDataService>();
      appContext.injectionBinder.Bind<DeckDataService>().To<ConfigurableDeckDataService>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<QuestProvider>();
      appContext.injectionBinder.Bind<QuestProvider>().To<NullQuestProvider>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<ProgressionUtility>();
      appContext.injectionBinder.Bind<ProgressionUtility>().To<TestProgressionUtility>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<NodeDataService>();
      appContext.injectionBinder.Bind<NodeDataService>().To<ConfigurableNodeDataService>().ToSingleton().CrossContext();
      appContext.injectionBinder.CrossContextBinder.Unbind<PlayerInventoryHolder>();
      appContext.injectionBinder.Bind<PlayerInventoryHolder>().Bind<AuthorableInventoryProxy>().To<AuthorableInventoryProxy>().ToSingleton().CrossContext();
    }

    private static void SetupGameConfig(AppContext appContext)
    {
      GameConfig config = appContext.injectionBinder.GetInstance<GameConfig>();
      // Fixed values: player id "10", a node built from constant arguments, and the local player's
      // AI strategy set to Disabled.
      config.PlayerSelectionData.PlayerId = "10";
      config.ProgressionNode = new ProgressionNode("NonProgressionProgression",
                                                   -2,
                                                   "PvE_Node_Plants",
                                                   0,
                                                   false);
      config.LocalPlayerAIStrategy = PvpAIStrategy.Disabled;
    }

    /// <summary>
    /// Binds AppTestStartSignal on the context's command binder, fills it with the minimal start
    /// sequence, then gets the signal from the injector and dispatches it to start the commands.
    /// </summary>
    private void StartApp(MVCSContext appContext)
    {
      ICommandBinding startingBinding = appContext.commandBinder.Bind<AppTestStartSignal>();
      AppMinimalStartBinder.BindStartSequence(startingBinding);
      appContext.injectionBinder.GetInstance<AppTestStartSignal>().Dispatch();
    }
  }
}
