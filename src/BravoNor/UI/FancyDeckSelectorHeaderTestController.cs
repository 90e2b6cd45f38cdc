/*
 * Test controller that ties the header view, data and adapter types together, with no members of
 * its own.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
	public class FancyDeckSelectorHeaderTestController : ViewDataAdaptingTestController<FancyDeckSelectorHeaderView, FancyDeckSelectorHeaderData, FancyDeckSelectorHeaderAdapter>{}
}
