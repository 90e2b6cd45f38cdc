/*
 * Holds back-button settings for a screen: a behaviour choice, a screen name, an inspector event
 * and a close action that defaults to a delegate doing nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace BravoNor.UI
{
    public class AndroidBackButtonHandler : MonoBehaviour
    {
        public BackButtonBehaviour BackButtonBehaviour;
        public string ScreenName;
        public UnityEvent OnBackButtonPressed;
        /// <summary>
        /// The default delegate does nothing, so invoking it before assignment has no effect.
        /// </summary>
        public Action OnCloseAction = () => { return; };
    }
}
