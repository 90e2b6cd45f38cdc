using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Ends the freeze shown on a card that is no longer slowed; a card with no freeze shown, or
    /// no view, is left as it is.
    /// </summary>
    public class UnslowedRecordProcessor
    {
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        public virtual void ProcessRecord(UnslowRecord record)
        {
            var card = EntityViewMapper.GetViewObject<CardView>(record.TargetId);
            if (card == null)
            {
                return;
            }
            var slow = card.GetVisualEffectManager().GetEffectOfType(CardVisualEffectType.Slow) as SlowVisualEffect;
            if (slow != null)
            {
                slow.Hide();
            }
        }
    }
}
