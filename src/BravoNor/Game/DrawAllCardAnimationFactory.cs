/*
 * Builds a DrawAllCardsAnimation from draw records: gets an instance from the effect animation
 * factory, adds each record's card under its hand id, then sets the draw type. An empty record
 * list yields an animation with no hands, which completes as soon as it starts.
 */
namespace BravoNor.Game
{
    using System.Collections.Generic;
    using BravoNor.Engine.Records;

    
    public class DrawAllCardAnimationFactory
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        public DrawAllCardsAnimation BuildAnimationFromRecordList(IEnumerable<DrawCardRecord> recordList, DrawAnimationType drawType)
        {
            var animation = AnimationFactory.GetEffectAnimationInstance<DrawAllCardsAnimation>();

            foreach(DrawCardRecord record in recordList)
            {
                animation.AddCardToDraw(record.Card, record.HandId);
            }

            animation.SetAnimationType(drawType);
            return animation;
        }
    }
}
