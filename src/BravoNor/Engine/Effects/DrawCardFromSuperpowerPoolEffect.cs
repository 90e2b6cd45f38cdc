/*
 * Names, by id, the hand that receives a drawn card and the superpower pool the card comes from.
 * Unlike DrawCardFromSubsetEffect, the hand id here is a plain field, so the pool reset restores
 * it to -1 and the deep copy carries it over itself.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes a card to be drawn.
     * 
     *  \ingroup effects
     */
    public class DrawCardFromSuperpowerPoolEffect : NonBlockingEffect
    {
        public int HandId = -1;
        public int SuperpowerPoolId = -1;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.HandId = -1;
            this.SuperpowerPoolId = -1;
            
            base.HandleReturnToPool(instanceManager);
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.HandId = ((DrawCardFromSuperpowerPoolEffect) source).HandId;
            this.SuperpowerPoolId = ((DrawCardFromSuperpowerPoolEffect) source).SuperpowerPoolId;

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
