using UnityEngine;
using BravoNor.Utilities.Graphics;

namespace BravoNor.Game
{
	public class BlockMeterViewComponent : MonoBehaviour
	{
		private SpriteRenderer Renderer;
		public float FillPercentage;
		public GameObject Glow;
		private IMaterialPropertyModifier PropertyBuilder;
		public BlockMeterFillDirection FillDirection = BlockMeterFillDirection.Regular;

		public void Awake()
		{
			Renderer = GetComponent<SpriteRenderer>();

			Vector2 midTexture = SpriteUtils.GetSpriteCenterInTexture(Renderer.sprite);
			// The sprite's center within its texture is passed to the shader, so atlas-packed
			// sprites fill relative to their own region.
			PropertyBuilder = new SpriteRendererMaterialPropertyModifier(Renderer, new MaterialPropertyBlock())
				.Set(ShaderUtils.Property.SpriteBound, (Vector4) midTexture)
				.Set(ShaderUtils.Property.Percentage, FillPercentage)
				.Set(ShaderUtils.Property.Direction, (float) FillDirection)
				.SetProperties();
		}

		/// <summary>
		/// Sets the fill percentage of the block meter's sprite on 0.0f-1.0f range.
		/// Pass in 1 to turn the sprite regular again
		/// </summary>
		public void SetFillPercentage(float targetPercentage)
		{
			// The field keeps the requested value, not the value adjusted for the shader.
			FillPercentage = targetPercentage;
			// Shade Meter code breaks when effect percentage equals 1.
			float percentage = FillPercentage < 1.0f ? FillPercentage - 0.01f : FillPercentage;

			PropertyBuilder
				.Set(ShaderUtils.Property.Percentage, percentage)
				.SetProperties();
		}

		/// <summary>
		/// Sets the direction the fill % will fill in from. 
		/// </summary>
		public void SetFillDirection(BlockMeterFillDirection fillDirection)
		{
			PropertyBuilder
				.Set(ShaderUtils.Property.Direction, (float) fillDirection)
				.SetProperties();
		}

		/// <summary>
		/// Shows or hides the glow, if there is one.
		/// </summary>
		public void SetGlowActive(bool isActive)
		{
			if (Glow == null)
			{
				return;
			}
			Glow.SetActive(isActive);
		}

		public Color ImageColor
		{
			get
			{
				return Renderer.color;
			}
			set
			{
				Renderer.color = value;
			}
		}
	}
}
