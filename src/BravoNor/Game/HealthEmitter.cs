/*
 * Shows a damage number by firing the animator's enter trigger and writing the value through
 * DamageTextFormat. The default format prefixes a minus sign, so 3 shows as "-3".
 */
using TMPro;
using UnityEngine;

namespace BravoNor.Game
{
    public class HealthEmitter : MonoBehaviour
    {
        public Animator Animator;
        public TextMeshPro DamageText;
        public string DamageTextFormat = "-{0}";

        public void Emit(int damage)
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
            DamageText.text = string.Format(DamageTextFormat, damage);
        }
    }
}
