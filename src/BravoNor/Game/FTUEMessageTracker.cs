/*
 * Keeps a list of message mediators and reports whether any of them is visible. The end-turn
 * mediator uses it to hold back tried-to-end signals.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
  public class FTUEMessageTracker
  {
    private readonly List<FTUEMessageViewComponentMediator> TrackedMessages
      = new List<FTUEMessageViewComponentMediator>();

    /// <summary>
    /// Does not check for duplicates. List.Remove drops only the first match, so each Track call
    /// needs its own StopTracking.
    /// </summary>
    public void Track(FTUEMessageViewComponentMediator message)
    {
      TrackedMessages.Add(message);
    }

    public void StopTracking(FTUEMessageViewComponentMediator message)
    {
      TrackedMessages.Remove(message);
    }

    /// <summary>
    /// Stops at the first visible message. An empty list gives false.
    /// </summary>
    public bool AreAnyMessagesVisible()
    {
      for (int i = 0; i < TrackedMessages.Count; ++i)
      {
        if (TrackedMessages[i].IsVisible())
        {
          return true;
        }
      }

      return false;
    }
  }
}
