/*
 * Join counter that runs a callback once the number of outstanding completions reaches zero.
 */
using System;

namespace BravoNor.Common
{
  public class Joiner
  {
    private int RemainingCompletions;
    private readonly Action OnAllComplete;

    public Joiner(Action onAllComplete)
    {
      this.RemainingCompletions = 0;
      this.OnAllComplete = onAllComplete;
    }

    public Joiner(int remainingCompletions, Action onAllComplete)
    {
      this.RemainingCompletions = remainingCompletions;
      this.OnAllComplete = onAllComplete;
    }

    public void IncrementExpectedCompletions()
    {
      this.RemainingCompletions++;
    }

    public void OnCompletion()
    {
      this.RemainingCompletions--;

      // Every call at or below zero fires the callback. Started at 2, the second call fires it and
      // any later call fires it again. With the one-argument constructor, increment first, or the
      // first completion fires at once.
      if(this.RemainingCompletions <= 0)
      {
        this.OnAllComplete();
      }
    }
  }
}
