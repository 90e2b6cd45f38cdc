/*
 * Plays a player's life display intro, first disabling its shield when the player's block table
 * can give no charge. The player's config comes from the current node config, chosen by whether
 * PlayerId is the local player. The animation completes straight after the intro starts, and
 * IsCompleted and CanYield return true unconditionally.
 */
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public class HeroLifeAnimation : EffectAnimation
    {
        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        public LifeView Life;
        public int PlayerId;

        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            // The shield state is settled before DoIntro starts.
            DisableShieldBasedOnConfig();

            Life.DoIntro();

            CompleteSignal.Dispatch(this);
        }

        private void DisableShieldBasedOnConfig()
        {
            NodeConfig nodeConfig = Graboid.GrabCurrentConfig();
            bool isLocalPlayer = GameModel.IsLocalPlayer(PlayerId);
            PlayerConfig config = isLocalPlayer ? nodeConfig.PlayerConfig : nodeConfig.OpponentConfig;
            SuperBlockTable blockTable = config.Parameters.SuperBlockTable;

            if (IsBlockDisabled(blockTable))
            {
                Life.DisableShield();
            }
        }

        private bool IsBlockDisabled(SuperBlockTable blockTable)
        {
            int totalCharge = 0;
            foreach (SuperBlockTableEntry entry in blockTable.TableEntries)
            {
                totalCharge += entry.ChargeAmount;
            }
            // The shield is disabled only when all charge amounts sum to zero, and an empty table
            // counts. For example, charges 2 and 0 keep the shield.
            return totalCharge == 0;
        }
    }
}
