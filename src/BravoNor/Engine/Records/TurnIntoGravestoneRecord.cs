/*
 * Effect record of type TurnIntoGravestone that carries an EntityState for the card. The state
 * object is created once and kept. On return to the pool the base reset runs first, then CardState
 * is reset in place.
 */
namespace BravoNor.Engine.Records
{
    public class TurnIntoGravestoneRecord : EffectRecord
    {
        public TurnIntoGravestoneRecord()
        {
            RecordType = RecordType.TurnIntoGravestone;
        }

        #region Fields

        public readonly EntityState CardState = new EntityState();

        #endregion

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            CardState.Reset();
        }
    }
}
