using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// Registers a hero's life counter under the local or opponent life id, where the player data
	/// assigner looks it up.
	/// </summary>
	public class LifeViewMediator : Mediator
	{
		[Inject]
		public LifeViewComponent View { private get; set; }

		[Inject]
		public NonEntityViewMapper NonEntityViewMapper { private get; set; }

		public override void OnRegister()
		{
			NonEntityViewMapper.AddViewObject(GetViewId(), View);
		}

		public override void OnRemove()
		{
			NonEntityViewMapper.RemoveViewObject(GetViewId());
		}

		private NonEntityViewId GetViewId()
		{
			return View.IsLocal ? NonEntityViewId.AllyLife : NonEntityViewId.OpponentLife;
		}
	}
}
