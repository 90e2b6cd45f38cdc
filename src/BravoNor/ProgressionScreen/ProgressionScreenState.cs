/*
 * Mutable record shared by ProgressionScreenView and its transitions: the view fills timing, ease,
 * width and NextScreen, and the transitions swap the screens and clear IsTransitioning.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionScreenState
    {
        public GameObject CurrentScreen;
        public GameObject NextScreen;
        public GameObject ScreenAttachPoint;
        public GameObject TransitionDivider;
        public float TransitionTime;
        public LeanTweenType TransitionEase;
        public float ScreenWidth;
        public bool IsTransitioning;
    }
}
