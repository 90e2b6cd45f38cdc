/*
 * Turns the view's relayed pointer signals into scroll and tap requests. When a drag ends, it
 * requests a scroll if the content's x has passed PanelSwapThreshold. When a touch ends, it
 * dispatches Tapped if the press was short in both time and movement. TapStartTime and
 * TapStartPosition are set on touch begin and read on touch end. Listeners are added in OnRegister
 * and removed in OnRemove.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
  public class SnapScrollerViewMediator : Mediator
  {
    [Inject]
    public SnapScrollerView View { private get; set; }

    private float TapStartTime;

    private Vector2 TapStartPosition;

    public override void OnRegister()
    {
      this.View.OnScrollBegin.AddListener(this.HandleScrollStart);
      this.View.OnScrollEnd.AddListener(this.HandleScrollEnd);
      this.View.OnTouchBegin.AddListener(this.HandleTouchBegin);
      this.View.OnTouchEnd.AddListener(this.HandleTouchEnd);
    }

    public override void OnRemove()
    {
      this.View.OnScrollBegin.RemoveListener(this.HandleScrollStart);
      this.View.OnScrollEnd.RemoveListener(this.HandleScrollEnd);
      this.View.OnTouchBegin.RemoveListener(this.HandleTouchBegin);
      this.View.OnTouchEnd.RemoveListener(this.HandleTouchEnd);
    }

    private void HandleScrollStart(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Uses the content's x in the space the view moves it in: anchored x with rect transforms,
    /// world x otherwise. A positive x (dragged right) requests a right scroll.
    /// </summary>
    private void HandleScrollEnd(PointerEventData eventData)
    {
      var content = this.View.Scroller.content;
      var scrollDistance = this.View.UseRectTransforms ? content.anchoredPosition.x : content.transform.position.x;
      // The comparison is strict. With a threshold of 100, an x of 150 requests a right scroll, an
      // x of -150 a left scroll, and an x of 100 or -50 does nothing.
      if (Mathf.Abs(scrollDistance) > this.View.PanelSwapThreshold)
      {
        if (scrollDistance > 0f)
        {
          this.View.ScrollRightRequested.Dispatch();
        }
        else
        {
          this.View.ScrollLeftRequested.Dispatch();
        }
      }
    }

    private void HandleTouchBegin(PointerEventData eventData)
    {
      // realtimeSinceStartup ignores Time.timeScale, so tap timing is unaffected by a slowed or
      // paused game.
      this.TapStartTime = Time.realtimeSinceStartup;
      this.TapStartPosition = eventData.position;
    }

    private void HandleTouchEnd(PointerEventData eventData)
    {
      // Pixels divided by dots per inch gives inches. For example, an 80 pixel move at 160 dpi is
      // 0.5 inches.
      var distance = (eventData.position - this.TapStartPosition).magnitude / Screen.dpi;
      var time = Time.realtimeSinceStartup - this.TapStartTime;
      if (this.CheckForTap(time, distance))
      {
        this.View.Tapped.Dispatch();
      }
    }

    private bool CheckForTap(float time, float distance)
    {
      // Both limits are strict, so a press lasting exactly MaxTapDetectTimeSeconds is not a tap.
      return time < this.View.MaxTapDetectTimeSeconds && distance < this.View.MaxTapMovementInches;
    }
  }
}
