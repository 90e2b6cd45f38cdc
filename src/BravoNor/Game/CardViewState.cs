/*
 * An immutable snapshot of how a card view is placed: lane, facedown flag and gravestone-spy
 * permission. The factory reads the spy permission from GravestoneInspectionModel when the
 * snapshot is made. A state created earlier keeps its old value if the model changes later.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public struct CardViewState
    {
        public readonly LaneType LaneType;
        public readonly bool IsFacedown;
        public readonly bool CanSpyOnGravestone;

        public CardViewState(LaneType laneType, bool isFacedown, bool canSpyOnGravestone)
        {
            LaneType = laneType;
            IsFacedown = isFacedown;
            CanSpyOnGravestone = canSpyOnGravestone;
        }
    }

    public class CardViewStateFactory
    {
        [Inject]
        public GravestoneInspectionModel GravestoneInpsectionModel { private get; set; }

        /// <summary>
        /// The parameter order here (isFacedown, laneType) differs from the constructor's
        /// (laneType, isFacedown, ...).
        /// </summary>
        public CardViewState Create(bool isFacedown, LaneType laneType)
        {
            bool canSpyOnGravestones = GravestoneInpsectionModel.CanSpyOnGravestones();
            return new CardViewState(laneType, isFacedown, canSpyOnGravestones);
        }
    }
}
