/*
 * Clickable boolean entry: each click flips the stored value and dispatches the new one. The label
 * appends the value in green when true and red when false, and the constructor sets the value
 * without dispatching.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class ToggleDebugEntryNode : ActionableEntryNode
    {
        public ToggleDebugEntryNode(bool currentValue)
        {
            ValueChangedSignal = new Signal<bool>();

            CurrentValue = currentValue;
        }

        public Signal<bool> ValueChangedSignal { get; private set; }

        public override void HandleClicked()
        {
            // The value is flipped before dispatch, so listeners receive the new value.
            CurrentValue = !CurrentValue;
            ValueChangedSignal.Dispatch(CurrentValue);
        }

        public override string GetLabel()
        {
            return $"{base.GetLabel()}\n{GetTrueFalseString(CurrentValue)}";
        }

        private string GetTrueFalseString(bool value)
        {
            string color = ColorUtils.ColorToHex(value ? UguiDebugMenuStyle.ColorGreen : UguiDebugMenuStyle.ColorRed);
            return $"<color={color}>{value}</color>";
        }

        private bool CurrentValue;
    }
}
