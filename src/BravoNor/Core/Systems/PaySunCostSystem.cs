using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// A card played from the hand costs its owner its sun cost; a card with FreeSunCost, as a
	/// superblock card has, costs nothing. The sun spent is counted as used this turn.
	/// </summary>
	public class PaySunCostSystem : EffectSystem
	{
		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public History History { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<PlayCardEffect>(ProcessEffect);
		}

		public void ProcessEffect(PlayCardEffect effect)
		{
			Entity card = Entities.GetEntityById(effect.TargetId);
			Entity player = Entities.GetEntityById(effect.PlayerId);
			SunCounter sunCounter = player == null ? null : player.GetComponent<SunCounter>();
			if (card == null || sunCounter == null)
			{
				return;
			}

			int cost = GetSunCost(card);
			sunCounter.AmountUsed += cost;

			var record = History.AddRecord<SunCostDeductedRecord>();
			record.SunAmountDeducted = cost;
			record.PlayerId = player.Id;
			record.IsForFacedownCard = card.HasComponent<FaceDown>();
		}

		public static int GetSunCost(Entity card)
		{
			SunCost sunCost = card.GetComponent<SunCost>();
			if (sunCost == null || card.HasComponent<FreeSunCost>())
			{
				return 0;
			}
			return System.Math.Max(SunCost.SUNCOST_FLOOR, ModifiableIntCalculator.CalculateValue(sunCost.SunCostValue));
		}
	}
}
