/*
 * Shows a daily-battle day marker by setting its label text and three Animator bool parameters.
 * The parameter names come from the inspector.
 */
using UnityEngine;
using TMPro;

namespace BravoNor.DailyBattle
{
  public class DailyBattleDayMarkerView : MonoBehaviour
  {
    public TextMeshProUGUI Label;

    public Animator Animator;
    public string CurrentAnimParam;
    public string CompletedAnimParam;
    public string MissedAnimParam;

    public void SetLabel(string label)
    {
      // An unassigned Label or Animator silently skips the update instead of throwing.
      if (Label != null)
        Label.text = label;
    }

    public void SetCurrent(bool isCurrent)
    {
      if (Animator != null)
        Animator.SetBool(CurrentAnimParam, isCurrent);
    }

    public void SetCompleted(bool isCompleted)
    {
      if (Animator != null)
        Animator.SetBool(CompletedAnimParam, isCompleted);
    }

    public void SetMissed(bool isMissed)
    {
      if (Animator != null)
        Animator.SetBool(MissedAnimParam, isMissed);
    }
  }
}
