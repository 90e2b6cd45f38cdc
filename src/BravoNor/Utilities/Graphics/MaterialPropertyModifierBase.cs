/*
 * Gives a fluent API for setting shader properties by ShaderUtils.Property. Each public Set skips
 * Invalid, marks the values as not yet applied, converts the enum to a shader id and hands off to
 * an abstract Set(int, ...) overload that a subclass implements. SetProperties marks the values as
 * applied, and subclasses apply them to a renderer there. Dispose calls SetProperties, so a using
 * block applies all values set inside it when the block ends.
 */
using System;                                              
using System.Diagnostics;                                  
using JetBrains.Annotations;                             
using UnityEngine;                                       
                                                
namespace BravoNor.Utilities.Graphics                    
{                                                        
	public abstract class MaterialPropertyModifierBase : IDisposable, IMaterialPropertyModifier
	{                                                    
		/// <summary>
		/// False after any successful Set; true after SetProperties. Subclasses use it to skip
		/// applying values twice.
		/// </summary>
		protected bool IsMaterialSet;                        
                                                     
		protected MaterialPropertyModifierBase()             
		{                                                    
			IsMaterialSet = false;                           
		}                                                    
                                                     
		public abstract IMaterialPropertyModifier Reset(Renderer renderer);
		
		public virtual IMaterialPropertyModifier SetMainSprite(Sprite sprite)
		{
			// Sets the main texture from the sprite. On Android builds it also sets the alpha
			// texture from the sprite's split alpha texture.
			return Set(ShaderUtils.Property.MainTexture, sprite, ShaderUtils.Property.AlphaTexture );
		}
		
		public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Texture texture)
		{                                                    
			// The Invalid check must come first, because ConvertToShaderId throws
			// ArgumentOutOfRangeException for Invalid.
			if (IsInvalidProperty(propertyId))                   
			{                                                
				return this;                                 
			}                                                
			IsMaterialSet = false;                           
			return Set(ShaderUtils.ConvertToShaderId(propertyId), texture);
		}

		private bool IsInvalidProperty(ShaderUtils.Property property)
		{                                                    
			return property == ShaderUtils.Property.Invalid; 
		}                                                

		public IMaterialPropertyModifier Set(
			ShaderUtils.Property propertyId, Sprite sprite, 
			ShaderUtils.Property alphaTextureId                     
		)                                                  
		{                                                  
			// Only the main property id is checked here. An Invalid alpha id is later ignored by
			// the texture Set, and a null sprite throws at sprite.texture.
			if (IsInvalidProperty(propertyId))                     
			{                                                  
				return this;                                   
			}                                                  
			Set(propertyId, sprite.texture);                 
                                                       
			// On builds without UNITY_ANDROID this call is removed, and only the main texture is
			// set.
			SetAlphaTexture(alphaTextureId, sprite);           
                                                       
			return this;                                       
		}                                                  
		                                                   
		/// <summary>
		/// Calls to this method are compiled only when UNITY_ANDROID is defined.
		/// </summary>
		[Conditional("UNITY_ANDROID")]                           
		private void SetAlphaTexture(ShaderUtils.Property alphaTextureId, Sprite sprite)
		{                                                  
			if (sprite.associatedAlphaSplitTexture == null)    
			{                                                  
				// A sprite with no split alpha texture gets the all-white texture, which reads as
				// alpha 1 everywhere.
				Set(alphaTextureId, Texture2D.whiteTexture);   
				return;                                        
			}                                                  
			Set(alphaTextureId, sprite.associatedAlphaSplitTexture);
		}                                             

		public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, float value)
		{                                                    
			if (IsInvalidProperty(propertyId))                   
			{                                                
				return this;                                 
			}                                                
			IsMaterialSet = false;                           
			return Set(ShaderUtils.ConvertToShaderId(propertyId), value);
		}                                                    
                                                     
		protected abstract IMaterialPropertyModifier Set(int propertyId, float value);

		public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Vector4 vec4)
		{                                                    
			if (IsInvalidProperty(propertyId))                   
			{                                                
				return this;                                 
			}                                                
			IsMaterialSet = false;                           
			return Set(ShaderUtils.ConvertToShaderId(propertyId), vec4);
		}                                                    
                                                     
		protected abstract IMaterialPropertyModifier Set(int propertyId, Vector4 vec4);

		public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Matrix4x4 mat4)
		{                                                    
			if (IsInvalidProperty(propertyId))                   
			{                                                
				return this;                                 
			}                                                
			IsMaterialSet = false;                           
			return Set(ShaderUtils.ConvertToShaderId(propertyId), mat4);
		}                                                    
                                                     
		protected abstract IMaterialPropertyModifier Set(int propertyId, Matrix4x4 mat4);
                                                     
		/// <summary>
		/// The base version only sets the flag. Overrides do the actual push to a renderer and may
		/// skip it when the flag is already set.
		/// </summary>
		public virtual IMaterialPropertyModifier SetProperties()
		{                                                    
			IsMaterialSet = true;                            
			return this;                                     
		}                                                    
                                                     
		public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Color color)
		{                                                    
			if (IsInvalidProperty(propertyId))                   
			{                                                
				return this;                                 
			}                                                
			IsMaterialSet = false;                           
			return Set(ShaderUtils.ConvertToShaderId(propertyId), color);
		}                                                    

		protected abstract IMaterialPropertyModifier Set(int propertyId, Color color);
                                                     
		/// <summary>
		/// Marked NotNull: callers must pass a real texture.
		/// </summary>
		protected abstract IMaterialPropertyModifier Set(int propertyId, [NotNull] Texture texture);

		/// <summary>
		/// Lets a modifier be used in a using block; disposing applies the pending values and frees
		/// nothing.
		/// </summary>
		public void Dispose()
		{
			SetProperties();
		}
	}
}
