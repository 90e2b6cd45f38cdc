/*
 * Pack opening setup option that says whether to show it as an overlay.
 */
namespace BravoNor.PackOpening
{
	public struct InitializePackOpeningSceneFromPlayerInventoryConfig
	{
        public bool ShowAsOverlay;
	}
}
