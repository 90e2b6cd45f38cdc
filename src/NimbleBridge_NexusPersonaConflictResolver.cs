/*
 * Owns a native persona-conflict resolver through SafeHandle, so the native object is disposed
 * once when the wrapper is released or finalized. Each native call receives this wrapper, and the
 * marshaller passes its handle and keeps it from being released during the call. Callers can read
 * the conflicting persona IDs and the per-key persona links, and can end the conflict with
 * ResolveConflict or CancelConflictResolution.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using UnityEngine;

using SimpleJSON;

public class NimbleBridge_NexusPersonaConflictResolver : SafeHandle
{
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_NexusPersonaConflictResolver_dispose(NimbleBridge_NexusPersonaConflictResolver wrapper);

    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaIds(NimbleBridge_NexusPersonaConflictResolver wrapper);

    [DllImport("NimbleCInterface")]
    [return: MarshalAs(UnmanagedType.LPStr)]
    private static extern string NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaLinks(NimbleBridge_NexusPersonaConflictResolver wrapper);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_NexusPersonaConflictResolver_resolveConflict(NimbleBridge_NexusPersonaConflictResolver wrapper, [MarshalAs(UnmanagedType.LPStr)] string activePersonaId);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_NexusPersonaConflictResolver_cancelConflictResolution(NimbleBridge_NexusPersonaConflictResolver wrapper);

    /// <summary>
    /// The base starts with a zero handle and ownsHandle true, then SetHandle stores the native
    /// pointer, so ReleaseHandle will dispose it; a zero pointer leaves IsInvalid true and no
    /// release happens.
    /// </summary>
    internal NimbleBridge_NexusPersonaConflictResolver(IntPtr handle) : base(IntPtr.Zero, true)
    {
        this.SetHandle(handle);
    }

    public override bool IsInvalid
    {
        get { return this.IsClosed || this.handle == IntPtr.Zero; }
    }

    /// <summary>
    /// SafeHandle calls this only for a valid handle; returning true reports the release as done.
    /// </summary>
    override protected bool ReleaseHandle()
    {
        NimbleBridge_NexusPersonaConflictResolver_dispose(this);
        return true;
    }

    public string[] GetConflictedPersonaIds()
    {
        return MarshalUtility.ConvertPtrToArray(
                    NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaIds(this));
    }

    /// <summary>
    /// Returns an empty dictionary when the native string is null, empty or not a JSON object.
    /// Otherwise each key maps to its array's string values, for example {"k":["p1","p2"]} gives k
    /// with the list p1, p2.
    /// </summary>
    public Dictionary<string, List<string>> GetConflictedPersonaLinks()
    {
        Dictionary<string, List<string>> conflictedPersonaLinks = new Dictionary<string, List<string>>();

        string data = NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaLinks(this);

        if (data != null && data.Length > 0)
        {
            JSONClass linksJson = JSONNode.Parse(data) as JSONClass;
            if (linksJson != null)
            {
                foreach(KeyValuePair<string, JSONNode> pair in linksJson)
                {
                    List<string> contributors = new List<string>();

                    JSONArray conflictedPersonas = pair.Value as JSONArray;
                    foreach (JSONNode persona in conflictedPersonas)
                    {
                        contributors.Add(persona.Value);
                    }

                    conflictedPersonaLinks[pair.Key] = contributors;
                }
            }
        }

        return conflictedPersonaLinks;
    }

    public void ResolveConflict(string activePersonaId)
    {
        NimbleBridge_NexusPersonaConflictResolver_resolveConflict(this, activePersonaId);
    }

    public void CancelConflictResolution()
    {
        NimbleBridge_NexusPersonaConflictResolver_cancelConflictResolution(this);
    }
}
