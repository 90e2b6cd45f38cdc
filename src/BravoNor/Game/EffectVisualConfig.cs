/*
 * Serializable mapping from an effect tag type to its visual type, localization key and prefab.
 */
using System;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public struct EffectVisualConfig
	{
		public EffectTagType Type;

		public EffectVisualType AnimationType;

		public string LocalizationKey;

		public GameObject Prefab;
	}
}
