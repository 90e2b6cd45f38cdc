/*
 * A debug menu node with one child per progression node, kept in the list's order. Each child is
 * named and labelled by its node id, and clicking it dispatches UnlockToSignal with that
 * progression node. The children are built once in the constructor from the list as it is then.
 */
using BravoNor.Common;
using BravoNor.Progression;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using Logger = BravoNor.Application.Logger;

namespace BravoNor.Utilities
{
	public class JumpToLevelDebugEntryNode : DebugEntryNode
	{
		private readonly List<ProgressionNode> OrderedNodes;
		public Signal<ProgressionNode> UnlockToSignal { get; private set; }

		public JumpToLevelDebugEntryNode(List<ProgressionNode> orderedNodes)
		{
			UnlockToSignal = new Signal<ProgressionNode>();
			OrderedNodes = orderedNodes;
			AddChildrenForUguiMenuRenderer();
		}

		private void AddChildrenForUguiMenuRenderer()
		{
			foreach (ProgressionNode n in OrderedNodes)
			{
				// The local copy gives each lambda its own captured node, so every child
				// dispatches and labels its own entry.
				ProgressionNode selectedProgressionNode = n;
				NotifierDebugEntryNode child = new NotifierDebugEntryNode
				{
					Depth = Depth + 1,
					Parent = this,
					Name = selectedProgressionNode.NodeId,
					Label = new LabelProvider(() => selectedProgressionNode.NodeId)
				};
				child.Clicked.AddListener(() =>
				{
					UnlockToSignal.Dispatch(selectedProgressionNode);
				});
				Children.Add(child);
			}
		}
	}
}
