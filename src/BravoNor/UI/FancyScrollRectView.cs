using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BravoNor.UI
{
	/// <summary>
	/// This class encapsulates an arbitrary list/set of data that needs to be 
	/// laid out in a vertical ScrollRect view. It takes care of providing
	/// scrolling behavior and an item layout.
	/// </summary>
	[RequireComponent( typeof(ScrollRect) )]
	[SelectionBase]
	public class FancyScrollRectView : MonoBehaviour, FancyPanelItemChangeListener, FancyPanelItemHolder
	{
		public 			ScrollRect 			ScrollRect;

		public			float				TopPadding;
		public			float				BetweenPadding;
		public			float				BottomPadding;

		private readonly 	FancyPanel					MainContentPanel;
		private readonly 	FancyScrollRectState		RectState;

		private			bool						ForceFullChildVisibility;
		private			LTDescr						ActiveTween;
		private			HeroesScrollRect			HeroesScrollRect;
		private			System.Action				OnContentsFinalizedForFrame;

		/// <summary>
		/// Runs when the component is constructed, before serialized fields are deserialized, so
		/// the padding values passed here are their defaults; Awake replaces this layout provider
		/// with one that uses the inspector values.
		/// </summary>
		public FancyScrollRectView()
		{
			MainContentPanel = new FancyPanel();
			MainContentPanel.SetContentChangeListener(this);
			MainContentPanel.SetLayoutProvider(new FancyPanelVerticalLayoutProvider
			{
				TopPadding = TopPadding, BetweenItemPadding = BetweenPadding, BottomPadding = BottomPadding
			});
			// Starts dirty, so the first LateUpdate works out visibility even if the view never
			// scrolls.
			RectState = new FancyScrollRectState { VisibilityDirty = true };
		}

		private void Awake()
		{
			// Every scroll marks visibility dirty, and the work is done at most once per frame in
			// FinalizeLayout.
			ScrollRect.onValueChanged.AddListener(HandleScrollRectMoved);

			// Initialize the Panel
			MainContentPanel.SetContentPanel(ScrollRect.content);
			MainContentPanel.SetLayoutProvider(new FancyPanelVerticalLayoutProvider
			{
				TopPadding = TopPadding, BetweenItemPadding = BetweenPadding, BottomPadding = BottomPadding
			});
			// This is null when the ScrollRect isn't a HeroesScrollRect, and interaction toggling
			// is then skipped.
			HeroesScrollRect = ScrollRect as HeroesScrollRect;
		}

		#region Item Control
		public FancyPanelItemHandle AddItem(FancyPanelItem item)
		{
			return MainContentPanel.AddItem(item);
		}

		public FancyPanelItemHandle AddItemFromTransform(RectTransform rectTransform)
		{
			SimpleFancyPanelItem panelItem = new SimpleFancyPanelItem(rectTransform);
			return AddItem(panelItem);
		}

		public FancyPanelItem FindItem(FancyPanelItemHandle itemHandle)
		{
			return MainContentPanel.FindItem(itemHandle);
		}

		public void RemoveItem(FancyPanelItemHandle itemHandle)
		{
			MainContentPanel.RemoveItem(itemHandle);
		}

		/// <summary>
		/// This informs the FancyScrollRectView that the item visibility should be re-evaluated. In general this
		/// doesn't need to be done unless the actual underlying ScrollRect view changes, or if the Content panel
		/// is directly manipulated.
		/// </summary>
		public void SetVisibilityDirty()
		{
			RectState.VisibilityDirty = true;
		}

		public void ForceFullVisibility(bool enableForce)
		{
			ForceFullChildVisibility = enableForce;
			RectState.VisibilityDirty = true;
		}

		public void ReverseRenderOrder()
		{
			MainContentPanel.ReverseRenderOrder();
		}
		#endregion Item Control

		#region FancyPanelItemChangeListener
		public void SizeChanged(FancyPanelItem item)
		{
			// Something changed in our layout, so we need to re-evaluate our panel visibility
			SetVisibilityDirty();
		}

		/// <summary>
		/// This registers a function to get called after everything is in a finalized state.
		/// This is useful for screens where the contents need to scroll to a specific position
		/// after all of the children are in their final positions
		/// </summary>
		public void AddPostFinalizeListener(System.Action listener)
		{
			// Listeners run every LateUpdate, not just once, so callers must remove themselves
			// when they're done.
			OnContentsFinalizedForFrame += listener;			
		}

		public void RemovePostFinalizeListener(System.Action listener)
		{
			OnContentsFinalizedForFrame -= listener;
		}

		public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability)
		{
		}
		#endregion FancyPanelItemChangeListener

		#region FancyPanelItemHolder
		public float GetLayoutHeight()
		{
			return MainContentPanel.GetLayoutHeight();
		}
		#endregion FancyPanelItemHolder

		#region Sub-Panel
		/// <summary>
		/// Adds another panel to the current underlying content FancyPanel, allowing for an independent
		/// panel to be added to the scroll rect content.
		/// </summary>
		/// <param name="subPanel"></param>
		/// <returns></returns>
		public FancyPanelItemHandle AddPanel(FancyPanel subPanel)
		{
			return MainContentPanel.AddContentPanel(subPanel);
		}

		public FancyPanel FindContentPanel(FancyPanelItemHandle itemHandle)
		{
			return MainContentPanel.FindContentPanel(itemHandle);
		}
		#endregion Sub-Panel

		public void SetUserInteractionEnabled(bool isEnabled)
		{
			if (HeroesScrollRect != null)
			{
				HeroesScrollRect.SetUserInteractionEnabled(isEnabled);
			}
		}

		// Child Focus Methods
		/// <summary>
		/// This function will scroll the ScrollRect in the direction needed to make the child visible
		/// </summary>
		/// <param name="childItem"></param>
		/// <returns>The direction in which the ScrollRect would need to scroll to make the child visible</returns>
		public ScrollRectUtils.ScrollDir GetScrollDirAndTargetToSeeChild(FancyPanelItemHandle childItem, float topBuffer, float bottomBuffer, out float targetPosition)
		{
			// Layout is finalized first so the child offsets reflect items added earlier this
			// frame.
			FinalizeLayout();
			targetPosition = 0;

			// Make sure we have an item to work with
			FancyPanelItem childPanelItem = MainContentPanel.FindItemInSelfOrSubPanels(childItem);
			if (childPanelItem == null)
			{
				return ScrollRectUtils.ScrollDir.None;
			}
			
			// figure out if the child will be above the window in its current state
			float topNormalizedOffset, bottomNormalizedOffset;
			CalculateTargetNormalizedRange(childItem, topBuffer, bottomBuffer, out topNormalizedOffset, out bottomNormalizedOffset);
			
			// Normalized position 1 is the top of the content, so a value below the top bound
			// means the child's top is above the viewport.
			if (ScrollRect.verticalNormalizedPosition < topNormalizedOffset)
			{
				// Need to downscroll (pull-up)
				Vector2	offset = MainContentPanel.GetLayoutOffsetOfChild(childItem);
				// The target is a content-space Y position, not a normalized one; the top buffer
				// leaves room above the child.
				targetPosition = offset.y - topBuffer;
				return ScrollRectUtils.ScrollDir.Down;
			}

			if (ScrollRect.verticalNormalizedPosition > bottomNormalizedOffset)
			{
				// Need to upscroll (pull-down)
				Vector2	offset = MainContentPanel.GetLayoutOffsetOfChild(childItem);
				float	height = childPanelItem.GetLayoutHeight();
				// Here the target is the child's bottom edge plus the buffer.
				targetPosition = offset.y + height + bottomBuffer;
				return ScrollRectUtils.ScrollDir.Up;
			}

			return ScrollRectUtils.ScrollDir.None;
		}

		/// <summary>
		/// This function will instantly move the scroll view to make the child visible within its row
		/// </summary>
		/// <param name="itemHandle"></param>
		public void SnapFocusOnChild(FancyPanelItemHandle itemHandle, float verticalOffset)
		{
			FinalizeLayout();
			ScrollRect.verticalNormalizedPosition = CalculateTargetNormalizedPosition(itemHandle, verticalOffset);
		}

		/// <summary>
		/// This function triggers a tween to focus the scrollRect on the child item			
		/// </summary>
		/// <param name="itemHandle"></param>
		/// <param name="verticalOffset">the vertical offset to use when making the child visible</param>
		public void SlowFocusOnChild(FancyPanelItemHandle itemHandle, float verticalOffset)
		{
			// A new focus request is ignored while a tween is running, rather than interrupting
			// it.
			if (ActiveTween != null)
			{
				return;
			}

			// Calculate the current highest visible point
			FinalizeLayout();
			// The tween starts from the position implied by what is visible now, not from the
			// stored normalized value.
			float currentRelativeYOffset = ScrollRectUtils.GetCurrentHighestVisiblePoint(ScrollRect);
			float initialNormalizedPosition = ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, currentRelativeYOffset);
			float targetNormalizedPosition = CalculateTargetNormalizedPosition(itemHandle, verticalOffset);

			// Setup a tween to go from the initial position to the target position
			ActiveTween = TweenFactory.GetInstance().Value(gameObject, OnTweenUpdate, initialNormalizedPosition, targetNormalizedPosition, 0.5f);
			ActiveTween.tweenType = LeanTweenType.easeInOutSine;
			ActiveTween.onComplete = OnTweenDone;
		}
		
		// Events
		private void HandleScrollRectMoved(Vector2 normalizedPosition)
		{
			SetVisibilityDirty();
		}

		public void LateUpdate()
		{
			FinalizeLayout();
			// This runs after FinalizeLayout, so listeners always see positions that are final for
			// this frame.
			if (OnContentsFinalizedForFrame != null)
			{
				OnContentsFinalizedForFrame();
			}
		}

		private void FinalizeLayout()
		{
			if (RectState.VisibilityDirty)
			{
				UpdateVisibility();
				// The flag is cleared only after the update, so a dirty mark raised during
				// UpdateVisibility is cleared with it.
				RectState.VisibilityDirty = false;
			}
			// This runs every frame whether or not visibility changed.
			MainContentPanel.FinalizeLayout();
		}

		// Implementation
		private void UpdateVisibility()
		{
			if (ForceFullChildVisibility)
			{
				// The visible range starts at 0, the content top, and covers everything below it.
				MainContentPanel.OnVisibleAreaChanged(0, float.MaxValue);
			}
			else
			{
				float	topVisible = ScrollRectUtils.GetCurrentHighestVisiblePoint(ScrollRect);
				float	bottomVisible = ScrollRectUtils.GetCurrentLowestVisiblePoint(ScrollRect);
				MainContentPanel.OnVisibleAreaChanged(topVisible, bottomVisible);
			}
		}

		private void OnTweenUpdate(float tweenValue)
		{
			// Clamped because the eased value might step a little outside the range 0 to 1.
			ScrollRect.verticalNormalizedPosition = Mathf.Clamp01(tweenValue);
		}

		private void OnTweenDone()
		{
			ActiveTween = null;
		}

		private float CalculateTargetNormalizedPosition(FancyPanelItemHandle itemHandle, float verticalOffset)
		{
			Vector2 childOffset = MainContentPanel.GetLayoutOffsetOfChild(itemHandle);
			float targetYLocation = childOffset.y + verticalOffset;
			float targetNormalizedPosition = ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, targetYLocation);
			// Clamped so a child near the end of the content gives the furthest scroll possible,
			// not one outside the range.
			return Mathf.Clamp(targetNormalizedPosition, 0, 1);
		}
		
		private void CalculateTargetNormalizedRange(FancyPanelItemHandle itemHandle, float topBuffer, float bottomBuffer, out float topNormalizedOffset, out float bottomNormalizedOffset)
		{
			Vector2 childOffset = MainContentPanel.GetLayoutOffsetOfChild(itemHandle);
			FancyPanelItem	childPanelItem = MainContentPanel.FindItemInSelfOrSubPanels(itemHandle);
			if (childPanelItem == null)
			{
				// If the child isn't found, both bounds are 0.
				topNormalizedOffset = 0;
				bottomNormalizedOffset = 0;
				return;
			}

			float topYLocation = childOffset.y - topBuffer;
			topNormalizedOffset = ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, topYLocation);
			topNormalizedOffset = Mathf.Clamp(topNormalizedOffset, 0, 1);

			float childHeight = childPanelItem.GetLayoutHeight();
			float bottomYLocation = childOffset.y + childHeight + bottomBuffer;
			bottomNormalizedOffset = ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, bottomYLocation);
			bottomNormalizedOffset = Mathf.Clamp(bottomNormalizedOffset, 0, 1);
		}
	}

	public class FancyScrollRectState
	{
		public bool		VisibilityDirty;
	}
}
