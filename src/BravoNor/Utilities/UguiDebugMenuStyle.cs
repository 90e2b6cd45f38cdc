/*
 * Fixed style values for the debug menu: font size bounds, HSV start and range constants for node
 * colors, a pastel color palette, and the text color and font style for default and selected
 * entries. Every member is a constant or a static readonly field, so nothing here changes at run
 * time.
 */
using UnityEngine;
using TMPro;

namespace BravoNor.Utilities{
	public class UguiDebugMenuStyle
	{
		public const int		MIN_FONT_SIZE			= 10;
		public const int		MAX_FONT_SIZE			= 24;
		public const float		NODE_ALPHA				= 0.5f;
		public const float		NODE_HUE_START			= 0.0f;
		/// <summary>
		/// Only the value pair has nonzero entries, since the hue and saturation starts and ranges
		/// are all zero.
		/// </summary>
		public const float		NODE_HUE_RANGE			= 0.0f;
		public const float		NODE_SAT_START			= 0.0f;
		public const float		NODE_SAT_RANGE			= 0.0f;
		public const float		NODE_VAL_START			= 0.45f;
		public const float		NODE_VAL_RANGE			= -0.25f;

		// Actual use colors generally used for text or UI prompts
		public static readonly Color	ColorRed			= new Color(1, 0.6509804f, 0.61960787f);
		public static readonly Color	ColorGreen			= new Color(0.61960787f, 1, 0.84705883f);
		public static readonly Color	ColorBlue			= new Color(0.61960787f, 0.99215686f, 1);
		public static readonly Color	ColorYellow			= new Color(1, 1, 0.61960787f);
		public static readonly Color	ColorGrey			= new Color(0.61960787f, 0.61960787f, 0.61960787f);
		public static readonly Color	ColorOrange			= new Color(1, 0.57254905f, 0.26666668f);

		// General text color styles
		public static readonly Color		DefaultTextColor			= Color.white;
		public static readonly FontStyles	DefaultTextFontStyle		= FontStyles.Normal;
		/// <summary>
		/// Selected text reuses ColorOrange, so changing that palette entry also changes the
		/// selected text color.
		/// </summary>
		public static readonly Color		SelectedTextColor			= ColorOrange;
		public static readonly FontStyles	SelectedTextFontStyle		= FontStyles.Bold;
	}
}
