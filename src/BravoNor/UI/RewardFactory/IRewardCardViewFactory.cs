/*
 * Builds a card frame configuration for a card id in a method marked pure, and sets up a non-null
 * card view for a card id.
 */
using BravoNor.Engine;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.UI.RewardFactory
{
    public interface IRewardCardViewFactory
    {
        [PureAttribute]
        CollectionCardFrameViewConfiguration CreateCardFrameConfig( int cardId );

        void SetupCardView( [NotNullAttribute]CollectionCardFrameView cardView, int cardId );
    }
}
