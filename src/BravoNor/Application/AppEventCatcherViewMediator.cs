/*
 * Turns the view's application focus, pause and quit events into injected signals, and adds the
 * seconds spent out of focus to the gained-focus signal. OnRegister subscribes the three handlers
 * and OnRemove unsubscribes the same delegates. Pause and quit are forwarded unchanged. Focus
 * handling shares two fields: FocusState records whether the last focus event was a gain, and
 * AppLostFocusTime holds the clock reading from the last loss.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BravoNor.Common;
using TimeProvider = BravoNor.Common.TimeProvider;

namespace BravoNor.Application
{
  public class AppEventCatcherViewMediator : Mediator
  {
    /// <summary>
    /// Clock reading from TimeProvider at the last focus loss; it is reset to the current time when
    /// a gain arrives with no loss before it.
    /// </summary>
    private float AppLostFocusTime;
    /// <summary>
    /// Starts true so that a first gained-focus event reports zero. If it started false, the
    /// default AppLostFocusTime of 0 would make the first gain report the whole time since startup.
    /// </summary>
    private bool FocusState = true;

    [Inject]
    public AppEventCatcherView View
    {
      private get;
      set;
    }

    [Inject]
    public AppPauseStatusChangedSignal AppPauseStatusChangedSignal
    {
      private get;
      set;
    }

    [Inject]
    public AppLostFocusSignal AppLostFocusSignal
    {
      private get;
      set;
    }

    [Inject]
    public AppGainedFocusSignal AppGainedFocusSignal
    {
      private get;
      set;
    }

    [Inject]
    public AppQuitSignal AppQuitSignal
    {
      private get;
      set;
    }

    [Inject]
    public TimeProvider TimeProvider
    {
      private get;
      set;
    }

    public override void OnRegister()
    {
      // The view calls these handlers until OnRemove detaches them, so the two lists of delegates
      // must stay matched.
      View.OnAppFocus.AddListener(HandleAppFocus);
      View.OnAppPause.AddListener(HandleAppPause);
      View.OnAppQuit.AddListener(HandleAppQuit);
    }

    public override void OnRemove()
    {
      View.OnAppFocus.RemoveListener(HandleAppFocus);
      View.OnAppPause.RemoveListener(HandleAppPause);
      View.OnAppQuit.RemoveListener(HandleAppQuit);
    }

    private void HandleAppQuit()
    {
      this.AppQuitSignal.Dispatch();
    }

    private void HandleAppPause(bool isPaused)
    {
      this.AppPauseStatusChangedSignal.Dispatch(isPaused);
    }

    private void HandleAppFocus(bool hasFocus)
    {
      if (hasFocus)
      {
        HandleGainedFocus();
      }
      else
      {
        HandleLostFocus();
      }
    }

    private void HandleGainedFocus()
    {
      // Update loss of focus time, since SDK doesn't do TFE on game reopening
      // And it caps idle timeout kind of badly for us with the day change logic
      if (ThereWasAGainFocusBeforeALoseFocus())
      {
        // Two gains in a row: moving the reference to now makes the elapsed time below zero. For
        // example, a gain at t=50 with no loss reports 0 rather than 50.
        AppLostFocusTime = TimeProvider.GetRealTimeSinceStartup();
      }

      // Example: focus lost at t=100 and regained at t=160 dispatches 60.
      var secondsFromLastLostFocus = CalculateElapsedTime();
      // Set after the elapsed time is computed, so the check above still saw the state left by the
      // previous event.
      FocusState = true;
      this.AppGainedFocusSignal.Dispatch(secondsFromLastLostFocus);
    }

    private void HandleLostFocus()
    {
      FocusState = false;
      // The loss time is recorded before the signal is dispatched, so a listener that reads the
      // clock sees a start point that is already set.
      AppLostFocusTime = TimeProvider.GetRealTimeSinceStartup();
      this.AppLostFocusSignal.Dispatch();
    }

    private float CalculateElapsedTime()
    {
      float currentTime = TimeProvider.GetRealTimeSinceStartup();
      float elapsedTimeSinceLostFocus = currentTime - AppLostFocusTime;
      return elapsedTimeSinceLostFocus;
    }

    private bool ThereWasAGainFocusBeforeALoseFocus()
    {
      return FocusState;
    }
  }
}
