/*
 * Holds the source and target entity ids of a tap or drag gesture. TappedEntityId and
 * DroppedOnEntityId both alias TargetEntity, and DraggedEntityId aliases SourceEntity.
 */
namespace BravoNor.Game
{
  public class EntityGestureData
  {
    /// <summary>
    /// Sentinel value -1, also written to TargetEntity when no targetable view exists.
    /// </summary>
    public const int INVALID_ORDER_IN_TARGET_LOCATION = -1;

    public int SourceEntity;
    public int TargetEntity;
    public bool Handled = false;
    public int OrderInTargetLocation;

    public int TappedEntityId { get { return TargetEntity; } set { TargetEntity = value; } }
    public int DraggedEntityId { get { return SourceEntity; } set { SourceEntity = value; } }
    public int DroppedOnEntityId { get { return TargetEntity; } set { TargetEntity = value; } }
  }
}
