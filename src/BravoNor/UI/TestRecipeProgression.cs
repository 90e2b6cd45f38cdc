/*
 * One inspector-editable recipe case, which the pack opening test turns into a fake recipe and its
 * progression record.
 */
using System;
using BravoNor.DeckSelector;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Core.Utilities;

namespace BravoNor.UI
{
	[Serializable]
	public class TestRecipeProgression
	{
		public int OriginalProgress;
		public int FinalProgress;

		public bool Unlock;
		public bool Complete;
	}
}
