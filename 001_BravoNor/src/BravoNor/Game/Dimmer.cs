using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
	/// <summary>
	/// Darkens every sprite and UI graphic under its object by a brightness factor (1 = as
	/// authored, 0 = black), moving toward the target over DimTime seconds. The authored colours
	/// are read by ScrapeRenderers and kept, so the dimming can be cleared and reapplied.
	/// </summary>
	public class Dimmer : MonoBehaviour
	{
		public float DimTime;

		private readonly List<SpriteRenderer> Sprites = new List<SpriteRenderer>();
		private readonly List<Color> SpriteColors = new List<Color>();
		private readonly List<Graphic> Graphics = new List<Graphic>();
		private readonly List<Color> GraphicColors = new List<Color>();

		private float Current = 1f;
		private float Target = 1f;
		private float From = 1f;
		private float Elapsed;

		/// <summary>
		/// Finds the renderers under this object and keeps their present colours as the undimmed
		/// ones.
		/// </summary>
		public void ScrapeRenderers()
		{
			Sprites.Clear();
			Graphics.Clear();
			Sprites.AddRange(GetComponentsInChildren<SpriteRenderer>(true));
			Graphics.AddRange(GetComponentsInChildren<Graphic>(true));
			RecalculateColorValues();
		}

		/// <summary>
		/// Takes the renderers' present colours as the undimmed ones.
		/// </summary>
		public void RecalculateColorValues()
		{
			SpriteColors.Clear();
			GraphicColors.Clear();
			foreach (SpriteRenderer sprite in Sprites)
			{
				SpriteColors.Add(sprite.color);
			}
			foreach (Graphic graphic in Graphics)
			{
				GraphicColors.Add(graphic.color);
			}
		}

		/// <summary>
		/// With a DimTime of 0 the target applies at once; otherwise Update moves toward it.
		/// </summary>
		public void SetTarget(float target)
		{
			From = Current;
			Target = target;
			Elapsed = 0;
			if (DimTime <= 0)
			{
				Apply(Target);
			}
		}

		/// <summary>
		/// Puts the undimmed colours back, leaving the target in place for ReapplyDimmer.
		/// </summary>
		public void ClearDimmer()
		{
			Write(1f);
		}

		public void ReapplyDimmer()
		{
			Write(Current);
		}

		private void Update()
		{
			if (Current == Target)
			{
				return;
			}
			Elapsed += Time.deltaTime;
			Apply(DimTime <= 0 ? Target : Mathf.Lerp(From, Target, Elapsed / DimTime));
		}

		private void Apply(float brightness)
		{
			Current = brightness;
			Write(brightness);
		}

		private void Write(float brightness)
		{
			for (int i = 0; i < Sprites.Count && i < SpriteColors.Count; i++)
			{
				if (Sprites[i] != null)
				{
					Sprites[i].color = Scale(SpriteColors[i], brightness);
				}
			}
			for (int i = 0; i < Graphics.Count && i < GraphicColors.Count; i++)
			{
				if (Graphics[i] != null)
				{
					Graphics[i].color = Scale(GraphicColors[i], brightness);
				}
			}
		}

		private static Color Scale(Color color, float brightness)
		{
			return new Color(color.r * brightness, color.g * brightness, color.b * brightness, color.a);
		}
	}
}
