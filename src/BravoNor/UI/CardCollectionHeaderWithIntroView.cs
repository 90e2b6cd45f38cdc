/*
 * Adds an intro animation to the header: Show fires the configured trigger when an Animator is
 * assigned.
 */
using UnityEngine;

namespace BravoNor.UI {
  public class CardCollectionHeaderWithIntroView : CardCollectionHeaderView {
    public Animator Animator;
    public string ShowTrigger;

    public void Show() {
      if (Animator != null) {
        Animator.SetTrigger(ShowTrigger);
      }
    }
  }
}
