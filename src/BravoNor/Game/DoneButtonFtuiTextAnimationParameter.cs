/*
 * Holds the shared EnterTrigger animator parameter that DoneButtonTextHintView fires to play its
 * entry animation.
 */
namespace BravoNor.Game
{
    public static class DoneButtonFtuiTextAnimationParameter
    {
        public static AnimationParameter EnterTrigger = new AnimationParameter()
        {
            Name = "EnterTrigger"
        };
    }
}
