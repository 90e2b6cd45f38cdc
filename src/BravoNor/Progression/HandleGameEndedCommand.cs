/*
 * Sets the shared game model to GameOver before dispatching GameEndedSignal, so anything reacting
 * to the signal already sees the game-over state.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using UnityEngine;
using BravoNor.CopernicusEvents;

namespace BravoNor.Progression
{
    public class HandleGameEndedCommand : HeroesCommand
    {        
        [Inject]
        public GameEndedSignal GameEndedSignal {private get; set;}

        [Inject]
        public GameModel GameModel {private get; set;}

        public override void Execute()
        {
            GameModel.GameState = GameState.GameOver;
			GameEndedSignal.Dispatch();
        }
    }
}
