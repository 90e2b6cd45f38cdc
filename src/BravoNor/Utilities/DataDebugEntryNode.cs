/*
 * Typed value holder for debug entries. Every write to Data dispatches ValueChangedSignal with the
 * new value, even when the value is unchanged. The label shows the value in blue beneath the base
 * label, or shows the bare value alone when HideLabel is set.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public abstract class DataDebugEntryNode<T> : AbstractDataDebugEntryNode
    {
        private T DataField;

        protected DataDebugEntryNode()
        {
            ValueChangedSignal = new Signal<T>();
        }

        public bool HideLabel { get; set; }

        public Signal<T> ValueChangedSignal { get; private set; }

        public T Data
        {
            get
            {
                return DataField;
            }
            set
            {
                DataField = value;
                ValueChangedSignal.Dispatch(DataField);
            }
        }

        public override string GetLabel()
        {
            return HideLabel ? Data.ToString() : $"{base.GetLabel()}\n[<color={ColorUtils.ColorToHex(UguiDebugMenuStyle.ColorBlue)}>{Data}</color>]";
        }
    }
}
