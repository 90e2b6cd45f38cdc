/*
 * Sends a SelectTarget play for the local player's current gesture target to the select-target
 * service. Execute retains the command, marks the gesture handled and subscribes to the service's
 * success and failure events before processing. Whichever event fires unsubscribes both handlers
 * and releases the command; success also dispatches GameStateUpdatedSignal.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class SelectTargetCommand : HeroesCommand
	{
		[Inject]
		public EntityGestureData EntityGestureData { private get; set; }

		[Inject]
		public SelectTargetService SelectTargetService { private get; set; }

		[Inject]
		public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		public override void Execute()
		{
			// Retain keeps the command alive until a service callback calls Release.
			Retain();

			EntityGestureData.Handled = true;

			// Handlers are attached before SelectTarget runs so that a result reported during
			// Process is still caught.
			SelectTargetService.OnSuccess += HandleServiceSuccess;
			SelectTargetService.OnFailure += HandleServiceFailure;

			SelectTarget();
		}
		
		/// <summary>
		/// Process the SelectTarget Play
		/// </summary>
		void SelectTarget()
		{
			BravoNor.Engine.Dtos.Play play = Instances.Acquire<BravoNor.Engine.Dtos.Play>(true);
			play.Type = BravoNor.Engine.Dtos.PlayType.SelectTarget;
			play.PlayerId = GameModel.LocalPlayerId;
			play.OrderInTargetLocation = EntityGestureData.OrderInTargetLocation;
			play.Targets.Add(EntityGestureData.TargetEntity);

            SelectTargetService.Process(play);
            // The play goes back to the pool right after Process, so the service must not keep it
            // past that call.
            Instances.Return(play);
		}

		void HandleServiceFailure(ServiceFailure serviceFailure)
		{
			RemoveServiceHandlers();
			Release();
		}

		void HandleServiceSuccess()
		{
			RemoveServiceHandlers();
			GameStateUpdatedSignal.Dispatch();
			Release();
		}

		void RemoveServiceHandlers()
		{
			SelectTargetService.OnSuccess -= HandleServiceSuccess;
			SelectTargetService.OnFailure -= HandleServiceFailure;
		}
	}
}
