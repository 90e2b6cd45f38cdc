/*
 * Holds the pack-opening screen config handed to the fat-stacks screen.
 */
namespace BravoNor.PackOpening
{
	public class PackOpeningFatStacksContext
	{
		public PackOpeningScreenConfig Presentation;
	}
}
