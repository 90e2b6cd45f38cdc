/*
 * Shows a full-screen red overlay that flashes on a debug canvas. The canvas, the box and the
 * animation enumerator are created on the first Show and then reused. The IsShowing flag makes
 * repeated Show or Hide calls do nothing.
 */
using System.Collections;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Cheats
{
	public class MaxMemoryReachedView
	{
		const string SCREEN_NAME = "MaxMemoryReached";
		const float FLASH_SPEED = 3f;
		const float FLASH_ALPHA = 0.5f;

		readonly DebugCanvasProvider CanvasProvider;
		readonly IRoutineRunner RoutineRunner;

		DebugCanvas Canvas;
		IEnumerator Animation;
		bool IsShowing;

		public MaxMemoryReachedView(DebugCanvasProvider canvasProvider, IRoutineRunner routineRunner)
		{
			CanvasProvider = canvasProvider;
			RoutineRunner = routineRunner;
		}

		public void Show()
		{
			if (!IsShowing)
			{
				IsShowing = true;
				CreateCanvas();
				Canvas.gameObject.SetActive(true);
				RoutineRunner.StartCoroutine(Animation);
			}
		}

		private void CreateCanvas()
		{
			if (null == Canvas)
			{
				Canvas = CanvasProvider.GetOrCreateDebugCanvas(SCREEN_NAME);
				var box = Canvas.CreateFullscreenBox(Color.red);
				// The same enumerator is kept and restarted by Show, so after Hide and Show the
				// loop resumes where it paused instead of starting a new one.
				Animation = Animate(box);
			}
		}

		private IEnumerator Animate(GameObject box)
		{
			while (true)
			{
				var image = box.GetComponent<Image>();
				// PingPong makes the red channel rise from 0 to 1 and back. With speed 3, one full
				// cycle takes 2/3 of a second.
				var redChannel = Mathf.PingPong(Time.time * FLASH_SPEED, 1f);
				image.color = new Color(redChannel, 0, 0, FLASH_ALPHA);
				yield return null;
			}
		}

		public void Hide()
		{
			if (IsShowing)
			{
				IsShowing = false;
				RoutineRunner.StopCoroutine(Animation);
				Canvas.gameObject.SetActive(false);
			}
		}
	}
}
