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
		private Material BaseMaterial;

		/// <summary>
		/// Swaps in a TMP stencil material on enable and releases it on disable, so that the shared
		/// stencil material's reference count stays balanced.
		/// </summary>
		void OnEnable()
		{
			BaseMaterial = Text.fontMaterial;
			StencilMaterial = TMPro.MaterialManager.GetStencilMaterial(BaseMaterial, StencilId);
			Text.fontMaterial = StencilMaterial;
		}

		void OnDisable()
		{
			Text.fontMaterial = BaseMaterial;
			TMPro.MaterialManager.ReleaseStencilMaterial(StencilMaterial);
		}
	}
}
