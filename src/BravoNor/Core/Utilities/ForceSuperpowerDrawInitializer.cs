/*
 * Scans a node's game events for ForceSuperpowerDrawConfig entries; other event types are skipped.
 * For each entry, it appends the listed card ids to the draw order of the superpower pool of the
 * first player of the configured faction. A config whose faction has no player entity changes
 * nothing.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public class ForceSuperpowerDrawInitializer
    {
        [Inject]
        public PlayerEntityFinder PlayerFinder { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void InitializeEvents(NodeConfig node)
        {
            foreach (var gameEvent in node.GameEvents)
            {
                var forceDrawConfig = gameEvent as ForceSuperpowerDrawConfig;
                if (null == forceDrawConfig)
                    continue;
                
                AddForceDraw(forceDrawConfig);
            }
        }

        private void AddForceDraw(ForceSuperpowerDrawConfig forceDrawConfig)
        {
            var factionType = FactionUtils.GetFactionClassType(forceDrawConfig.PlayerFaction);
            var entity = PlayerFinder.FindFirstPlayerEntityOfFaction(factionType);
            if (null != entity)
            {
                var superpowerDrawnPool = PlayerUtils.GetSuperpowerPoolEntityFromPlayer(entity, Model);
                // The DrawOrder component is created if missing and cast to CardIdQueue. AddRange
                // appends after any ids already queued, so several configs for one faction stack
                // in event order.
                var drawnQueue = (CardIdQueue) superpowerDrawnPool.GetOrAddComponent<DrawOrder>();
                drawnQueue.CardIds.AddRange(forceDrawConfig.CardIds);
            }
        }
    }
}
