/*
 * Constraint over game state. Each GameStateConstraintData becomes an EffectComparer built with
 * the injection binder, and an effect passes only when every comparer matches.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;
namespace BravoNor.Quests.QuestConstraints
{
	public class GameStateConstraint : QuestConstraint
	{
		private readonly IInjectionBinder Binder;
		
		private readonly List<EffectComparer> Comparers;
		
		/// <summary>
		/// The binder lets data resolve services while building its comparer, as
		/// TargetIsLocalPlayerConstraintData does for GameModel.
		/// </summary>
		public GameStateConstraint(IInjectionBinder binder)
		{
			Binder = binder;
			Comparers = new List<EffectComparer>();
		}
		
		public override bool IsMet(Effect effect)
		{
			foreach (EffectComparer comparer in Comparers)
			{
				bool flag = comparer.Matches(effect);
				if (!flag)
				{
					return false;
				}
			}
			// With no comparers, every effect passes.
			return true;
		}
		
		public override void AddConstraintData(QuestConstraintData data)
		{
			GameStateConstraintData gameStateConstraintData = data as GameStateConstraintData;
			if (gameStateConstraintData != null)
			{
				AddComparer(gameStateConstraintData);
			}
		}
		
		private void AddComparer(GameStateConstraintData gameStateConstraintData)
		{
			EffectComparer item = gameStateConstraintData.ToComparer(Binder);
			Comparers.Add(item);
		}
	}
}
