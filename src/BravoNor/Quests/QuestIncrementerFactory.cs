/*
 * Picks the QuestIncrementGetter that measures progress for a quest's increment type; only the
 * sun-spent getter needs the injected EntityModel.
 */
using BravoNor.Engine;

namespace BravoNor.Quests
{
	public class QuestIncrementerFactory
	{
		[Inject]
		public EntityModel EntityModel { private get; set; }
		[Inject]
		public ChannelLogger Logger
		{
			private get; set;
		}

		public QuestIncrementGetter CreateIncrementer(QuestIncrementType type)
		{
			switch (type)
			{
				case QuestIncrementType.SingleEvent:
					return new SingleIncrement();
				case QuestIncrementType.DamageDone:
					return new DamageIncrement();
				case QuestIncrementType.SunSpent:
					return new SunCostIncrement(EntityModel);
				case QuestIncrementType.HealAmount:
					return new HealingDoneIncrement();
				case QuestIncrementType.SunGained:
					return new SunGainedIncrement();
				// AmtCrafted gets a getter that always returns 0, without the warning that
				// unmapped types log below.
				case QuestIncrementType.AmtCrafted:
					return new NullIncrementer();
				default:
					Logger.LogWarning("QUESTS", "Missing incrementer for " + type);
					return new NullIncrementer();
			}
		}
	}
}
