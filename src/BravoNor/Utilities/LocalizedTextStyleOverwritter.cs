/*
 * Applies per-language text style overrides when the view starts. If LocalizedFontProvider accepts
 * the language, it picks the first OverridesList entry whose Language equals LocaleProvider's code
 * and applies font size, position offset, line spacing, font style and alignment in that order.
 * Each step looks for TextMeshProUGUI, then TextMeshPro, then UI.Text, and stops at the first
 * component it can apply to; alignment covers TextMeshProUGUI only. With no matching entry nothing
 * changes.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace BravoNor.Utilities
{
	/// <summary>
	/// Holds one language's overrides. A FontSize, LineSpacing or offset of zero means leave that
	/// setting as it is, and the two flag fields gate font style and alignment.
	/// </summary>
	[Serializable]
	public class LocalizedTextStyleItem
	{
		public string Language;
		public float FontSize;
		public float OffsetX;
		public float OffsetY;
		public float LineSpacing;
		public bool OverwriteFontStyle;
		public bool Bold;
		public bool Italics;
		public bool Underline;
		public bool Strikethrough;
		public bool Lowercase;
		public bool Uppercase;
		public bool Smallcaps;
		public bool OverrideTextAllignment;
		public TextAlignmentOptions TextAlignment;
	}

	public class LocalizedTextStyleOverwritter : View 
	{
		[Inject]
		public LocaleProvider LocaleProvider { private get; set; }
		[Inject]
		public LocalizedFontProvider LocalizedFontProvider { private get; set; }  

		[Tooltip(" Russian -> ru\n Japanese -> ja\n Korean -> ko\n Traditional AND Simplified Chinese -> zh" )]
		[Space]
		[Header("List of languages to overwrite (hover on variable to see options)")]
		public List<LocalizedTextStyleItem> OverridesList = new List<LocalizedTextStyleItem>();

		protected override void Start()
		{
			base.Start();

			if ( LocalizedFontProvider.IsValidLanguage() )
			{
				this.SetTextStyles();
			}	
		}

		private void SetTextStyles()
		{
			var languageCode = LocaleProvider.GetLanguageCode();

			LocalizedTextStyleItem textStyle = null;
			// Matching is exact string equality and the first match wins, so later entries for the
			// same code are ignored.
			foreach ( var item in OverridesList )
			{
				if( item.Language == languageCode )
				{
					textStyle = item;
					break;
				}
			}

			if ( textStyle == null )
			{
				return;
			}

			SetFontSize(textStyle);
			SetOffset(textStyle);
			SetLineSpacing(textStyle);
			SetFontStyle(textStyle);
			SetAlignment(textStyle);
		}


		void SetFontStyle(LocalizedTextStyleItem textStyle)
		{
 			var textMeshProUGUI = GetComponent<TextMeshProUGUI>();
			// The OverwriteFontStyle check is repeated for each component, so when it is false no
			// component is touched.
			if ( textMeshProUGUI && textStyle.OverwriteFontStyle )
			{
				int b = textStyle.Bold ? (int)FontStyles.Bold : 0 ;
				int i = textStyle.Italics ? (int)FontStyles.Italic : 0;
				int u = textStyle.Underline ? (int)FontStyles.Underline : 0;
				int l = textStyle.Lowercase ? (int)FontStyles.LowerCase : 0;
				int upper = textStyle.Uppercase ? (int)FontStyles.UpperCase : 0;
				int smallcaps = textStyle.Smallcaps ? (int)FontStyles.SmallCaps : 0;
				int s = textStyle.Strikethrough ? (int)FontStyles.Strikethrough : 0;

				// Each FontStyles value is a separate bit, so adding the chosen ones equals OR-ing
				// them: Bold with Underline gives 1 + 4 = 5.
				FontStyles fontStyle = (FontStyles)(b + i + u + l + upper + smallcaps + s);

				textMeshProUGUI.fontStyle = fontStyle; 
				textMeshProUGUI.UpdateMeshPadding();
				return;
			}

			var textMeshPro =  GetComponent<TextMeshPro>();
			if ( textMeshPro && textStyle.OverwriteFontStyle )
			{
				int b = textStyle.Bold ? (int)FontStyles.Bold : 0 ;
				int i = textStyle.Italics ? (int)FontStyles.Italic : 0;
				int u = textStyle.Underline ? (int)FontStyles.Underline : 0;
				int l = textStyle.Lowercase ? (int)FontStyles.LowerCase : 0;
				int upper = textStyle.Uppercase ? (int)FontStyles.UpperCase : 0;
				int smallcaps = textStyle.Smallcaps ? (int)FontStyles.SmallCaps : 0;
				int s = textStyle.Strikethrough ? (int)FontStyles.Strikethrough : 0;

				FontStyles fontStyle = (FontStyles)(b + i + u + l + upper + smallcaps + s);

				textMeshPro.fontStyle = fontStyle; 
				textMeshPro.UpdateMeshPadding();
				return;
			}
				
			var text = GetComponent<UnityEngine.UI.Text>();
			if ( text && textStyle.OverwriteFontStyle )
			{
				int b = textStyle.Bold ? (int)UnityEngine.FontStyle.Bold : 0 ;
				int i = textStyle.Italics ? (int)UnityEngine.FontStyle.Italic : 0;
				// UI.Text supports only bold and italic: Bold 1 plus Italic 2 gives 3,
				// BoldAndItalic, and the other flags are ignored.
				UnityEngine.FontStyle uiFontStyle = (UnityEngine.FontStyle)(b + i);

				text.fontStyle = uiFontStyle;
				return;
			}

		}

		private void SetFontSize(LocalizedTextStyleItem textStyle)
		{
 			var textMeshProUGUI = GetComponent<TextMeshProUGUI>();
			if ( textMeshProUGUI && textStyle.FontSize > 0 )
			{
				// Auto-sizing is switched off so the fixed size is not recalculated away; a
				// FontSize of 0 or below leaves the component untouched.
				textMeshProUGUI.enableAutoSizing = false;
				textMeshProUGUI.fontSize = textStyle.FontSize;
				textMeshProUGUI.UpdateMeshPadding();
				return;
			}

			var textMeshPro =  GetComponent<TextMeshPro>();
			if ( textMeshPro && textStyle.FontSize > 0 )
			{
				textMeshPro.enableAutoSizing = false;
				textMeshPro.fontSize = textStyle.FontSize;
				textMeshPro.UpdateMeshPadding();
				return;
			}

			var text =  GetComponent<UnityEngine.UI.Text>();
			if ( text && textStyle.FontSize > 0 )
			{
				// UI.Text sizes are whole numbers, so the value is truncated: 17.8 becomes 17.
				text.fontSize = (int)textStyle.FontSize;
			}
		}

		private void SetLineSpacing(LocalizedTextStyleItem textStyle)
		{
			var textMeshPro =  GetComponent<TextMeshProUGUI>();
			if ( textMeshPro )
			{
				// Any nonzero value is applied, including a negative one; 0 means no override.
				if ( textStyle.LineSpacing > 0 || textStyle.LineSpacing < 0 )
				{
					textMeshPro.lineSpacing = textStyle.LineSpacing;
					textMeshPro.UpdateMeshPadding();	
					return;
				}
			}

			var textProPro =  GetComponent<TextMeshPro>();
			if ( textProPro )
			{
				if ( textStyle.LineSpacing > 0 || textStyle.LineSpacing < 0 )
				{
					textProPro.lineSpacing = textStyle.LineSpacing;
					textProPro.UpdateMeshPadding();	
					return;
				}
			}

			var text =  GetComponent<UnityEngine.UI.Text>();
			if ( text && ( textStyle.LineSpacing > 0 || textStyle.LineSpacing < 0 ) )
			{
				text.lineSpacing = textStyle.LineSpacing ;
			}
		}

		private void SetOffset(LocalizedTextStyleItem textStyle)
		{
			// float.Epsilon is the smallest positive float, so any nonzero offset counts.
			if( Math.Abs(textStyle.OffsetX) > float.Epsilon || Math.Abs(textStyle.OffsetY) > float.Epsilon )
			{
				var transform = GetComponent<Transform>();
				if ( transform != null )
				{
					// The offset is added to the existing local position rather than replacing it;
					// for example, (10, 0) moves the text 10 units right of where it was placed.
					transform.localPosition += new Vector3( textStyle.OffsetX, textStyle.OffsetY, 0 );
				}
			}
		}

		private void SetAlignment(LocalizedTextStyleItem textStyle)
		{
			if ( textStyle.OverrideTextAllignment == false )
			{
				return;
			}

			// Only TextMeshProUGUI gets the alignment; TextMeshPro and UI.Text keep theirs.
			var textMeshProUGUI = GetComponent<TextMeshProUGUI>();
			if ( textMeshProUGUI  )
			{
				textMeshProUGUI.alignment = textStyle.TextAlignment;
				return;
			}	
		}
	}
}
