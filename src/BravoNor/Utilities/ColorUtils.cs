/*
 * This extension formats a colour as #RRGGBB. Each channel times 255 is truncated to a byte, and
 * alpha is ignored.
 */
using UnityEngine;
using System;

namespace BravoNor.Utilities
{
	public static class ColorUtils
	{
		public static string ColorToHex(this Color c)
		{
			return String.Format("#{0:X2}{1:X2}{2:X2}", (byte) (c.r * 255f), (byte) (c.g * 255f), (byte) (c.b * 255f));
		}
	}
}
