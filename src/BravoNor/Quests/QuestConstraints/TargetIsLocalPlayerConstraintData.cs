/*
 * Game-state constraint data that becomes a LocalPlayerComparer. The GameModel is fetched from the
 * binder when ToComparer runs, so the comparer uses whatever GameModel is bound at that moment.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class TargetIsLocalPlayerConstraintData : QuestConstraintData, GameStateConstraintData
	{
		public bool IsLocalPlayer { get; set; }
		
		public TargetIsLocalPlayerConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
		
		public EffectComparer ToComparer(IInjectionBinder binder)
		{
			return new LocalPlayerComparer(IsLocalPlayer, binder.GetInstance<GameModel>());
		}
	}
}
