using TMPro;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
	/// <summary>
	/// This component marks a textMeshPro as clippable with respect to an attached mask
	/// </summary>
	public class TextStencilMaterialComponent : MonoBehaviour {
		
		public TextMeshPro Text;
		public int StencilId = 0;
		private Material StencilMaterial;

		/// <summary>
		/// Swaps in a TMP stencil material on enable and releases it on disable, so that the shared
		/// stencil material's reference count stays balanced.
		/// </summary>
		void OnEnable()
		{
			StencilMaterial = TMPro.MaterialManager.GetStencilMaterial(Text.fontMaterial, StencilId);
			Text.fontMaterial = StencilMaterial;
		}

		void OnDisable()
		{
			TMPro.MaterialManager.ReleaseStencilMaterial(StencilMaterial);
		}
	}
}
