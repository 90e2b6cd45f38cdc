/*
 * Screen view for the fat-stacks pack opening. It exposes the scene and its presentation config,
 * and it creates the summary screen on demand under its attach point.
 */
using BravoNor.Common;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.PackOpening
{
	public class PackOpeningFatStacksScreenView : ScreenView<PackOpeningFatStacksContext>
	{
		public PackOpeningFatStacksScene FatStacksScene;
		public PackOpeningSummaryScreenView PackOpeningSummaryScreenPrefab;

		public RectTransform PackOpeningSummaryScreenAttachPoint;
		public PackOpeningFatStacksPresentationConfig PresentationConfig;

		public PackOpeningSummaryScreenView InstantiatePackOpeningSummaryScreen()
		{
			PackOpeningSummaryScreenView summaryScreen = GameObject.Instantiate(PackOpeningSummaryScreenPrefab);
			// Passing false keeps the prefab's local layout instead of its world position when it
			// is parented.
			summaryScreen.transform.SetParent(PackOpeningSummaryScreenAttachPoint, false);
			return summaryScreen;
		}
	}
}
