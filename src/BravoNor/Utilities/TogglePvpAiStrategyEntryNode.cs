/*
 * Clickable entry that moves to the next PvpAIStrategy value on each click, wrapping to the first,
 * then dispatches the new value. The label shows the value after the base label.
 */
using BravoNor.Game;
using strange.extensions.signal.impl;
using System;

namespace BravoNor.Utilities
{
    public class TogglePvpAiStrategyEntryNode : ActionableEntryNode
    {
        public TogglePvpAiStrategyEntryNode(PvpAIStrategy currentValue)
        {
            ValueChangedSignal = new Signal<PvpAIStrategy>();
            CurrentValue = currentValue;
        }

        public Signal<PvpAIStrategy> ValueChangedSignal { get; private set; }

        public override void HandleClicked()
        {
            CurrentValue = NextEnum();
            ValueChangedSignal.Dispatch(CurrentValue);
        }

        private PvpAIStrategy NextEnum()
        {
            PvpAIStrategy[] values = (PvpAIStrategy[])Enum.GetValues(typeof(PvpAIStrategy));
            int currentIndex = Array.IndexOf(values, CurrentValue) + 1;
            // The order follows Enum.GetValues, which sorts by underlying value. With three
            // values, index 2 plus 1 equals Length 3, so the result wraps to values[0]. An
            // undefined value gives IndexOf -1, so the result is also the first value.
            return values.Length == currentIndex ? values[0] : values[currentIndex];
        }

        public override string GetLabel()
        {
            return $"{base.GetLabel()}: {CurrentValue}";
        }

        private PvpAIStrategy CurrentValue;
    }
}
