/*
 * Each LateUpdate, checks every UGUI Image and SpriteRenderer (scene-wide, or under SpecificProbe
 * only) and compares the texture or sprite pixel area with the area it covers on screen, scaled to
 * ReferenceResolution. The camera used for projection is whichever one culls the object's layer.
 * Any object whose texture area is larger gets recorded as an Offender and tinted toward
 * ErrorColor in proportion to the excess. The list is rebuilt and sorted worst-first every frame.
 * It can be written once to a numbered report file.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Overkill texture checker.
/// WatchfulEye finds images whose textures hold more pixels than their on-screen size needs, taking into account which camera renders them.
/// - For the advanced user.
/// </summary>
public class WatchfulEye : MonoBehaviour
{
	[Tooltip("The Main Scene camera. This is needed for calculating the screen size of images. It should be under Application Root -> Main Camera.")]
	public Camera MainCamera;

	[Tooltip("The Hero Narrative Camera. This is needed for calculating the screen size of images. It should be under Application Root -> Hero Narrative Camera.")]
	public Camera HeroNarrativeCamera;
	
	[Tooltip("By specifying a GameObject here, it will limit the search scope to just that object and its children.")]
	public GameObject SpecificProbe;
	
	[Tooltip("Logs all offenders to Assets/Watchful_Eye_Report_#.")]
	public bool PrintCurrentListToFile;
	
	[Tooltip("Mis-sized images will be set to their native size. May conflict with error tinting and Offenders list. Only works for UGUI Images, not SpriteRenderers.")]
	public bool ForceNativeSize;

    [Tooltip("Frames each discovered SpriteRenderer in green debug gizmos, each UGUI Image in blue.")]
	public bool ShowDebugFrames;
	
	[Tooltip("The resolution all images should be authored to fit. Defaults to iPad Retina vertical, 1536x2058.")]
	public Vector2 ReferenceResolution = new Vector2(1536, 2048);
	
	[Tooltip("Images that are too large will be tinted toward this color depending on the severity of the mis-sizing. The less egregious offenders will be closer to their normal color.")]
	public Color ErrorColor = Color.magenta;
	
	[Tooltip("Sets the maximum limit (in pixels) on error tinting. Any images that deviate more than this number of pixels will be tinted the maximum amount. Images that deviate less than this will receiver a shade of the error tint.")]
	[Range(1, 1000000)]
	public float WorstDeviationThreshold = 20000f;
	
	[Tooltip("List of all offending textures in the current scene. PROTIP: Alt+click/Command+click to expand this list and all nested items.")]
	public List<Offender> Offenders = new List<Offender>();

	private void Awake()
	{
		if (MainCamera == null || HeroNarrativeCamera == null)
		{
			Debug.LogError("MainCamera or HeroNarrativeCamera is null. You gotta fix it.");
			gameObject.SetActive(false);
		}

		// Measurements are scaled from screen pixels to reference pixels separately per axis, so a
		// differing aspect ratio stretches one axis relative to the other.
		float screenAspect = (float)Screen.width / Screen.height;
		float referenceAspect = ReferenceResolution.x / ReferenceResolution.y;
		if (Mathf.Abs(screenAspect - referenceAspect) > 0.01f)
		{
			Debug.LogError("Reference resolution's aspect ratio does not match the screen's. This may cause inconsistencies in measurements.");
		}
	}

	private void LateUpdate()
	{
		Offenders.Clear();
		// For magenta this gives (0.5,0,0.5,0.5) - white = (-0.5,-1,-0.5,-0.5). Adding that to
		// white at full severity yields (0.5,0,0.5), and alpha is restored later.
		Color towardErrorColor = ErrorColor * 0.5f - Color.white;

		Image[] images = SpecificProbe != null ? SpecificProbe.GetComponentsInChildren<Image>() : FindObjectsOfType<Image>();
		foreach (Image image in images)
		{
			RectTransform imageRect = image.rectTransform;
			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that order.
			// So 0 to 2 is the diagonal, 3 minus 0 is the width and 1 minus 0 is the height.
			Vector3[] worldCorners = new Vector3[4];
			imageRect.GetWorldCorners(worldCorners);
			if (ShowDebugFrames)
			{
				DrawBox(worldCorners[0], worldCorners[2], Color.blue);
			}

			Vector2[] screenCorners = new Vector2[4];
			Camera renderingCamera = GetCameraToUse(image.gameObject.layer);
			for (int cornerIndex = 0; cornerIndex < 4; cornerIndex++)
			{
				screenCorners[cornerIndex] = RectTransformUtility.WorldToScreenPoint(renderingCamera, worldCorners[cornerIndex]);
			}

			float textureWidth = image.mainTexture.width;
			float textureHeight = image.mainTexture.height;
			// Screen span is converted to reference pixels. For example, 384 screen pixels on a
			// 768-wide screen with reference width 1536 gives 384 / 768 * 1536 = 768.
			float onScreenWidth = Mathf.Abs(screenCorners[3].x - screenCorners[0].x) / Screen.width * ReferenceResolution.x;
			float onScreenHeight = Mathf.Abs(screenCorners[1].y - screenCorners[0].y) / Screen.height * ReferenceResolution.y;
			// Only textures larger in area than their on-screen footprint count; a smaller texture
			// gives 0 and is skipped.
			float deviation = ComputeDeviation(textureWidth, textureHeight, onScreenWidth, onScreenHeight);
			if (deviation > 0f)
			{
				AddOffender(image.rectTransform, image.mainTexture, deviation, onScreenWidth, onScreenHeight, textureWidth, textureHeight);
				// The tint replaces the image's colour every frame, keeping only its alpha.
				image.color = ComputeErrorColor(deviation, towardErrorColor, image.color.a);
				if (ForceNativeSize)
				{
					image.SetNativeSize();
				}
			}
		}

		SpriteRenderer[] spriteRenderers = SpecificProbe != null ? SpecificProbe.GetComponentsInChildren<SpriteRenderer>() : FindObjectsOfType<SpriteRenderer>();
		foreach (SpriteRenderer spriteRenderer in spriteRenderers)
		{
			if (spriteRenderer.sprite == null)
			{
				continue;
			}

			// Sprite bounds are in local space, so the corners are moved to world space before
			// projection.
			Vector3 worldMin = spriteRenderer.transform.TransformPoint(spriteRenderer.sprite.bounds.min);
			Vector3 worldMax = spriteRenderer.transform.TransformPoint(spriteRenderer.sprite.bounds.max);
			if (ShowDebugFrames)
			{
				DrawBox(worldMin, worldMax, Color.green);
			}

			Camera renderingCamera = GetCameraToUse(spriteRenderer.gameObject.layer);
			Vector2 screenMin = RectTransformUtility.WorldToScreenPoint(renderingCamera, worldMin);
			Vector2 screenMax = RectTransformUtility.WorldToScreenPoint(renderingCamera, worldMax);

			// The sprite's rect is used here instead of the full texture, so atlas sprites are
			// measured by their own region.
			float spriteWidth = spriteRenderer.sprite.rect.width;
			float spriteHeight = spriteRenderer.sprite.rect.height;
			float onScreenWidth = Mathf.Abs(screenMax.x - screenMin.x) / Screen.width * ReferenceResolution.x;
			float onScreenHeight = Mathf.Abs(screenMax.y - screenMin.y) / Screen.height * ReferenceResolution.y;
			float deviation = ComputeDeviation(spriteWidth, spriteHeight, onScreenWidth, onScreenHeight);
			if (deviation > 0f)
			{
				AddOffender(spriteRenderer.transform, spriteRenderer.sprite.texture, deviation, onScreenWidth, onScreenHeight, spriteWidth, spriteHeight);
				spriteRenderer.color = ComputeErrorColor(deviation, towardErrorColor, spriteRenderer.color.a);
			}
		}

		// Offender.CompareTo puts the largest OverkillPixels first.
		Offenders.Sort();

		if (PrintCurrentListToFile)
		{
			// The flag is cleared right away, so each toggle writes one report.
			PrintCurrentListToFile = false;
			StringBuilder report = new StringBuilder();
			foreach (Offender offender in Offenders)
			{
				SizeDetails details = offender.SizeDetails;
				report.AppendFormat("Exp: {0}, {1} Act: {2}, {3}, File: {4}\n", details.Expected.x, details.Expected.y, details.Actual.x, details.Actual.y, offender.TextureAsset.name);
			}

			// Picks the first unused index; if _0 and _1 exist, the report goes to _2.
			int reportIndex = 0;
			string reportPath;
			do
			{
				reportPath = string.Format("Assets/Watchful_Eye_Report_{0}", reportIndex++);
			} while (File.Exists(reportPath));
			File.WriteAllText(reportPath, report.ToString());
		}
	}

	private Camera GetCameraToUse(int objectLayer)
	{
		// The layer's bit is tested in the main camera's culling mask; layer 5, for instance,
		// checks bit value 32. Any layer the main camera doesn't draw is projected with the hero
		// narrative camera.
		if ((MainCamera.cullingMask & (1 << objectLayer)) != 0)
		{
			return MainCamera;
		}
		return HeroNarrativeCamera;
	}

	private Color ComputeErrorColor(float deviation, Color towardErrorColor, float originalAlpha)
	{
		// Severity rises linearly and is capped at 1. With the default 20000 threshold, a
		// deviation of 5000 tints a quarter of the way and 40000 tints fully.
		float severity = Mathf.Min(deviation / WorstDeviationThreshold, 1f);
		Color tinted = Color.white + towardErrorColor * severity;
		tinted.a = originalAlpha;
		return tinted;
	}

	private void AddOffender(Transform xform, Texture texture, float deviation, float actualWidth, float actualHeight, float expectedWidth, float expectedHeight)
	{
		Offenders.Add(new Offender
		{
			GameObject = xform,
			TextureAsset = texture,
			SizeDetails = new SizeDetails
			{
				OverkillPixels = deviation,
				Actual = new Vector2(actualWidth, actualHeight),
				Expected = new Vector2(expectedWidth, expectedHeight)
			}
		});
	}

	/// <summary>
	/// The result is an area difference in squared reference pixels. A 512x512 texture (262144)
	/// shown at 256x256 (65536) gives 196608, and anything shown larger gives 0.
	/// </summary>
	private static float ComputeDeviation(float expectedWidth, float expectedHeight, float actualWidth, float actualHeight)
	{
		float expectedArea = expectedWidth * expectedHeight;
		float actualArea = actualWidth * actualHeight;
		return Mathf.Max(expectedArea - actualArea, 0f);
	}

	private static void DrawBox(Vector3 min, Vector3 max, Color c)
	{
		// The two other corners take min.z and max.z respectively, so the box is drawn in world
		// space using the given z values.
		Vector3 topLeft = new Vector3(min.x, max.y, min.z);
		Vector3 bottomRight = new Vector3(max.x, min.y, max.z);
		Debug.DrawLine(min, topLeft, c);
		Debug.DrawLine(topLeft, max, c);
		Debug.DrawLine(max, bottomRight, c);
		Debug.DrawLine(bottomRight, min, c);
	}
	
	/// <summary>
	/// Offending textures are represented with this data.
	/// </summary>
	[Serializable]
	public class Offender : IComparable<Offender>
	{
		public SizeDetails SizeDetails;
		public Transform GameObject;
		public Texture TextureAsset;
		
		/// <summary>
		/// Compares the other object against this one, which reverses the order so Sort is
		/// descending by overkill.
		/// </summary>
		public int CompareTo(Offender other)
		{
			return other.SizeDetails.OverkillPixels.CompareTo(SizeDetails.OverkillPixels);
		}
	}
	
	[Serializable]
	public class SizeDetails
	{
		public float OverkillPixels;
		public Vector2 Expected;
		public Vector2 Actual;
	}
}
