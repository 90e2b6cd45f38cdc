/*
 * Builds gesture data by handing the gesture position to the entity's targetable view.
 */
using UnityEngine;

namespace BravoNor.Game
{
  public class EntityGestureDataFactory
  {
    [Inject] public EntityViewMapper ViewMap { private get; set; }

    public virtual EntityGestureData CreateGestureDataForEntity(int entityId, Vector2 gesturePosition)
    {
      TargetableViewObject targetView = ViewMap.GetViewObject(entityId) as TargetableViewObject;
      // A missing view, or one that is not a TargetableViewObject, gives data whose TargetEntity
      // is -1 and whose SourceEntity is 0.
      if (targetView == null)
      {
        return new EntityGestureData { TargetEntity = EntityGestureData.INVALID_ORDER_IN_TARGET_LOCATION };
      }

      return targetView.CreateGestureData(gesturePosition);
    }
  }
}
