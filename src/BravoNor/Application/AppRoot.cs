using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.impl;
using BravoNor.AutomationServer;

namespace BravoNor.Application
{
  /// <summary>
  /// This all should be simple and clear and have no logic
  /// </summary>
  public class AppRoot : ContextView
  {
    protected void Awake()
    {
      //Normally handled by the MonoxamlHelper, but this is required because StreamingVideoView
      //requires multi-touch to not be setup
      Input.multiTouchEnabled = false;

      // A first context left over from an earlier root would otherwise act as the root for this
      // one. It is logged and cleared so this context becomes first.
      if (Context.firstContext != null)
      {
        Debug.LogWarning(string.Format("[AppRoot.Awake] firstContext is not null: {0}", Context.firstContext));
        Context.firstContext = null;
      }

      // Recorded before the context is created, so the timing includes context start-up.
      RecordAppStart();
      CreateAndStartContext();
    }

    private void CreateAndStartContext()
    {
      context = new AppContext(this, true);
      context.Start();
    }

    private static void RecordAppStart()
    {
      AutomationTimeRecorder timeRecorder = DefaultAutomationTimeRecorder.GetInstance();
      timeRecorder.RecordTimingStep(TimingStep.AppStart);
    }

    protected override void OnDestroy()
    {
      // Detaches this context from the first context, then unloads assets that nothing references
      // any more.
      Context.firstContext.RemoveContext(context);
      Resources.UnloadUnusedAssets();
    }
  }
}
