/*
 * Picks the name of the board to load for the coming match. For PvP it loads the board list
 * resource and picks an entry at random, falling back to "Stadium" when the resource is missing or
 * lists no boards. For PvE it reads the current node's board config and picks the plants or
 * zombies board by the side the local player chose. It returns an empty string when there is no
 * current node.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.PVP;
using UnityEngine;

namespace BravoNor.Game
{
    public class BoardNameDecider
    {
        public const string PVP_BOARDS_PATH    = "Pvp/PvpBoards";
        public const string DEFAULT_PVP_BOARD_NAME = "Stadium";

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public ResourceLoader Loader { private get; set; }

        /// <summary>
        /// Virtual, so a subclass can substitute its own choice.
        /// </summary>
        public virtual string Decide()
        {
            bool isPvp = MatchType.IsPvp();
            return isPvp ? ChoosePvpBoardName() : ChoosePveBoardName();
        }

        string ChoosePvpBoardName()
        {
            var boardListProvider = Loader.LoadResource<PvpBoardsScriptableObject, PvpBoardListProvider>(BoardNameDecider.PVP_BOARDS_PATH);
            if(boardListProvider == null)
                return DEFAULT_PVP_BOARD_NAME;
            
            List<PvpBoardConfig> boardConfigs = boardListProvider.GetBoardNames();
            return boardConfigs.Count == 0 ? DEFAULT_PVP_BOARD_NAME : ChooseRandomBoard(boardConfigs);
        }

        string ChooseRandomBoard(IList<PvpBoardConfig> boardNames)
        {
            // A new System.Random is built on each call. Next(Count) yields 0 to Count-1, so with
            // three configs the index is 0, 1 or 2.
            System.Random randomBoard = new System.Random();
            int randomIndex = randomBoard.Next(boardNames.Count);
            return boardNames[randomIndex].Name;

        }

        string ChoosePveBoardName()
        {
            NodeConfig currentNodeConfig = Graboid.GrabCurrentConfig();
            // With no current node there is no board config to read, so an empty name is returned
            // instead.
            if (currentNodeConfig == null)
                return String.Empty;
            
            return GameConfig.LocalPlayerChosePlants() ? currentNodeConfig.BoardConfig.PlantsBoardName : currentNodeConfig.BoardConfig.ZombiesBoardName;
        }
    }
}
