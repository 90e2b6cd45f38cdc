/*
 * Quest constraint tying a quest to one progression node. ToComparer captures the GameConfig's
 * ProgressionNode, and NodeIdComparer's Matches ignores the effect and compares the stored id with
 * that node's id.
 */
using System;
using BravoNor.Engine;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class PveNodeIdConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public string NodeId { get; set; }

        public string GetName()
        {
            return null;
        }

        public EffectComparer ToComparer( IInjectionBinder binder )
        {
            return new NodeIdComparer( NodeId, binder.GetInstance<GameConfig>().ProgressionNode );
        }
    }

    public class NodeIdComparer : EffectComparer
    {
        private readonly string NodeId;
        private readonly ProgressionNode ProgressionNode;

        public NodeIdComparer(string nodeId, ProgressionNode progressionNode)
        {
            NodeId = nodeId;
            ProgressionNode = progressionNode;
        }
        
        public bool Matches( Effect effect )
        {
            // The string == compares by value and is case-sensitive, and NodeId is read at call
            // time rather than when the comparer is built.
            return NodeId == ProgressionNode.NodeId;
        }
    }
}
