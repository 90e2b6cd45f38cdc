/*
 * Tree model for the debug menu. Each node has an optional Parent, a Children list, and a Name and
 * Depth that callers set; a delegate produces the label. The abstract subclasses mark the node
 * kinds: clickable nodes, nodes with detail lists, and nodes that supply GameObjects.
 * InformationalEntryNode adds nothing to the base class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class InformationalEntryNode : DebugEntryNode
    {
    }

    public abstract class ActionableEntryNode : DebugEntryNode
    {
        public abstract void HandleClicked();
    }

    public abstract class DetailListDebugEntryNode : DebugEntryNode
    {
        public abstract IList<string> GetDetails();
    }

    public abstract class CanvasComponentDebugEntryNode : DebugEntryNode
    {
        public abstract IList<GameObject> GetObjects();
    }

    public class DebugEntryNode
    {
        public DebugEntryNode()
        {
            Children = new List<DebugEntryNode>();
        }

        public DebugEntryNode(DebugEntryNode parent)
        {
            Parent = parent;
            Children = new List<DebugEntryNode>();
        }

        public DebugEntryNode Parent { get; set; }

        public virtual List<DebugEntryNode> Children { get; private set; }

        public string Name { get; set; }

        public int Depth { get; set; }

        /// <summary>
        /// Defaults to an empty label, so GetLabel has a delegate to call unless null is assigned.
        /// </summary>
        public LabelProvider Label = () => string.Empty;

        public bool AlwaysRefreshLabel;

        public bool MatchedName(string otherName)
        {
            return otherName == Name;
        }

        public virtual string GetLabel()
        {
            return Label();
        }

        public virtual bool LabelNeedsRefresh()
        {
            return AlwaysRefreshLabel;
        }

        public int GetSiblingIndex()
        {
            if (Parent == null)
                return 0;

            // Returns -1 when Parent is set but this node was never added to the parent's Children
            // list.
            return Parent.Children.FindIndex(arg => arg == this);
        }
    }
}
