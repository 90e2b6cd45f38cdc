/*
 * Holds three draw counts, two for the start of the game and one for each turn; reset zeroes all
 * three and copy duplicates them.
 */
namespace BravoNor.Engine.Components
{
	public class DrawConfig : Component, Poolable, DeepCopyable
	{
		public int InitialDrawsFromDeck;
		public int InitialDrawsFromSuperpowerPool; //Only valid for superpower deck.
		/// <summary>
		/// This is the per-turn count from the deck, separate from the opening draws above.
		/// </summary>
		public int NumToDrawFromDeckPerTurn;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			InitialDrawsFromDeck = 0;
			InitialDrawsFromSuperpowerPool = 0;
			NumToDrawFromDeckPerTurn = 0;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			InitialDrawsFromDeck = ((DrawConfig)source).InitialDrawsFromDeck;
			InitialDrawsFromSuperpowerPool = ((DrawConfig)source).InitialDrawsFromSuperpowerPool;
			NumToDrawFromDeckPerTurn = ((DrawConfig)source).NumToDrawFromDeckPerTurn;
		}
	}
}
