/*
 * Builds a flat, ordered list of path and node pairs that describe debug menu entries; callers
 * read the list through GetEntries. Each entry kind has three overloads: path only, path with
 * text, and path with a LabelProvider. The first two pass through to the third. Each third
 * overload builds the node and, for most kinds, connects the caller's callback to it. It then
 * hands the node to the LabelProvider form of AddEntry, which sets the label and appends the pair.
 * Nodes are returned so callers can keep a reference to what they registered.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Collects entries keyed by slash-separated path; overloads without a label use the last path
    /// segment, and with a string label wrap it in a constant provider.
    /// </summary>
    public class DebugMenuEntrySet
    {
        /// <summary>
        /// Adapts a delegate to the detail list node so callers need no subclass.
        /// </summary>
        private class DelegatingDetailListDebugEntryNode : DetailListDebugEntryNode
        {
            /// <summary>
            /// The getter is stored, not called, so a detail list reflects whatever the delegate
            /// returns at the moment it is read.
            /// </summary>
            private readonly Func<IList<string>> DelegatingFunc;

            public DelegatingDetailListDebugEntryNode(Func<IList<string>> delegatingFunc)
            {
                DelegatingFunc = delegatingFunc;
            }

            /// <summary>
            /// Nothing is cached, so each call runs the delegate again and may return a different
            /// list.
            /// </summary>
            public override IList<string> GetDetails()
            {
                return DelegatingFunc();
            }
        }

        /// <summary>
        /// Duplicate paths are kept as separate pairs; nothing here merges them.
        /// </summary>
        private readonly List<KeyValuePair<string, DebugEntryNode>> Entries = new List<KeyValuePair<string, DebugEntryNode>>();

        public List<KeyValuePair<string, DebugEntryNode>> GetEntries()
        {
            // The live list is returned, not a copy.
            return Entries;
        }

        public void AddEntry(string path, DebugEntryNode entry)
        {
            // Only the label is derived from the path; the full path is still stored as the key.
            AddEntry(path, StripPath(path), entry);
        }

        public void AddEntry(string path, string label, DebugEntryNode entry)
        {
            // The lambda captures this one string, so the label never changes afterwards; pass a
            // LabelProvider to get text that changes.
            AddEntry(path, () => label, entry);
        }

        /// <summary>
        /// Every add method ends here, and this is the only place Entries grows. A null entry
        /// throws on the Label assignment before anything is appended.
        /// </summary>
        public void AddEntry(string path, LabelProvider labelProvider, DebugEntryNode entry)
        {
            // Any label already on the node is overwritten.
            entry.Label = labelProvider;
            // Pairs stay in call order, so the list's order is the order the entries were
            // registered.
            Entries.Add(new KeyValuePair<string, DebugEntryNode>(path, entry));
        }

        public InformationalEntryNode AddInfoEntry(string path)
        {
            return AddInfoEntry(path, StripPath(path));
        }

        public InformationalEntryNode AddInfoEntry(string path, string label)
        {
            return AddInfoEntry(path, () => label);
        }

        public InformationalEntryNode AddInfoEntry(string path, LabelProvider label)
        {
            InformationalEntryNode entry = new InformationalEntryNode();
            // An informational node gets no callback; it carries only its path and label.
            AddEntry(path, label, entry);
            return entry;
        }

        public NotifierDebugEntryNode AddActionEntry(string path, Action action)
        {
            return AddActionEntry(path, StripPath(path), action);
        }

        public NotifierDebugEntryNode AddActionEntry(string path, string label, Action action)
        {
            return AddActionEntry(path, () => label, action);
        }

        public NotifierDebugEntryNode AddActionEntry(string path, LabelProvider labelProvider, Action action)
        {
            NotifierDebugEntryNode entry = new NotifierDebugEntryNode();
            // The action is attached before the node is registered, so it is already connected by
            // the time the entry appears in the list.
            entry.Clicked.AddListener(action);
            AddEntry(path, labelProvider, entry);
            return entry;
        }

        public ToggleDebugEntryNode AddToggleEntry(string path, bool initialState, Action<bool> onToggled)
        {
            return AddToggleEntry(path, StripPath(path), initialState, onToggled);
        }

        public ToggleDebugEntryNode AddToggleEntry(string path, string label, bool initialState, Action<bool> onToggled)
        {
            return AddToggleEntry(path, () => label, initialState, onToggled);
        }

        public ToggleDebugEntryNode AddToggleEntry(string path, LabelProvider label, bool initialState, Action<bool> onToggled)
        {
            // The initial state goes to the constructor, and onToggled is attached afterwards, so
            // it cannot hear anything raised during construction.
            ToggleDebugEntryNode entry = new ToggleDebugEntryNode(initialState);
            entry.ValueChangedSignal.AddListener(onToggled);
            AddEntry(path, label, entry);
            return entry;
        }

        public DetailListDebugEntryNode AddDetailListEntry(string path, Func<IList<string>> listGetter)
        {
            return AddDetailListEntry(path, StripPath(path), listGetter);
        }

        public DetailListDebugEntryNode AddDetailListEntry(string path, string label, Func<IList<string>> listGetter)
        {
            return AddDetailListEntry(path, () => label, listGetter);
        }

        public DetailListDebugEntryNode AddDetailListEntry(string path, LabelProvider label, Func<IList<string>> listGetter)
        {
            // The wrapper lets a plain Func serve as a DetailListDebugEntryNode, and it is
            // returned as that base type.
            DelegatingDetailListDebugEntryNode entry = new DelegatingDetailListDebugEntryNode(listGetter);
            AddEntry(path, label, entry);
            return entry;
        }

        public DebugInputFieldCanvasComponent AddInputFieldEntry(string path, ResourceInstantiator resourceInstantiator, string startingString, Action<string> onChange)
        {
            return AddInputFieldEntry(path, StripPath(path), resourceInstantiator, startingString, onChange);
        }

        public DebugInputFieldCanvasComponent AddInputFieldEntry(string path, string label, ResourceInstantiator resourceInstantiator, string startingString, Action<string> onChange)
        {
            return AddInputFieldEntry(path, () => label, resourceInstantiator, startingString, onChange);
        }

        public DebugInputFieldCanvasComponent AddInputFieldEntry(string path, LabelProvider label, ResourceInstantiator resourceInstantiator, string startingString, Action<string> onChange)
        {
            // The constructor takes onChange before startingString, which is the reverse of this
            // method's parameter order, so keep the arguments in this order when editing.
            DebugInputFieldCanvasComponent debugInputFieldCanvasComponent = new DebugInputFieldCanvasComponent(resourceInstantiator, onChange, startingString);
            AddEntry(path, label, debugInputFieldCanvasComponent);
            return debugInputFieldCanvasComponent;
        }

        /// <summary>
        /// Clamps into [minValue, maxValue] before forwarding; with 0..10, 15 becomes 10 and -3
        /// becomes 0. minValue above maxValue always yields maxValue.
        /// </summary>
        public Action<int> CreateCappedValueSetter(int minValue, int maxValue, Action<int> setValue)
        {
            // The returned closure registers nothing itself; it is meant to be passed as the
            // setValue of an integer entry, for example.
            return val =>
            {
                // Raising to the minimum first and then lowering to the maximum decides the
                // inverted case: with min 5, max 2 and val 3, Max gives 5, then Min gives 2.
                int cappedValue = Math.Max(minValue, val);
                cappedValue = Math.Min(maxValue, cappedValue);
                setValue(cappedValue);
            };
        }

        public IntDataDebugEntryNode AddIntDataEntry(string path, int initialValue, Action<int> setValue, bool hideLabel = false)
        {
            return AddIntDataEntry(path, StripPath(path), initialValue, setValue, hideLabel);
        }

        public IntDataDebugEntryNode AddIntDataEntry(string path, string label, int initialValue, Action<int> setValue, bool hideLabel = false)
        {
            return AddIntDataEntry(path, () => label, initialValue, setValue, hideLabel);
        }

        /// <summary>
        /// Every label overload funnels here; hideLabel defaults to false through the shorter
        /// overloads.
        /// </summary>
        public IntDataDebugEntryNode AddIntDataEntry(string path, LabelProvider label, int initialValue, Action<int> setValue, bool hideLabel = false)
        {
            // Data is set before the listener is added, so setValue is not called for the initial
            // value.
            IntDataDebugEntryNode dataEntry = new IntDataDebugEntryNode
            {
                Data = initialValue,
                HideLabel = hideLabel
            };
            dataEntry.ValueChangedSignal.AddListener(setValue);
            AddEntry(path, label, dataEntry);
            return dataEntry;
        }

        public FloatDataDebugEntryNode AddFloatDataEntry(string path, float initialValue, float stepSize, Action<float> setValue, bool hideLabel = false)
        {
            return AddFloatDataEntry(path, StripPath(path), initialValue, stepSize, setValue, hideLabel);
        }

        public FloatDataDebugEntryNode AddFloatDataEntry(string path, string label, float initialValue, float stepSize, Action<float> setValue, bool hideLabel = false)
        {
            return AddFloatDataEntry(path, () => label, initialValue, stepSize, setValue, hideLabel);
        }

        public FloatDataDebugEntryNode AddFloatDataEntry(string path, LabelProvider label, float initialValue, float stepSize, Action<float> setValue, bool hideLabel = false)
        {
            // The step size is fixed at construction. As with the integer entry, Data is assigned
            // before the listener is attached.
            FloatDataDebugEntryNode dataEntry = new FloatDataDebugEntryNode(stepSize)
            {
                Data = initialValue,
                HideLabel = hideLabel
            };
            // The listener is attached before the entry joins the list, so any later value change
            // reaches setValue.
            dataEntry.ValueChangedSignal.AddListener(setValue);
            AddEntry(path, label, dataEntry);
            return dataEntry;
        }

        /// <summary>
        /// An integer entry that starts at the provider's current value.
        /// </summary>
        public IntDataDebugEntryNode AddValueEntry(string path, ValueProvider valueProvider, Action<int> setValue)
        {
            // The provider is called only once, here. Later changes in its source do not update
            // the entry, and the label comes from the path's last segment.
            return AddIntDataEntry(path, valueProvider(), setValue);
        }

        /// <summary>
        /// "Cards/Give/Sun" gives "Sun"; a path without slashes is returned whole, and a trailing
        /// slash gives an empty label.
        /// </summary>
        private string StripPath(string fullPath)
        {
            // String.Split never returns an empty array for a non-null string, so the last index
            // is always valid: "" gives [""] and an empty label. A null path throws
            // NullReferenceException.
            var splitPath = fullPath.Split(new[] { '/' });
            return splitPath[splitPath.Length - 1];
        }
    }
}
