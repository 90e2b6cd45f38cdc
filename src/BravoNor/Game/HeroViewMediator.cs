/*
 * Connects game-wide signals to one hero view, covering target highlights, idle moods and
 * celebrations. Most handlers compare the event's player id with the view's id, so only the
 * matching hero, or every other hero, reacts. Listeners are added in OnRegister and removed one
 * for one in OnRemove.
 */
using strange.extensions.mediation.impl;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public class HeroViewMediator : Mediator
	{
		[Inject]
		public HeroViewComponent View { private get; set; }

		[Inject]
		public EntityBecameValidAllyTargetSignal EntityBecameValidAllyTargetSignal { private get; set; }

		[Inject]
		public EntityBecameValidEnemyTargetSignal EntityBecameValidEnemyTargetSignal { private get; set; }

		[Inject]
		public DeactivateHighlightSignal DeactivateHighlightSignal { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public EndTurnSignal EndTurnSignal { private get; set; }

		[Inject]
		public GameIntensifySignal GameIntensifySignal { private get; set; }

		[Inject]
		public GameUnintensifySignal GameUnintensifySignal { private get; set; }

		[Inject]
		public MassiveDamageSignal MassiveDamageSignal { private get; set; }

		[Inject]
		public ZombieSurprisePhaseWantsInputSignal ZombieSurprisePhaseWantsInputSignal { private get; set; }

		public override void OnRegister()
		{
			EntityBecameValidAllyTargetSignal.AddListener(HandleEntityBecameValidAllyTarget);
			EntityBecameValidEnemyTargetSignal.AddListener(HandleEntityBecameValidEnemyTarget);
			DeactivateHighlightSignal.AddListener(HandleDeactivateHighlight);
			EndTurnSignal.AddListener(HandleTurnEnded);
			GameIntensifySignal.AddListener(HandleGameIntensify);
			GameUnintensifySignal.AddListener(HandleGameUnintensify);
			MassiveDamageSignal.AddListener(HandleMassiveDamageDealt);
			ZombieSurprisePhaseWantsInputSignal.AddListener(HandleSurprisePhaseStarted);
		}

		public override void OnRemove()
		{
			// Each listener added in OnRegister is removed here, so a destroyed view stops
			// receiving signals.
			EntityBecameValidAllyTargetSignal.RemoveListener(HandleEntityBecameValidAllyTarget);
			EntityBecameValidEnemyTargetSignal.RemoveListener(HandleEntityBecameValidEnemyTarget);
			DeactivateHighlightSignal.RemoveListener(HandleDeactivateHighlight);
			EndTurnSignal.RemoveListener(HandleTurnEnded);
			GameIntensifySignal.RemoveListener(HandleGameIntensify);
			GameUnintensifySignal.RemoveListener(HandleGameUnintensify);
			MassiveDamageSignal.RemoveListener(HandleMassiveDamageDealt);
			ZombieSurprisePhaseWantsInputSignal.RemoveListener(HandleSurprisePhaseStarted);
		}

		private void HandleEntityBecameValidAllyTarget(int entityId)
		{
			// Only the hero whose player id matches the entity reacts.
			if (View.GetPlayerId() != entityId)
				return;

			View.SetTargetState(TargetState.AllyTarget);
		}

		private void HandleEntityBecameValidEnemyTarget(int entityId)
		{
			if (View.GetPlayerId() != entityId)
				return;

			View.SetTargetState(TargetState.EnemyTarget);
		}

		private void HandleDeactivateHighlight()
		{
			// No id check: every hero hides its target icon.
			View.SetTargetState(TargetState.Hidden);
		}

		/// <summary>
		/// The play type is ignored. On any turn end, only the local player's hero leaves its
		/// thinking idle.
		/// </summary>
		private void HandleTurnEnded(PlayType playType)
		{
			if (View.GetPlayerId() == GameModel.LocalPlayerId)
			{
				View.StopThinking();
			}
		}

		private void HandleGameIntensify(int hurtPlayer)
		{
			// Only the hurt player's hero turns tense, while unintensify returns every hero to
			// regular idle.
			if (View.GetPlayerId() == hurtPlayer)
			{
				View.SetIdle(IdleType.IdleTense);
			}
		}

		private void HandleGameUnintensify()
		{
			View.SetIdle(IdleType.IdleRegular);
		}

		private void HandleMassiveDamageDealt(int damagedPlayer)
		{
			// The check is inverted: if player 2 takes massive damage, every hero except player
			// 2's celebrates.
			if (View.GetPlayerId() != damagedPlayer)
			{
				View.Celebrate();
			}
		}

		private void HandleSurprisePhaseStarted()
		{
			// No id check: whenever the local player is not plants, every mediated hero switches
			// to thinking idle.
			if (!GameModel.IsLocalPlayerPlants())
			{
				View.SetIdle(IdleType.IdleThinking);
			}
		}
	}
}
