/*
 * View for a player's sun count. It keeps a shown available amount and a separate hidden one, each
 * with its own deduct call and getter, and plays increment, decrement and intro animations. It
 * also builds set, reset and deduct effect animations through a factory the caller passes in.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public interface SunCountView : ViewObject
    {
        void SetEntityId(int entityId);
        void DeductSun(int amountToDeduct, bool hideAmount);
        void DeductHiddenSun(int amountToDeduct);
        void SetAvailableSun(int amount);

        int GetAvailableSun();
        int GetHiddenAvailableSun();

        // Visuals
        void DoIncrementAnimation();
        void DoDecrementAnimation();
        void DoIntro();
        float GetDeductAnimationTime();

        // Animation Factory Stuffs
        EffectAnimation CreateSetAvailableSunAnimation(EffectAnimationFactory factory, int amountGained, int availableSun);
        EffectAnimation CreateResetAvailableSunAnimation(EffectAnimationFactory factory, int availableSun);
        EffectAnimation CreateDeductSunAnimation(EffectAnimationFactory factory, DebuffInfo info);
    }
}
