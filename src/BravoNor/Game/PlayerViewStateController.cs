/*
 * Sets a player view's Animator parameters from a player entity. It wraps the object's Animator
 * and applies the Plants and Zombies parameters through the base class's SetParameterForComponent,
 * keyed by the Plants and Zombies component types.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    public class PlayerViewStateController : ViewStateController
    {
        public static readonly AnimationParameter PlantsParameter = new AnimationParameter { Name = "Plants" };
        public static readonly AnimationParameter ZombiesParameter = new AnimationParameter { Name = "Zombies" };

        public PlayerViewStateController(global::BravoNor.Common.AnimatorController animator)
            : base(animator)
        {
        }

        /// <summary>
        /// Uses the Animator on the given object. Unity's GetComponent returns null when there is
        /// none, and that null is wrapped as is.
        /// </summary>
        public static PlayerViewStateController GetInstance(GameObject playerView)
        {
            var animator = new global::BravoNor.Common.AnimatorController(playerView.GetComponent<Animator>());
            return new PlayerViewStateController(animator);
        }

        public void SetState(Entity player)
        {
            SetParameterForComponent<Plants>(PlantsParameter, player);
            SetParameterForComponent<Zombies>(ZombiesParameter, player);
        }
    }
}
