using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Common flow of the services that run a play against the local rules engine: the play is
	/// checked, turned into effects, and the effect queue is run until it waits on a player again.
	/// </summary>
	public abstract class LocalPlayService : BaseService
	{
		[Inject]
		public EffectCollection Effects { protected get; set; }

		[Inject]
		public EffectCollectionProcessor Processor { protected get; set; }

		[Inject]
		public InstanceManager Instances { protected get; set; }

		[Inject]
		public EntityModel EntityModel { protected get; set; }

		public override void Process(Play play)
		{
			ServiceFailure failure = Validate(play);
			if (failure != ServiceFailure.DidNotFail)
			{
				DispatchFailureDelegate(failure);
				return;
			}

			Apply(play);
			Processor.ProcessEffects(Effects);
			DispatchSuccessDelegate();
		}

		protected abstract ServiceFailure Validate(Play play);

		protected abstract void Apply(Play play);

		/// <summary>
		/// The effect the game waits on, or null before the game starts.
		/// </summary>
		protected Effect GetBlockingEffect()
		{
			return Effects.Peek();
		}

		/// <summary>
		/// A play may only answer the blocking effect of type T, and only for the player it waits
		/// on; an effect with no player waits on both players.
		/// </summary>
		protected ServiceFailure ValidateBlockingEffect<T>(Play play) where T : Effect
		{
			Effect blocking = GetBlockingEffect();
			if (blocking == null)
			{
				return ServiceFailure.NoBlockingEffect;
			}
			if (blocking is UnresolvableBlockingEffect)
			{
				return ServiceFailure.GameAlreadyOver;
			}
			if (!(blocking is T))
			{
				return ServiceFailure.WrongBlockingEffect;
			}
			if (blocking.PlayerId != Entity.INVALID_ID && blocking.PlayerId != play.PlayerId)
			{
				return ServiceFailure.WrongPlayer;
			}
			return ServiceFailure.DidNotFail;
		}

		/// <summary>
		/// Puts the effect at the head of the queue, ahead of the blocking effect it answers.
		/// </summary>
		protected void Interrupt(Effect effect)
		{
			Effects.InterruptQueue(effect);
		}
	}
}
