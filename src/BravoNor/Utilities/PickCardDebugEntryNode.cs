/*
 * Debug entry that lists cards as clickable children. Each name and int pair becomes a
 * NotifierDebugEntryNode labelled with the name, and clicking that child dispatches
 * PickedCardSignal with the pair's int. Updating the list clears all existing children and
 * rebuilds them.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class PickCardDebugEntryNode : DebugEntryNode
    {
        public PickCardDebugEntryNode()
        {
            PickedCardSignal = new Signal<int>();
            // The default constructor stores an empty list but creates no children.
            CardNamesAndGuids = new List<KeyValuePair<string, int>>();
        }

        public PickCardDebugEntryNode(List<KeyValuePair<string, int>> cardNamesAndRecords)
        {
            PickedCardSignal = new Signal<int>();
            UpdateCardNamesAndRecords(cardNamesAndRecords);
        }

        public Signal<int> PickedCardSignal { get; private set; }

        public void UpdateCardNamesAndRecords(List<KeyValuePair<string, int>> cardNamesAndRecords)
        {
            Children.Clear();
            CardNamesAndGuids = cardNamesAndRecords;
            AddChildrenForUguiMenuRenderer();
        }

        private void AddChildrenForUguiMenuRenderer()
        {
            foreach (KeyValuePair<string, int> selectedCardNameAndGuid in CardNamesAndGuids)
            {
                string cardName = selectedCardNameAndGuid.Key;
                // Children take Depth one below this node's current Depth; changing Depth later
                // does not update them.
                NotifierDebugEntryNode notifierDebugEntryNode = new NotifierDebugEntryNode
                {
                    Depth = Depth + 1,
                    Parent = this,
                    Name = cardName,
                    Label = () => cardName,
                };
                // The lambda captures this iteration's pair, so each child reports its own int.
                notifierDebugEntryNode.Clicked.AddListener(() => PickedCardSignal.Dispatch(selectedCardNameAndGuid.Value));
                Children.Add(notifierDebugEntryNode);
            }
        }

        private List<KeyValuePair<string, int>> CardNamesAndGuids;
    }
}
