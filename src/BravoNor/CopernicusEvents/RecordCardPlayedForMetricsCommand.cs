/*
 * Counts the local player's hero power plays. For the played card id, it returns early unless the
 * card's owner is the local player and the card is a super power, then adds one to
 * TimesHeroPowerUsed.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Core.Utilities;
    public class RecordCardPlayedForMetricsCommand : HeroesCommand
    {
        [Inject]
        public EntityUtils EntityUtils { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        [Inject]
        public int CardIdPlayed { private get; set; }

        public override void Execute()
        {
            int ownerId = EntityUtils.GetOwnerId(CardIdPlayed);

            if (!GameModel.IsLocalPlayer(ownerId))
            {
                return;
            }

            if (!CardTypeUtils.IsSuperPower(CardIdPlayed))
            {
                return;
            }

            // A null counter is left null rather than started, so counting only happens once
            // initialization has set it to zero.
            if (CopernicusGameplayEventDataHolder.CommonGameplayEventData.TimesHeroPowerUsed != null)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.TimesHeroPowerUsed += 1;
            }
        }
    }
}
