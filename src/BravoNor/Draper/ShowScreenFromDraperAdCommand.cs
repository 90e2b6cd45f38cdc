/*
 * Turns a screen-type string from an ad into one UI signal: the quest screen, one of three store
 * tabs, the PVP screen, or the hub of the event configured for the current UTC time. An
 * unrecognised string only logs a warning. Whichever branch runs, the game-over flow coordinator
 * signal is dispatched last.
 */
namespace BravoNor.Draper
{
  using System;
  using Application;
  using Common;
  using Engine;
  using GameOver;
  using PVP;
  using ScheduledEvents;
  using Store;
  using strange.extensions.injector.api;

  public class ShowScreenFromDraperAdCommand : HeroesCommand
  {
    const string SCREEN_TYPE_QUEST = "quests";
    const string SCREEN_TYPE_STORE_GEMS = "store-gems";
    const string SCREEN_TYPE_STORE_PACKS = "store-packs";
    const string SCREEN_TYPE_STORE_FEATURED = "store-featured";
    const string SCREEN_TYPE_PVP = "pvp";
    const string SCREEN_TYPE_SCHEDULED_EVENT_HUB = "events";

    /// <summary>
    /// The screen type arrives by injection as a plain string. The == comparisons below are ordinal
    /// and case-sensitive, so "Quests" or a null value falls through to the warning branch.
    /// </summary>
    [Inject]
    public String ScreenType { private get; set; }

    [Inject]
    public ShowQuestScreenSignal ShowQuestScreenSignal { private get; set; }

    [Inject]
    public ShowStoreSignal ShowStoreSignal { private get; set; }

    [Inject]
    public ShowPVPSignal ShowPvpSignal { private get; set; }

    [Inject]
    public ShowScheduledEventHubSignal ShowScheduledEventHubSignal { private get; set; }

    [Inject]
    public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

    [Inject]
    public NotifyGameOverFlowCoordinatorExtraScreenShownSignal NotifyGameOverFlowCoordinatorExtraScreenShownSignal { private get; set; }

    [Inject]
    public ChannelLogger ChannelLogger { private get; set; }

    public override void Execute()
    {
      if (SCREEN_TYPE_QUEST == ScreenType)
      {
        ShowQuestScreenSignal.Dispatch();
      }
      else if (SCREEN_TYPE_STORE_GEMS == ScreenType)
      {
        ShowStoreSignal.Dispatch(StoreTab.Gems);
      }
      else if (SCREEN_TYPE_STORE_PACKS == ScreenType)
      {
        ShowStoreSignal.Dispatch(StoreTab.Packs);
      }
      else if (SCREEN_TYPE_STORE_FEATURED == ScreenType)
      {
        ShowStoreSignal.Dispatch(StoreTab.Featured);
      }
      else if (SCREEN_TYPE_PVP == ScreenType)
      {
        ShowPvpSignal.Dispatch();
      }
      else if (SCREEN_TYPE_SCHEDULED_EVENT_HUB == ScreenType)
      {
        var eventConfiguration = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
        // When no event is configured for the current UTC time, no hub is shown and no warning is
        // logged.
        if (eventConfiguration != null)
        {
          ShowScheduledEventHubSignal.Dispatch(eventConfiguration.EventId);
        }
      }
      else
      {
        ChannelLogger.LogWarning("DRAPER", "Attempted to open unknown screen type: " + ScreenType);
      }

      // This sits outside the if/else chain, so the coordinator is notified even when the type was
      // unknown or no event hub opened.
      NotifyGameOverFlowCoordinatorExtraScreenShownSignal.Dispatch();
    }
  }
}
