/*
 * Raises ButtonClicked when Unity reports a mouse press on this object's collider.
 */
using System;
using UnityEngine;

public class DownloadRetryButtonListener : MonoBehaviour 
{
    /// <summary>
    /// Starts with an empty handler, so invoking it never hits a null delegate even with no
    /// subscribers.
    /// </summary>
    public event EventHandler ButtonClicked = (sender, args) => {}; 

    public void OnMouseDown()
    {
        ButtonClicked(this, null);
    }
}
