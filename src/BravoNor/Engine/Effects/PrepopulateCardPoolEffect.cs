namespace BravoNor.Engine.Effects
{
    /*  Effect that is used by the client to create cards in the project pool. This effect will be resolved immediately
     *  before any other effects as there is no cards already in existence when the client starts to load.
     *
     *  \ingroup effects
     */
    public class PrepopulateCardPoolEffect : NonBlockingEffect
    {
        /// <summary>
        /// How many cards the client creates in the pool before any other effect. It is 0 after a
        /// pool reset.
        /// </summary>
        public int NumCardsToCreate;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.NumCardsToCreate = 0;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The base copy runs first, then the count is copied.
            base.DeepCopyFrom(source, instanceManager);

            this.NumCardsToCreate = ((PrepopulateCardPoolEffect) source).NumCardsToCreate;
        }
    }
}
