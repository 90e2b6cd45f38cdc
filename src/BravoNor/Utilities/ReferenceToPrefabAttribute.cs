using UnityEngine;

namespace BravoNor.Utilities
{
	/// <summary>
	/// Attribute to indicate whether the value of property contains the path of a prefab asset and therefore renders itself as a button.
	/// Clicking the button opens the prefab but prevents instantiating it (usefull for observing prefabs and checking if dependencies are correct).
	/// Pressing ctrl-key when clicking instantiates the prefab in the root of the hierarchy (required for setting up new views)
	/// </summary>
	/// <remarks>
	/// This attribute will not have any appearance if it is declared on a non-string property
	/// Required by the PropertyDrawer for ReferenceToPrefabPropertyDrawer
	/// </remarks>
	public class ReferenceToPrefabAttribute : PropertyAttribute 
	{
	}
}
