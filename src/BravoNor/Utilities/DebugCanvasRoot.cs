/*
 * A scene component holding a root GameObject and the font that debug text boxes use.
 */
using TMPro;
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Utilities
{
	public class DebugCanvasRoot : MonoBehaviour
	{
		public GameObject RootGameObject;
		public TextMeshProFont DebugFont;
	}
}
