using System.Linq;

using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  An blocking effect that instructs the client requests that the player select entities (cards or otherwise) to Belong
     *  to something else. This could be used for anything in the game that requires that a player to select an index in a
     *  list. Each instance requires one response from the player.
     *
     *  See the **ServerModel.WaitingOnTargetSelection** state for more information about the targeting process.
     *
     *  When this blocking effect is first invoked, the card should not have been tapped (i.e. has not paid any of its costs).
     *  If its cancelled, the card must replay this blocking effect at some point.
     *
     *  \ingroup effects
     */
    public class ChooseTargetBlockingEffect : BlockingEffect
    {
        /*  The phase of the selection this blocking effect represents. Some cards have targets that are always the same on an activation.
            For example, Nightshade and Ghost Pepper cannot attack 'adjacent' zombies, so all of their target lists will be identical
            for each activation of their card. Primary selection is when the targeting is done for this first time.
         */
        public TargetingPhase Phase;
        
        /*  Overridden events and methods
            ---------------------------------------------*/
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // The base reset runs first and Phase is written afterwards, so Primary is the last
            // value written.
            base.HandleReturnToPool(instanceManager);
            
            // A reused instance comes back as a first-time selection. Any later phase has to be
            // set explicitly by whoever takes it from the pool.
            this.Phase = TargetingPhase.Primary;
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);
            
            // Phase is copied after the base copy, so the copy ends up with the source's phase. A
            // non-primary selection stays non-primary.
            this.Phase = ((ChooseTargetBlockingEffect) source).Phase;
        }
    }
}
