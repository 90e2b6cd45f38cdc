using BravoNor.Application;

namespace BravoNor.Game
{
	/// <summary>
	/// Once the game is removed, its card views are deleted, which frees their assets, and the
	/// board bundles are released.
	/// </summary>
	public class UnloadAllGameAssetsCommand : HeroesCommand
	{
		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public CardViewDeleter CardViewDeleter { private get; set; }

		[Inject]
		public BoardAssetUnloader BoardAssetUnloader { private get; set; }

		public override void Execute()
		{
			foreach (ViewObject view in EntityViewMapper.GetAllViews())
			{
				CardView card = view as CardView;
				if (card != null)
				{
					CardViewDeleter.DeleteCard(card);
				}
			}
			BoardAssetUnloader.UnloadBoards();
		}
	}
}
