using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CarrotPersistentDataEnablerState
{
    public string PersistentValue;
    public GameObject[] Enable;
}

/*
    This Enabler is used to make it possible for prefab objects to be responsive to changes in the data.
    
    Usage, add this script to the prefab root and set it's enabler mode, persistent key and state list (value<->game objects)
    as needed.
*/


[AddComponentMenu("Carrot/Persistent Data Enabler")]
public class CarrotPersistentDataEnabler : MonoBehaviour, IPersistentDataListener
{
    /// <summary>
    /// Only this key's value selects the state.
    /// </summary>
    public string PersistentKey;
    private enum EnablerType
    {
        Input_Enable,
        Visible
    }

    [SerializeField]
    private EnablerType EnablerMode = EnablerType.Input_Enable;

    // The value of the persistent value indicates which list of objects should be enabled. 
    public CarrotPersistentDataEnablerState[] States;

    /// <summary>
    /// PersistentData.Instance is a spawning singleton, so subscribing here creates it if needed.
    /// The current value is applied at once.
    /// </summary>
    private void Start()
    {
        PersistentData.Instance.Subscribe(this);
        Change(PersistentData.Instance.Get(PersistentKey));
    }

    private void OnDestroy()
    {
        if (PersistentData.Exists)
        {
            PersistentData.Instance.Unsubscribe(this);
        }
    }

    public void OnPersistentDataChange(string key, string data)
    {
        if (key == PersistentKey)
        {
            Change(data);
        }
    }

    /// <summary>
    /// Every state whose value matches is enabled and the rest are disabled. Several states can
    /// share objects, and the last state listed decides them.
    /// </summary>
    public void Change(string value)
    {
        foreach (CarrotPersistentDataEnablerState state in States)
        {
            if (state.PersistentValue == value)
            {
                Enable(state.Enable, true);
            }
            else
            {
                Enable(state.Enable, false);
            }
        }
    }

    void Enable(GameObject[] gameObjects, bool enable)
    {
        foreach (GameObject gameObject in gameObjects)
        {
            Enable(gameObject, enable);
        }
    }

    /// <summary>
    /// Input_Enable only toggles interactable on a Selectable and leaves objects without one
    /// unchanged.
    /// </summary>
    void Enable(GameObject gameObject, bool enable)
    {
        switch (EnablerMode)
        {
            case EnablerType.Input_Enable:
                Selectable input = gameObject.GetComponent<Selectable>();
                if (input != null)
                {
                    input.interactable = enable;
                }
                break;
            case EnablerType.Visible:
                gameObject.SetActive(enable);
                break;
        }
    }
}
