/*
 * Adapts a UI Image to SpriteSetter so icon code can set its sprite. It also exposes the Image's
 * material for reading and writing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
	public class ImageSpriteSetter : SpriteSetter
	{
		readonly Image Renderer;
		public ImageSpriteSetter(Image renderer)
		{
			Renderer = renderer;
		}

		public Sprite sprite
		{
			set { Renderer.sprite = value; }
		}

		public Material material
		{
			get { return Renderer.material; }
			set { Renderer.material = value; }
		}
	}
}
