using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    /// <summary>
    /// Takes plays from the pool and gives them back once their service has read them. A target
    /// id of Entity.INVALID_ID adds no target.
    /// </summary>
    public class PlayBuilder
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        public Play BuildFromParameters(int cardId, int playerId, int targetId)
        {
            var play = Instances.Acquire<Play>();
            play.CardId = cardId;
            play.PlayerId = playerId;
            if (targetId != Entity.INVALID_ID)
            {
                play.Targets.Add(targetId);
            }
            return play;
        }

        public void ReturnToSender(Play play)
        {
            Instances.Return(play);
        }
    }
}
