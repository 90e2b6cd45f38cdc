using System.Collections;

using UnityEngine;

using LanroNix.Utilities;

using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Utilities;
using BravoNor.Engine.Utilities;

using strange.extensions.command.api;

namespace BravoNor.Common
{
  /// <summary>
  /// Starts remote settings and marks completion after the first refresh or after
  /// TIMEOUT_IN_SECONDS, whichever comes first.
  /// </summary>
  public class GatsInitializer
  {
    private const int TIMEOUT_IN_SECONDS = 5;

    [Inject] public GatsClientInterface GatsClient {private get; set;}
    [Inject] public TimerFactory TimerFactory {private get; set;}
    [Inject] public IRoutineRunner RoutineRunner {private get; set;}
    [Inject] public GatsKeyProvider GatsKeyProvider {private get; set;}
    [Inject] public GatsAvailableSignal GatsAvailableSignal {private get; set;}

    private bool Refreshed;
    private bool Complete;

    public readonly strange.extensions.signal.impl.Signal CompleteSignal = new strange.extensions.signal.impl.Signal();

    public GatsInitializer()
    {
    }

    public void InitializeGats()
    {
      this.Complete = false;
      this.Refreshed = false;

      // The listener is added before Initialize so a refresh raised during startup is not missed.
      this.GatsClient.RefreshSignal.AddListener(this.HandleRefreshed);
      this.GatsClient.Initialize(this.GatsKeyProvider);
      this.GatsClient.Update();

      //Using a coroutine instead of Invoke, since Invoke doesn't get called if you change scenes before the K seconds are up. 
      //The Invoke method will just get disregarded and called when you return to that scene. Since this needs persistent persistent data throughout all scenes, we don't want that. 
      RoutineRunner.StartCoroutine(this.ReleaseAfterRefreshedOrTimout());
    }

    private IEnumerator ReleaseAfterRefreshedOrTimout()
    {
      ITimer timer = this.TimerFactory.GetTimer();
      timer.Start(TIMEOUT_IN_SECONDS);

      // Checks about every 0.03 seconds, so completion can come up to one interval after the
      // refresh.
      while(!Refreshed && !timer.TimeoutExceeded())
      {
        yield return new WaitForSeconds(0.03f);
      }

      this.GatsClient.RefreshSignal.RemoveListener(this.HandleRefreshed);

      // Dispatched even on timeout, so listeners must accept settings that may still be only local
      // or default values.
      this.GatsAvailableSignal.Dispatch();

      this.Complete = true;
      this.CompleteSignal.Dispatch();
    }

    public bool IsComplete()
    {
      return this.Complete;
    }

    private void HandleRefreshed()
    {
      this.Refreshed = true;
    }
  }
}
