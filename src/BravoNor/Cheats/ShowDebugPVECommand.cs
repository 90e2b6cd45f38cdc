/*
 * Switches into a test PVE session. It fetches the nodes of the progression named
 * MainProgressionPath and throws if there are none. It then sets the match to PVE test mode,
 * points the game config at the first node, and has the screen loader pop all screens and show the
 * cheat PVE menu.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.PVE;
using BravoNor.Progression;
using UnityEngine;

namespace BravoNor.Cheats
{
    public class ShowDebugPVECommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            List<ProgressionNode> nodes = ProgressionUtility.GetProgressionNodesForProgressionName("MainProgressionPath");
            // The empty case throws with a named message before reaching nodes[0], which would
            // otherwise fail with a bare index error.
            if (nodes.Count == 0)
            {
                throw new System.InvalidOperationException("No nodes for progression named: MainProgressionPath");
            }
            MatchType.SetToPveMatch(PveMode.Test);
            GameConfig.ProgressionNode = nodes[0];
            // The screen's prefab path list and name are filled in before the screen is handed to
            // the loader.
            Screen.PrefabPaths.Add("Prefabs/UI/Cheats/PVEUI");
            Screen.Name = "PVEMenu";
            ScreenLoader.PopAllAndShow(Screen);
        }
    }
}
