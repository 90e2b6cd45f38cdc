/*
 * Hand view for the superblock. RequireComponent guarantees the pan, tap, release and press
 * gestures, and Awake caches these along with the long-press gesture and box collider so other
 * code can subscribe to them. CancelGestures cancels all five gestures at once. The serialized
 * draw-animation and message configs are exposed through getters, and GetSuperblockHand returns
 * null because this view is the superblock hand itself.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace BravoNor.Game
{
	[RequireComponent(typeof (PanGesture))]
	[RequireComponent(typeof (TapGesture))]
	[RequireComponent(typeof (ReleaseGesture))]
	[RequireComponent(typeof (PressGesture))]
	public class LocalSuperblockHandViewComponent : HandViewComponent, SuperblockHandView
	{
		[HideInInspector]
		public PanGesture PanGesture;

		[HideInInspector]
		public PressGesture PressGesture;

		[HideInInspector]
		public LongPressGesture LongPressGesture;

		[HideInInspector]
		public ReleaseGesture ReleaseGesture;

		[HideInInspector]
		public TapGesture TapGesture;

		[HideInInspector]
		public BoxCollider BoxCollider;

		public DrawSuperblockAnimationConfig DrawSuperblockAnimationConfig;
		public PlayNowOrLaterMessageConfig PlayNowOrLaterMessageConfig;

		/// <summary>
		/// The base Awake runs first, and then the components on this object are looked up;
		/// GetComponent returns null for any that are missing.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			PanGesture = GetComponent<PanGesture>();
			PressGesture = GetComponent<PressGesture>();
			LongPressGesture = GetComponent<LongPressGesture>();
			ReleaseGesture = GetComponent<ReleaseGesture>();
			TapGesture = GetComponent<TapGesture>();
			BoxCollider = GetComponent<BoxCollider>();
		}

		public void CancelGestures()
		{
			PressGesture.Cancel(false, false);
			LongPressGesture.Cancel(false, false);
			PanGesture.Cancel(false, false);
			TapGesture.Cancel(false, false);
			ReleaseGesture.Cancel(false, false);
		}

		public override SuperblockHandView GetSuperblockHand()
		{
			return null; //We ARE the superblockhand!
		}

		#region Configs to expose to settings

		public DrawSuperblockAnimationConfig GetDrawSuperblockAnimationConfig()
		{
			return DrawSuperblockAnimationConfig;
		}

		public PlayNowOrLaterMessageConfig GetMessageBubbleConfig()
		{
			return PlayNowOrLaterMessageConfig;
		}
		#endregion //Configs to expose to settings
	}
}
