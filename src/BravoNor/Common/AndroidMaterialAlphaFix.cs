/*
 * Keeps the ETC1 shader setting on for the attached SpriteRenderer. Each LateUpdate checks the
 * renderer, and when the check fails it re-enables ETC1 on the renderer and globally. Enabling
 * this component switches the global setting on, and disabling it switches it off.
 */
using UnityEngine;
using System.Diagnostics;
using BravoNor.Utilities.Graphics;

namespace BravoNor.Common
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class AndroidMaterialAlphaFix : MonoBehaviour
	{
		private SpriteRenderer SpriteRenderer;

		[Conditional("UNITY_ANDROID")]
		public void Awake()
		{
			SpriteRenderer = GetComponent<SpriteRenderer>();
		}

		[Conditional("UNITY_ANDROID")]
		private void LateUpdate()
		{
			if (ShaderUtils.IsETC1Enabled(SpriteRenderer))
			{
				return;
			}

			ShaderUtils.EnableETC1(SpriteRenderer);
			ShaderUtils.EnableETC1Global();
		}

		[Conditional("UNITY_ANDROID")]
		private void OnEnable()
		{
			ShaderUtils.EnableETC1Global();
		}

		[Conditional("UNITY_ANDROID")]
		private void OnDisable()
		{
			ShaderUtils.DisableETC1Global();
		}
	}
}
