/*
 * Pushes the model's current spy permission to the gravestone of every mapped card view. Views
 * that are not cards, and cards without a gravestone, are skipped.
 */
namespace BravoNor.Game
{
	public class GravestoneViewStateUtility
	{
		[Inject]
		public GravestoneInspectionModel GravestoneInpsectionModel { private get; set; }
		[Inject]
		public EntityViewMapper ViewMap { private get; set; }

		public void UpdateGravestoneInspectionState()
		{
			var canSpyOnGravestones = GravestoneInpsectionModel.CanSpyOnGravestones();

			var valIdViews = ViewMap.GetAllViews();
			foreach ( var view in valIdViews )
			{
				SetIsSpyable (view, canSpyOnGravestones);	
			}
		}

		private static void SetIsSpyable ( ViewObject view, bool isSpyable )
		{
			var cardView = view as CardView;
			if ( cardView == null ) return;

			var gravestone = cardView.GetGravestone();
			if ( gravestone == null ) return;

			gravestone.SetIsSpyable( isSpyable );
		}
	}
}
