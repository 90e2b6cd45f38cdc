/*
 * Handles a tap on the board: it asks the overlap finder which entity ids lie under the tap
 * position, picks one, and dispatches EntityTappedSignal with gesture data built for it. While
 * input is selecting a target, only an entity in the current effect's valid targets can be picked;
 * otherwise the first overlapped id wins. Nothing is dispatched when no entity qualifies or when
 * the gesture data has an OrderInTargetLocation of -1.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game {
  public class HandleBoardTappedCommand : HeroesCommand {

    
    [Inject]
    public Vector3 TapPosition { private get; set; }
    
    [Inject]
    public EntityGestureDataFactory GestureDataFactory { private get; set; }

    [Inject]
    public EntityTappedSignal EntityTappedSignal { private get; set; }

    [Inject]
    public ViewEntityOverlapFinder ViewEntityOverlapFinder { private get; set; }

    [Inject]
    public GameInputStateHolder InputState { private get; set; }

    [Inject]
    public GameFacadeDecider GameFacadeDecider { private get; set; }

    public override void Execute()
    {
      var overlappedEntities = ViewEntityOverlapFinder.GetOverlappedEntityIds(TapPosition);

      var target = PickTarget(overlappedEntities);
      if (target != -1)
      {
        SendGesture(target);
      }
    }

    private void SendGesture(int tappedEntityId)
    {
      var gestureData = GestureDataFactory.CreateGestureDataForEntity(tappedEntityId, TapPosition);
      var targetIsInValidLocation = gestureData.OrderInTargetLocation != -1;
      if (targetIsInValidLocation)
      {
        EntityTappedSignal.Dispatch(gestureData);
      }
    }

    private int PickTarget(IList<int> overlappedEntities)
    {
      // In both modes the order of the overlap list sets priority, so the first qualifying id
      // wins.
      return InputState.IsSelectingTarget() ? FindFirstSelectableTarget(overlappedEntities) : FindFirstTarget(overlappedEntities);
    }

    private int FindFirstTarget(IList<int> overlappedEntities)
    {
      return overlappedEntities.Count > 0 ? overlappedEntities[0] : -1;
    }

    /// <summary>
    /// Returns -1 when none of the overlapped ids is a valid target, even if other entities were
    /// under the tap.
    /// </summary>
    private int FindFirstSelectableTarget(IEnumerable<int> overlappedEntities)
    {
      var gameFacade = GameFacadeDecider.GetGameFacade();
      var targetsForCurrentEffect = gameFacade.FindValidTargetsFromCurrentEffect();

      foreach (var entityId in overlappedEntities)
      {
        if (targetsForCurrentEffect.Contains(entityId))
        {
          return entityId;
        }
      }

      return -1;
    }
  }
}
