/*
 * Defines a parameterless signal and a command that moves the current Android activity's task to
 * the background via moveTaskToBack(true), called through Unity's Java bridge; true allows this
 * even when the activity is the task root.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class MinimizeAndroidAppSignal : Signal
    {
    }

    public class MinimizeAndroidAppCommand : HeroesCommand
    {
        public override void Execute()
        {
            AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call<bool>("moveTaskToBack", true);
        }
    }
}
