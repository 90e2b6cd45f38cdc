/*
 * Helpers that apply one shader property, or a sprite's main texture, to one or more renderers
 * through a material property modifier. The batch methods create one
 * SpriteRendererMaterialPropertyModifier with no renderer and reuse it for each renderer through
 * Reset, then Set, then SetProperties. The single-renderer methods instead rely on Dispose at the
 * end of a using block to apply the value. Passing a property block reuses that allocation, but
 * the block is cleared on every use.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Utilities.Graphics;

namespace BravoNor.Utilities.Graphics
{
    public static class MaterialPropertyModifierUtil
    {
	    public static void SetSpriteRenderersMainSprite([NotNull] SpriteRenderer[] spriteRenderers,
		    [CanBeNull] MaterialPropertyBlock propertyBlock = null)
	    {
		    // Built with a null renderer and pointed at each real renderer by Reset inside the
		    // loop.
		    var materialPropertyModifier = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);
		    for (var i = 0; i < spriteRenderers.Length; i++)
		    {
			    var spriteRenderer = spriteRenderers[i];
			    // A renderer with no sprite is left untouched; the other renderers in the array
			    // still get their textures.
			    if (spriteRenderer.sprite == null) continue;
			    // Reset clears the values from the previous renderer and loads this one's current
			    // overrides before the new texture is written.
			    materialPropertyModifier.Reset(spriteRenderer);
			    materialPropertyModifier.SetMainSprite(spriteRenderer.sprite);
			    materialPropertyModifier.SetProperties();	
		    }
	    }
	    
	    public static void SetSpriteRenderersMaterialValue(
		    [NotNull] SpriteRenderer[] spriteRenderers,
		    ShaderUtils.Property propertyId,
		    float value,
		    [CanBeNull] MaterialPropertyBlock propertyBlock = null
	    )
	    {
		    var materialPropertyModifier = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);
		    for (var i = 0; i < spriteRenderers.Length; i++)
		    {
			    var spriteRenderer = spriteRenderers[i];
			    // A null entry becomes a null renderer after Reset, so SetProperties skips it and
			    // the loop goes on.
			    SetRendererMaterialValue(spriteRenderer, propertyId, value, materialPropertyModifier);
		    }

	    }
	    
	    public static void SetSpriteRenderersMaterialValue(
		    [NotNull] SpriteRenderer[] spriteRenderers,
		    ShaderUtils.Property propertyId,
		    Color color,
		    [CanBeNull] MaterialPropertyBlock propertyBlock = null
	    )
	    {
		    var materialPropertyModifier = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);
		    for (var i = 0; i < spriteRenderers.Length; i++)
		    {
			    var spriteRenderer = spriteRenderers[i];
			    SetRendererMaterialValue(spriteRenderer, propertyId, color, materialPropertyModifier);
		    }

	    }

		/// <summary>
		/// Update the material properties of SpriteRenderer
		/// </summary>
		/// <param name="spriteRenderer">The target SpriteRenderer</param>
		/// <param name="propertyId">The property id</param>
		/// <param name="value">The property value</param>
		/// <param name="propertyBlock">(Optional) MaterialPropertyBlock to speed up setting property</param>
	    public static void SetSpriteRendererMaterialValue(
			[NotNull] SpriteRenderer spriteRenderer,
			ShaderUtils.Property propertyId,
			float value,
			[CanBeNull] MaterialPropertyBlock propertyBlock = null
	    )
	    {
		    // No explicit SetProperties call: leaving the using block calls Dispose, and Dispose
		    // calls SetProperties to apply the value.
		    using (var materialPropertyModifier = new SpriteRendererMaterialPropertyModifier(spriteRenderer, propertyBlock))
		    {
			    materialPropertyModifier.Set(propertyId, value);
		    }
	    }
				
	    /// <summary>
	    /// Update the material properties of SpriteRenderer
	    /// </summary>
	    /// <param name="spriteRenderer">The target SpriteRenderer</param>
	    /// <param name="propertyId">The property id</param>
	    /// <param name="color">The property color value</param>
	    /// <param name="propertyBlock">(Optional) MaterialPropertyBlock to speed up setting property</param>
	    public static void SetSpriteRendererMaterialValue(
		    [NotNull] SpriteRenderer spriteRenderer,
		    ShaderUtils.Property propertyId,
		    Color color,
		    [CanBeNull] MaterialPropertyBlock propertyBlock = null
	    )
	    {
		    using (var materialPropertyModifier = new SpriteRendererMaterialPropertyModifier(spriteRenderer, propertyBlock))
		    {
			    materialPropertyModifier.Set(propertyId, color);
		    }
	    }

		
		public static void SetRendererMaterialValue<TRenderer>(
			[NotNull] TRenderer renderer, 
			ShaderUtils.Property propertyId,
			Matrix4x4 color,
			[NotNull] IMaterialPropertyModifier materialPropertyBuilder
		)
			where TRenderer : Renderer
		{
			// The order matters. Reset loads this renderer's overrides, Set writes the value and
			// marks it unapplied, and SetProperties pushes the block. Without the Reset, a reused
			// modifier would carry over the previous renderer's values.
			materialPropertyBuilder.Reset(renderer);
			materialPropertyBuilder.Set(propertyId, color);
			materialPropertyBuilder.SetProperties();
		}
		
		
		public static void SetRendererMaterialValue<TRenderer>(
			[NotNull] TRenderer renderer, 
			ShaderUtils.Property propertyId,
			Vector4 vec4,
			[NotNull] IMaterialPropertyModifier materialPropertyBuilder
		)where TRenderer : Renderer
		{
			// Same Reset, Set, SetProperties order as the other overloads.
			materialPropertyBuilder.Reset(renderer);
			materialPropertyBuilder.Set(propertyId, vec4);
			materialPropertyBuilder.SetProperties();
		}

		public static void SetRendererMaterialValue<TRenderer>(
			[NotNull] TRenderer renderer, 
			ShaderUtils.Property propertyId,
			float value,
			[NotNull] IMaterialPropertyModifier materialPropertyBuilder
		)where TRenderer : Renderer
		{
			// Same Reset, Set, SetProperties order as the other overloads.
			materialPropertyBuilder.Reset(renderer);
			materialPropertyBuilder.Set(propertyId, value);
			materialPropertyBuilder.SetProperties();
		}
	
		public static void SetRendererMaterialValue<TRenderer>(
			[NotNull] TRenderer renderer, 
			ShaderUtils.Property propertyId,
			Color color, 
			[NotNull] IMaterialPropertyModifier materialPropertyBuilder
		) where TRenderer : Renderer
		{
			// Same Reset, Set, SetProperties order as the other overloads.
			materialPropertyBuilder.Reset(renderer);
			materialPropertyBuilder.Set(propertyId, color);
			materialPropertyBuilder.SetProperties();
		}

		public static void RemovePropertyBlock([NotNull]Renderer renderer)
		{
			// Passing null removes the renderer's property block, so the renderer falls back to
			// its material's own values.
			renderer.SetPropertyBlock(null);	
		}
    }
}
