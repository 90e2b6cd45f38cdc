/*
 * Holds a localization key and writes text into whichever supported text component is on its
 * GameObject, through a SettableText adapter found on first use. SetKey clears the override flag
 * and raises OnKeyChanged; SetText writes the text and sets the flag.
 */
using System;
using BravoNor.UI;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace BravoNor.Utilities
{
	public class LocalizedTextSetter : View
	{
		/// <summary>
		/// Starts as a no-op delegate, so Invoke in SetKey has a target even with no subscribers.
		/// </summary>
		public System.Action OnKeyChanged = ()=>{};
		public string Key;

		public bool IsTextOverrideSet { get; private set; }

		private SettableText SettableTextBackingField;
		public SettableText SettableText {
			get {
				if (this.SettableTextBackingField == null) {
					this.FindSettableText ();
				}
				return this.SettableTextBackingField;
			}
		}

		/// <summary>
		/// Checks TaggedTextView, TextMeshProUGUI, TextMeshPro, then UI.Text, and the first one
		/// present wins; having none throws, so the SettableText getter throws too.
		/// </summary>
		private void FindSettableText()
		{
			TaggedTextView taggedTextView = GetComponent<TaggedTextView> ();
			if (taggedTextView)
			{
				SettableTextBackingField = new TaggedTextViewSettableText (taggedTextView);
				return;
			}
			TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI> ();
			if (textMeshProUGUI)
			{
				SettableTextBackingField = new TextMeshProUguiSettableText (textMeshProUGUI);
				return;
			}
			TextMeshPro textMeshPro = GetComponent<TextMeshPro> ();
			if (textMeshPro)
			{
				SettableTextBackingField = new TextMeshProSettableText (textMeshPro);
				return;
			}
			UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text> ();
			if (text)
			{
				SettableTextBackingField = new UnityTextSettableText (text);
				return;
			}
			throw new InvalidOperationException ("No text based component found");
		}

		/// <summary>
		/// Acts only once SettableText has been resolved and does not trigger the lookup, so
		/// earlier calls are dropped.
		/// </summary>
		public void ToggleAutoResize( bool isEnabled )
		{
			if (this.SettableTextBackingField == null) {
				return;
			}
			this.SettableTextBackingField.ToggleAutoResize( isEnabled );
		}

		public void SetText( string text )
		{
			this.SettableText.SetText( text );
			this.IsTextOverrideSet = true;
		}
			
		public void SetKey( string key )
		{
			this.IsTextOverrideSet = false;
			this.Key = key;
			this.OnKeyChanged.Invoke();
		}
	}
}
