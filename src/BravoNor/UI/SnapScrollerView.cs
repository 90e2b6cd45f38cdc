/*
 * View for a three-panel scroller made of left, center and right attach points. On Awake it places
 * the side panels at minus and plus PanelOffset and adds a ScrollerInteractionCatcher to the
 * ScrollRect's object. It relays that catcher's drag and touch signals for the mediator. Arrow
 * keys and the scroll buttons only dispatch scroll requests; content moves only when ScrollLeft or
 * ScrollRight is called. UseRectTransforms chooses between anchored x and world x for every
 * position the view sets, and the mediator reads the content's x in the same space.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
  public class SnapScrollerView : View
  {
    /// <summary>
    /// Left arrow and the left button raise ScrollRightRequested, and right arrow and the right
    /// button raise ScrollLeftRequested.
    /// </summary>
    public Signal ScrollLeftRequested = new Signal();

    public Signal ScrollRightRequested = new Signal();

    /// <summary>
    /// Not connected to the catcher's OnTapped; the mediator dispatches it after timing a touch.
    /// </summary>
    public Signal Tapped = new Signal();

    public Signal<PointerEventData> OnScrollBegin = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnScrollEnd = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnTouchBegin = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnTouchEnd = new Signal<PointerEventData>();

    public GameObject LeftPanelAttachPoint;

    public GameObject CenterPanelAttachPoint;

    public GameObject RightPanelAttachPoint;

    /// <summary>
    /// Must be assigned before Awake, which adds the catcher to its object.
    /// </summary>
    public ScrollRect Scroller;

    /// <summary>
    /// The distance between adjacent panels, in anchored units or world units depending on
    /// UseRectTransforms.
    /// </summary>
    public float PanelOffset;

    /// <summary>
    /// Compared by the mediator against the content's x in the same space.
    /// </summary>
    public float PanelSwapThreshold;

    public float MaxTapDetectTimeSeconds;

    /// <summary>
    /// Converted from pixels using the screen's dpi in the mediator.
    /// </summary>
    public float MaxTapMovementInches;

    public bool UseRectTransforms;

    protected override void Awake()
    {
      var scrollerInteractionCatcher = this.Scroller.gameObject.AddComponent<ScrollerInteractionCatcher>();
      // The catcher's OnTapped is not relayed, because taps are detected from the touch begin and
      // touch end signals instead.
      scrollerInteractionCatcher.OnScrollBegin.AddListener(eventData => this.OnScrollBegin.Dispatch(eventData));
      scrollerInteractionCatcher.OnScrollEnd.AddListener(eventData => this.OnScrollEnd.Dispatch(eventData));
      scrollerInteractionCatcher.OnTouchBegin.AddListener(eventData => this.OnTouchBegin.Dispatch(eventData));
      scrollerInteractionCatcher.OnTouchEnd.AddListener(eventData => this.OnTouchEnd.Dispatch(eventData));
      // Only the side panels are positioned; the center attach point is left where it is. With
      // PanelOffset 800, the left panel goes to x -800 and the right panel to x 800.
      SetPanelTranslation(this.LeftPanelAttachPoint, -this.PanelOffset);
      SetPanelTranslation(this.RightPanelAttachPoint, this.PanelOffset);
    }

    /// <summary>
    /// Sets x outright rather than adding to it, unlike ShiftContents.
    /// </summary>
    private void SetPanelTranslation(GameObject panelAttachPoint, float offset)
    {
      if (this.UseRectTransforms)
      {
        var rectTransform = panelAttachPoint.GetComponent<RectTransform>();
        var anchoredPosition = rectTransform.anchoredPosition;
        anchoredPosition.x = offset;
        rectTransform.anchoredPosition = anchoredPosition;
      }
      else
      {
        var position = panelAttachPoint.transform.position;
        position.x = offset;
        panelAttachPoint.transform.position = position;
      }
    }

    /// <summary>
    /// Moves the content's x up by one PanelOffset, for example from 0 to 800.
    /// </summary>
    public void ScrollLeft()
    {
      this.ShiftContents(this.PanelOffset);
    }

    public void ScrollRight()
    {
      this.ShiftContents(-this.PanelOffset);
    }

    /// <summary>
    /// Adds to the current x, so repeated calls keep moving the content one offset further each
    /// time.
    /// </summary>
    private void ShiftContents(float amount)
    {
      if (this.UseRectTransforms)
      {
        var rectTransform = this.Scroller.content.GetComponent<RectTransform>();
        var anchoredPosition = rectTransform.anchoredPosition;
        anchoredPosition.x += amount;
        rectTransform.anchoredPosition = anchoredPosition;
      }
      else
      {
        var position = this.Scroller.content.transform.position;
        position.x += amount;
        this.Scroller.content.transform.position = position;
      }
    }

    private void Update()
    {
      // The else-if means only one request is raised per frame, even if both keys are released
      // together.
      if (Input.GetKeyUp(KeyCode.LeftArrow))
      {
        this.ScrollRightRequested.Dispatch();
      }
      else if (Input.GetKeyUp(KeyCode.RightArrow))
      {
        this.ScrollLeftRequested.Dispatch();
      }
    }

    public void OnLeftScrollClick()
    {
      this.ScrollRightRequested.Dispatch();
    }

    public void OnRightScrollClick()
    {
      this.ScrollLeftRequested.Dispatch();
    }
  }
}
