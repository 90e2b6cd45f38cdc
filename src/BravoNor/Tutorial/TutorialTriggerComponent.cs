/*
 * Empty MonoBehaviour base type: commands search a screen for this type to find tutorial trigger
 * settings, and the adapter factory maps its concrete subclasses to adapters.
 */
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class TutorialTriggerComponent : MonoBehaviour
    {   
    }
}
