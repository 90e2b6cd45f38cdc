/*
 * Watches for the current daily-battle cycle or battle index to change and dispatches a signal
 * when it does. StartDetector records the current state as a baseline and starts a coroutine that
 * checks again every second. The starting command runs the detector only once the required feature
 * is unlocked.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Quests;
using UnityEngine;

namespace BravoNor.DailyBattle
{
  public class DailyBattleDayChangedSignal : global::strange.extensions.signal.impl.Signal
  {
  }

  public class DailyBattleDayChangeDetector
  {
    [Inject]
    public IRoutineRunner RoutineRunner { private get; set; }

    [Inject]
    public DailyBattleUtility DailyBattleUtility { private get; set; }

    [Inject]
    public DailyBattleDayChangedSignal DailyBattleDayChangedSignal { private get; set; }

    private DailyBattleCycleConfig CurrentCycle;
    private int CurrentBattleIndex;

    private System.Collections.IEnumerator StartedCoroutine;

    public void StartDetector()
    {
      // A non-null coroutine means the detector is already running, so repeated starts do nothing.
      // Nothing shown here ever stops it.
      if (StartedCoroutine != null)
        return;

      // The baseline taken here keeps the first poll from firing unless the state has really
      // changed.
      CurrentCycle = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out CurrentBattleIndex);
      StartedCoroutine = DetectChanges();
      RoutineRunner.StartCoroutine(StartedCoroutine);
    }

    private System.Collections.IEnumerator DetectChanges()
    {
      while (true)
      {
        yield return new WaitForSeconds(1.0f);

        var newCurrentCycle = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out int newBattleIndex);
        // Cycles are compared by reference, so a new config object with the same content still
        // counts as a change.
        if (newCurrentCycle == CurrentCycle && newBattleIndex == CurrentBattleIndex)
          continue;

        CurrentCycle = newCurrentCycle;
        CurrentBattleIndex = newBattleIndex;
        DailyBattleDayChangedSignal.Dispatch();
      }
    }
  }

  public class StartDailyBattleDayChangeDetectorCommand : global::strange.extensions.command.impl.Command
  {
    [Inject]
    public DailyBattleDayChangeDetector DailyBattleDayChangeDetector { private get; set; }

    [Inject]
    public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

    public override void Execute()
    {
      // When the feature is locked, nothing starts. A later run of this command can still start
      // the detector.
      if (FeatureUnlockUtils.IsPlantHqUnlocked())
        DailyBattleDayChangeDetector.StartDetector();
    }
  }
}
