/*
 * Fills GameConfig.PlayerSelectionData with the local player's hero, deck and hero level before a
 * game. In PvE, the node config can override the pre-game choices. A node with a fixed hero forces
 * that hero and level 1, and a non-empty node deck id replaces the chosen deck. Otherwise the
 * pre-game choices are used and the level is read from the local inventory. PvP always uses the
 * pre-game choices. In both paths the level is -1 when the HeroLevels toggle is off.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class GameConfigPlayerSelectionDataSetter
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }

        [Inject]
        public PlayerInventoryHolder InventoryHolder { private get; set; }

        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        public void SetLocalPlayerHeroAndDeckForPveGame(NodeConfig node)
        {
            // The resolved hero id is kept in a local so the level lookup below uses the same hero
            // that was stored.
            var heroId = GetHeroFromNode(node, PreGamePlayerSelectionModel);
            
            GameConfig.PlayerSelectionData.HeroId = heroId;
            GameConfig.PlayerSelectionData.DeckId = GetDeckFromNode(node, PreGamePlayerSelectionModel);
            
            if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
            {
                GameConfig.PlayerSelectionData.HeroLevel = GetHeroLevelFromNode(node, heroId);
            }
            else
            {
                GameConfig.PlayerSelectionData.HeroLevel = -1;
            }
        }

        private string GetHeroFromNode(NodeConfig node, PreGamePlayerSelectionModel playerChoice)
        {
            // FixedOnNode takes the node's hero, and any other selection mode takes the player's
            // pick.
            return node.PlayerConfig.HeroSelection == HeroSelectionMode.FixedOnNode
                ? node.PlayerConfig.HeroId
                : playerChoice.HeroId;
        }

        private string GetDeckFromNode(NodeConfig node, PreGamePlayerSelectionModel playerChoice)
        {
            // Unlike the hero, the deck is chosen by whether the node's DeckId is null or empty,
            // not by the selection mode. For example, a node DeckId of "" falls back to the
            // player's deck, even on a fixed-hero node.
            return string.IsNullOrEmpty(node.PlayerConfig.DeckId)
                ? playerChoice.DeckId
                : node.PlayerConfig.DeckId;
        }

        private int GetHeroLevelFromNode(NodeConfig node, string heroId)
        {
            // Fixed node heroes always play at level 1. Other heroes look up the inventory level
            // of the hero id chosen above.
            return node.PlayerConfig.HeroSelection == HeroSelectionMode.FixedOnNode
                ? 1
                : GetHeroLevelFromInventory(heroId);
        }

        private int GetHeroLevelFromInventory(string heroId)
        {
            var inventory = InventoryHolder.GetLocalPlayerInventory();
            return PlayerInventoryUtility.GetHeroLevel(heroId, inventory.Heroes);
        }

        /// <summary>
        /// This path has no node config, so the hero, deck and level all come from the pre-game
        /// choices and the inventory.
        /// </summary>
        public void SetLocalPlayerHeroAndDeckForPvpGame()
        {
            var heroId = PreGamePlayerSelectionModel.HeroId;
            
            GameConfig.PlayerSelectionData.HeroId = PreGamePlayerSelectionModel.HeroId;
            GameConfig.PlayerSelectionData.DeckId = PreGamePlayerSelectionModel.DeckId;
            
            if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
            {
                GameConfig.PlayerSelectionData.HeroLevel = GetHeroLevelFromInventory(heroId);
            }
            else
            {
                GameConfig.PlayerSelectionData.HeroLevel = -1;
            }
        }
    }
}
