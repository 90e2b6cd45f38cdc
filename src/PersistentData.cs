/*
 * Holds string values by key in memory and tells every subscribed listener when a value changes.
 * Set compares the new value with the old one before notifying, so repeating a value causes no
 * callbacks. In debug builds, a text log lists every key and value after each change.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/*
    DESCRIPTION: This object is a place to persist keyed string data on the device.
    The data is stored in "Nodes" indexed by "Key", and listeners are notified whenever a value changes.
*/

// Componentized to allow prefabs to reference it
[Serializable]
[AddComponentMenu("Carrot/Persistent Data")]
public class PersistentData : SpawningSingletonMonoBehaviour<PersistentData>
{
    public class PersistentDictionary : Dictionary<string, PersistentDataNode>
    {
    }

    private Carrot.CarrotSimpleTextLog DataLog;

    private PersistentDictionary Nodes = new PersistentDictionary();
    List<IPersistentDataListener> Listeners = new List<IPersistentDataListener>();

    public void Start()
    {
        // The log exists only in debug builds; without it, UpdateLogDisplay and OnDestroy do
        // nothing.
        if (Debug.isDebugBuild)
        {
            DataLog = new Carrot.CarrotSimpleTextLog("Persistent Data");
            DataLog.Attach();
        }
    }

    override protected void OnDestroy()
    {
        if (DataLog != null)
        {
            DataLog.Detach();
        }
    }

    public void Subscribe(IPersistentDataListener listener)
    {
        // A listener added twice is logged and ignored, so each listener gets one call per change.
        if (Listeners.Contains(listener))
        {
            Debug.Log("PersistentData: duplicate listener");
        }
        else
        {
            Listeners.Add(listener);
        }
    }

    public void Unsubscribe(IPersistentDataListener listener)
    {
        Listeners.Remove(listener);
    }

    /// <summary>
    /// A missing key returns an empty string, so callers can't tell it apart from a stored empty
    /// value.
    /// </summary>
    public string Get(string Key)
    {
        if (Nodes.ContainsKey(Key))
        {
            return Nodes[Key].Data;
        }
        else
        {
            return string.Empty;
        }
    }

    public bool Set(string Key, string Data)
    {
        PersistentDataNode node;
        bool update = false;
        // Null or empty keys are rejected with a warning and false, and no listener is called.
        if (Key == null || Key == string.Empty)
        {
            Debug.LogWarning("PersistentData.Set : Key invalid");
            return false;
        }
        bool found = Nodes.TryGetValue(Key, out node);

        // A new key always counts as a change, even if Data matches the new node's default.
        if (!found)
        {
            node = new PersistentDataNode();
            update = true;
        }

        if (node.Data != Data)
        {
            update = true;
            node.Data = Data;
        }

        Nodes[Key] = node;
        // Example: setting k to v the first time notifies listeners and returns true; the same
        // call again notifies nobody and returns false.
        if (update)
        {
            foreach (IPersistentDataListener listener in Listeners)
            {
                listener.OnPersistentDataChange(Key, Data);
            }
            UpdateLogDisplay();

        }

        return update;
    }

    private void UpdateLogDisplay()
    {
        if (DataLog != null)
        {
            string logText = string.Empty;

            // Rebuilds the whole text, with one "key = value" line per node in dictionary order.
            foreach (KeyValuePair<string, PersistentDataNode> node in Nodes)
            {
                if (logText != string.Empty)
                {
                    logText += "\n";
                }

                logText += node.Key + " = " + node.Value.Data;
            }

            DataLog.Text = logText;
        }
    }
}
