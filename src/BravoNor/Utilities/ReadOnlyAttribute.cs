using UnityEngine;

namespace BravoNor.Utilities
{
	/// <summary>
	/// Attribute to indicate that a field is read-only in the Unity Inspector
	/// </summary>
	/// <remarks>
	/// Required by the PropertyDrawer for ReadOnlyPropertyDrawer
	/// </remarks>
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}
