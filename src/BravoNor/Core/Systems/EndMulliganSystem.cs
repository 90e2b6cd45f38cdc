using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// A player who keeps the hand may mulligan no more; the cards left of the opening hand stop
	/// being the opening hand.
	/// </summary>
	public class EndMulliganSystem : EffectSystem
	{
		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public History History { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<EndMulliganEffect>(ProcessEffect);
		}

		public void ProcessEffect(EndMulliganEffect effect)
		{
			Entity player = Entities.GetEntityById(effect.PlayerId);
			player.RemoveComponent<Mulligan>();

			Hand hand = Core.Utilities.PlayerUtils.GetHandFromPlayer(player, Entities);
			foreach (int cardId in hand.CardIds)
			{
				Entities.GetEntityById(cardId).RemoveComponent<InitialDraw>();
			}

			History.AddRecord<EndMulliganRecord>().SetValue(RecordKey.PlayerId, effect.PlayerId);
		}
	}
}
