/*
 * Maps the Property enum to cached Unity shader property ids, and turns the ETC1_EXTERNAL_ALPHA
 * keyword on or off either globally or per material. All keyword switching is marked Conditional
 * on UNITY_ANDROID, so those calls are removed from builds where the symbol is not defined. Every
 * enable or disable step is guarded by IsSpriteAtlasEnabled, which currently returns true, so the
 * guards always pass.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities.Graphics
{
	public static class ShaderUtils
	{
		public enum Property
		{
			/// <summary>
			/// Invalid comes first, so it is the enum's default value. The modifier classes skip
			/// it, and ConvertToShaderId throws for it.
			/// </summary>
			Invalid,
			MainTexture,
			AlphaTexture,
			AlphaSplitEnabled,
			Saturation,
			Colorize,
			SpriteBound,
			Direction,
			Percentage,
			ShapeRect,
			Shape
		}
	
		public static int ConvertToShaderId(Property propertyId)
		{
			switch (propertyId)
			{
				case Property.MainTexture:
					return Properties.MainTexture;
				case Property.AlphaTexture:
					return Properties.AlphaTexture;
				case Property.AlphaSplitEnabled:
					return Properties.AlphaSplitEnabled;
				case Property.Saturation:
					return Properties.Saturation;
				case Property.Colorize:
					return Properties.Colorize;
				case Property.SpriteBound:
					return Properties.SpriteBound;
				case Property.Direction:
					return Properties.Direction;
				case Property.Percentage:
					return Properties.Percentage;
				case Property.Shape:
					return Properties.Shape;
				case Property.ShapeRect:
					return Properties.ShapeRect;
				default:
					// Invalid, and any value outside the enum, ends up here.
					throw new ArgumentOutOfRangeException("propertyId", propertyId, null);
			}
		}

		/// <summary>
		/// Each id is computed once, when the class is first used, so no string lookup happens on
		/// each Set call.
		/// </summary>
		public static class Properties
		{
			public static readonly int MainTexture = Shader.PropertyToID("_MainTex");
			public static readonly int AlphaTexture = Shader.PropertyToID("_AlphaTex");
			public static readonly int AlphaSplitEnabled = Shader.PropertyToID("_AlphaSplitEnabled");
			public static readonly int Saturation = Shader.PropertyToID("_Saturation");
			public static readonly int Colorize = Shader.PropertyToID("_Colorize");
			public static readonly int SpriteBound = Shader.PropertyToID("_SpriteCenterInTexture");
			public static readonly int Direction = Shader.PropertyToID("_Direction");
			public static readonly int Percentage = Shader.PropertyToID("_Percentage");
			public static readonly int ShapeRect = Shader.PropertyToID("_ShapeRect");
			public static readonly int Shape = Shader.PropertyToID("_Shape");
		}
		public static class Keywords
		{
			public const string ETC1_SHADER_KEYWORD = "ETC1_EXTERNAL_ALPHA";
		}

		/// <summary>
		/// Checks the material's own keyword state, not the global keyword.
		/// </summary>
		public static bool IsETC1Enabled([NotNull] Material material)
		{
			return material.IsKeywordEnabled("ETC1_EXTERNAL_ALPHA");
		}
		
		public static bool IsETC1Enabled([NotNull] SpriteRenderer renderer)
		{
			// Reads sharedMaterial, so the result describes every renderer that shares that
			// material.
			return IsETC1Enabled(renderer.sharedMaterial);
		}
		
		public static bool IsETC1Enabled([NotNull] Image image)
		{
			// Reads image.material, while EnableETC1 and DisableETC1 for an Image work on
			// materialForRendering.
			return IsETC1Enabled(image.material);
		}
		
		

		[Conditional("UNITY_ANDROID")]
		public static void EnableETC1Global()
		{
			if (!IsSpriteAtlasEnabled())
			{
				DisableETC1Global();
				return;
			}
			// Sets a global white alpha texture before the keyword is enabled, so shaders that
			// switch to sampling external alpha have an opaque fallback.
			Shader.SetGlobalTexture(ConvertToShaderId(Property.AlphaTexture), Texture2D.whiteTexture);
			Shader.EnableKeyword("ETC1_EXTERNAL_ALPHA");
		}

		[Conditional("UNITY_ANDROID")]
		public static void DisableETC1Global()
		{
			if (!IsSpriteAtlasEnabled())
			{
				return;
			}
			Shader.DisableKeyword("ETC1_EXTERNAL_ALPHA");
		}
		
		[Conditional("UNITY_ANDROID")]
		public static void EnableETC1([NotNull] SpriteRenderer renderer)
		{
			// Changes sharedMaterial, which affects every renderer that uses the same material,
			// not just this one.
			EnableETC1(renderer.sharedMaterial);
		}
		
		[Conditional("UNITY_ANDROID")]
		public static void DisableETC1([NotNull] SpriteRenderer renderer)
		{
			DisableETC1(renderer.sharedMaterial);
		}
		
		[Conditional("UNITY_ANDROID")]
		public static void EnableETC1([NotNull] Image renderer)
		{
			// Works on the material the Image actually draws with, which can differ from
			// image.material.
			EnableETC1(renderer.materialForRendering);
		}
		
		[Conditional("UNITY_ANDROID")]
		public static void DisableETC1([NotNull] Image renderer)
		{
			DisableETC1(renderer.materialForRendering);
		}
		
		[Conditional("UNITY_ANDROID")]
		private static void EnableETC1([NotNull] Material material )
		{
			if (!IsSpriteAtlasEnabled())
			{
				return;
			}
			material.EnableKeyword(Keywords.ETC1_SHADER_KEYWORD);
		}

		[Conditional("UNITY_ANDROID")]
		private static void DisableETC1([NotNull] Material material)
		{
			if (!IsSpriteAtlasEnabled())
			{
				return;
			}
			material.DisableKeyword(Keywords.ETC1_SHADER_KEYWORD);
		}

		public static bool IsSpriteAtlasEnabled()
		{
			return true;
		}
	}

}
