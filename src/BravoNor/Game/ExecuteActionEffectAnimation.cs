/*
 * Runs a supplied delegate when started and completes in the same call. Action must be set, or
 * Invoke throws on null.
 */
using System;

namespace BravoNor.Game
{
  public class ExecuteActionEffectAnimation : EffectAnimation
  {
    public Action Action;

    private bool IsComplete = false;

    public override bool IsCompleted()
    {
      return IsComplete;
    }

    public override bool CanYield()
    {
      return IsComplete;
    }

    protected override void OnStarted()
    {
      Action.Invoke();
      IsComplete = true;
      CompleteSignal.Dispatch(this);
    }
  }
}
