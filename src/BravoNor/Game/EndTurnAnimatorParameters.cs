using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Animator parameter handles used by EndTurnButtonView, converted from the parameter names.
    /// </summary>
    public static class EndTurnAnimatorParameters
    {
        public static AnimationParameter InputActiveBool = (AnimationParameter)"InputActive";
        public static AnimationParameter CardsPlayableBool = (AnimationParameter)"CardsPlayable";
    }
}
