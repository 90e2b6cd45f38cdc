/*
 * Reads the card list text from CARD_LIST_PATH through StringLoader and passes the whole string to
 * CardDataLoaderAndMapper, which loads and maps all cards.
 */
using BravoNor.Core.Utilities;
namespace BravoNor.Application
{
	public class LoadAllCardDataCommand : TimedCommand
	{
		public const string CARD_LIST_PATH = "DataAssets/Cards/cards";

		[Inject] public CardDataLoaderAndMapper CardDataLoaderAndMapper { private get; set; }
		[Inject] public Game.StringLoader StringLoader { private get; set; }

		protected override void OnExecute()
		{
			string fileContents = StringLoader.Load(CARD_LIST_PATH);
			CardDataLoaderAndMapper.LoadAndMapAllCards(fileContents);
		}
	}
}
