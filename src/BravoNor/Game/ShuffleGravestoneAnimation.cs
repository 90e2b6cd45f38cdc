namespace BravoNor.Game
{
    /// <summary>
    /// Slides a gravestone from the lane it stood in to the lane it was shuffled to.
    /// </summary>
    public class ShuffleGravestoneAnimation : MoveCardToLaneAnimation
    {
        public void SetData(CardView gravestone, int targetLaneId, int oldLaneId, int orderInNewLane)
        {
            SetData(gravestone.GetCardEntityId(), targetLaneId, oldLaneId, orderInNewLane);
        }
    }
}
