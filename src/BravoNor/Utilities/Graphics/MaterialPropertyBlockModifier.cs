/*
 * Holds per-renderer shader overrides in a MaterialPropertyBlock and pushes them to a Unity
 * renderer of type TRenderer. On construction or Reset, the block is cleared and then loaded with
 * the renderer's current block, so new values merge on top of existing overrides. The typed Set
 * overloads only write into the block; SetProperties copies it to the renderer once, and
 * IsMaterialSet stays true until a public Set in the base class clears it.
 */
using JetBrains.Annotations;                            
using UnityEngine;                                 
using BravoNor.Utilities.Graphics;                    
                                            
namespace BravoNor.Utilities.Graphics 
{
	public abstract class MaterialPropertyBlockModifier<TRenderer> : MaterialPropertyModifierBase 
		where TRenderer : Renderer {          

		protected TRenderer Renderer;         
		protected readonly MaterialPropertyBlock PropertyBlock; 
                                              
		protected MaterialPropertyBlockModifier( 
			[CanBeNullAttribute] TRenderer renderer, 
			[CanBeNullAttribute] MaterialPropertyBlock propertyBlock                                
		)                                         
		{                                         
			Renderer = renderer;                  
			// With no block passed in, a new one is allocated; a block passed in is cleared next,
			// so any values the caller had in it are lost.
			PropertyBlock = propertyBlock ?? new MaterialPropertyBlock();                                   
			IsMaterialSet = false;                
                                                 
			PropertyBlock.Clear();               
			if (renderer != null)                    
			{                                     
				// Copies the renderer's existing overrides into the block, so that applying the
				// block later keeps values set elsewhere.
				Renderer.GetPropertyBlock(PropertyBlock);                                                                                  
			}                                     
		}                                         
		
		/// <summary>
		/// Lets one modifier and its block be reused across many renderers. A renderer that is not
		/// a TRenderer becomes null here, and SetProperties then does nothing.
		/// </summary>
		public override IMaterialPropertyModifier Reset(Renderer targetObject)
		{                                             
			Renderer = targetObject as TRenderer;
			// Clearing first keeps values from the previous renderer out of this one.
			PropertyBlock.Clear();                    
			if (Renderer != null)                     
			{                                         
				Renderer.GetPropertyBlock(PropertyBlock); 
			}                                         
			IsMaterialSet = false;                    
			return this;                              
		}                                             
		                                              
		/// <summary>
		/// These overloads only write into the block; clearing IsMaterialSet is left to the public
		/// Set methods in the base class.
		/// </summary>
		protected override IMaterialPropertyModifier Set(int propertyId, float value)
		{                                             
			PropertyBlock.SetFloat(propertyId, value);
			return this;                              
		}                                             
		                                              
		protected override IMaterialPropertyModifier Set(int propertyId, Vector4 vec4)
		{                                             
			PropertyBlock.SetVector(propertyId, vec4);
			return this;                              
		}                                             
		                                              
		protected override IMaterialPropertyModifier Set(int propertyId, Matrix4x4 mat4)
		{                                             
			PropertyBlock.SetMatrix(propertyId, mat4);
			return this;                              
		}                                             
		                                              
		protected override IMaterialPropertyModifier Set(int propertyId, Color color)
		{                                             
			PropertyBlock.SetColor(propertyId, color);
			return this;                              
		}                                             
		                                              
		protected override IMaterialPropertyModifier Set(int propertyId, Texture texture)
		{                                             
			PropertyBlock.SetTexture(propertyId, texture);
			return this;                              
		}                                             
                                                 
		public override IMaterialPropertyModifier SetProperties()
		{                                         
			// An unchanged block is not pushed twice, and a null renderer is skipped silently.
			if (IsMaterialSet                                               
				|| Renderer == null || PropertyBlock == null)                      
			{                                     
				return this;                      
			}                                     
			Renderer.SetPropertyBlock(PropertyBlock); 
			IsMaterialSet = true;                 
			return this;                          
		}                                        
	}                                             
}                                                 
