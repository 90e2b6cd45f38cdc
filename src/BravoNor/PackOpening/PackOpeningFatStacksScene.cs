/*
 * Scene side of the fat-stacks pack-opening animation. It holds the transforms, animators, trigger
 * names and curves set in the inspector. Its helpers evaluate those curves over a normalized
 * range, forward taps on the stack as a signal, and update the pack counter label.
 */
using TMPro;
using UnityEngine;

namespace BravoNor.PackOpening
{
	public class PackOpeningFatStacksScene : MonoBehaviour
	{
		[Header("Packs")]
		public SpriteRenderer PackArchetype;
		public Transform LowestPackPosition;
		public Transform HighestPackPosition;
		public GameObject ShadowRig;
		public Animator ShadowAnimator;
		public string ShadowAnimTrigger;

		public string PackFallAudioTrigger;
		public string NumberOfPacksToFallRtpc;

		public AnimationCurve FallingCurve;
		public AnimationCurve FallStartTimeStaggerCurve;

		[Header("Big Pack")]
		public GameObject BigPackStandin;
		public PackView BigPackPrefab;
		public Transform BigPackAttachPoint;
		public Animator BigPackPositioningAnimator;
		public string BigPackEnterTrigger;
		public string BigPackReturnToCenterTrigger;
		public string BigPackFallAudioTrigger;

		[Header("Explosion")]
		public Animator ExplosionAnimator;
		public string ExplosionTrigger;
		public float ExplosionCoverupDelay;
		public float ExplosionAnimationLength;

		[Header("UI")]
		public Canvas InteractionCanvas;
		public TextMeshProUGUI CountLabel;

		public strange.extensions.signal.impl.Signal OnStackTappedSignal = new strange.extensions.signal.impl.Signal();

		public void Awake()
		{
			BigPackStandin.gameObject.SetActive(false);
		}

		/// <summary>
		/// Reaches every subscriber, such as the presentation controller's one-shot listener that
		/// waits for the tap on the big pack.
		/// </summary>
		public void OnStackTapped()
		{
			OnStackTappedSignal.Dispatch();
		}

		public void PlayExplosionAnimation()
		{
			if (ExplosionAnimator != null)
			{
				ExplosionAnimator.SetTrigger(ExplosionTrigger);
			}
		}

		public float EvaluateFallingCurve(float alpha)
		{
			if(FallingCurve != null)
			{
				return EvaluateCurveNormalized(FallingCurve, alpha);
			}
			else
			{
				return 0.0f;
			}
		}

		public float EvaluateFallStartTimeStaggerCurve(float alpha)
		{
			if(FallStartTimeStaggerCurve != null)
			{
				return EvaluateCurveNormalized(FallStartTimeStaggerCurve, alpha);
			}
			else
			{
				return 0.0f;
			}
		}

		/// <summary>
		/// Maps alpha from 0..1 onto the curve's own time span by scaling with the time of its last
		/// key. For example, a last key at 2 with alpha 0.5 evaluates at time 1.
		/// </summary>
		private float EvaluateCurveNormalized(AnimationCurve curve, float alpha)
		{
			float maxTime = curve.keys[curve.length - 1].time;
			float time = alpha * maxTime;

			return curve.Evaluate(time);
		}

		public void SetCounterAmount(int amount)
		{
			if (CountLabel != null)
			{
				// Shows the count with an x prefix, so 5 becomes "x5".
				CountLabel.text = "x" + amount;
			}
		}
	}
}
