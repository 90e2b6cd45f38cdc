/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AnimationTester : MonoBehaviour
    {
    }
}
