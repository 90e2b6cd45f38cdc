/*
 * A tappable hero portrait: tapping dispatches a signal, two animator triggers give an animated or
 * an immediate reveal, and the sprite is looked up by hero id.
 */
using BravoNor.HeroSelect;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {
  public class CardCollectionHeroIconView : MonoBehaviour {
    public HeroIconResourceConfig HeroIconSet;
    public Image HeroIcon;

    public Signal OnTappedSignal = new Signal();
    public Animator Animator;
    public string RevealAnimTrigger;
    public string SnapShowAnimTrigger;

    public void Show() {
      if (Animator != null) {
        Animator.SetTrigger(RevealAnimTrigger);
      }
    }

    public void SnapShow() {
      if (Animator != null) {
        Animator.SetTrigger(SnapShowAnimTrigger);
      }
    }

    public void SetHeroIcon(string heroId) {
      // Does nothing when the icon set or image is unassigned.
      if (HeroIconSet == null || HeroIcon == null) { return; }
      var heroIcon = HeroIconSet[heroId];
      HeroIcon.sprite = heroIcon;
    }

    public void Tapped() {
      OnTappedSignal.Dispatch();
    }
  }
}
