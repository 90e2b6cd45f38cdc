/*
 * Wraps LeanTween's static tween calls in instance methods that take the same arguments and return
 * each LTDescr unchanged, so callers can chain options on it. Callers reach one shared instance
 * through GetInstance, which creates it on the first call, although the public constructor still
 * allows separate instances. No state is kept beyond that shared reference, so every call goes
 * straight to LeanTween.
 */
using UnityEngine;
using System;

namespace BravoNor.Utilities{
	public class TweenFactory{
		/// <summary>
		/// The shared instance stays null until GetInstance first runs. Because it is static, one
		/// object serves every caller for the rest of the run.
		/// </summary>
		private static TweenFactory Instance;

		public TweenFactory(){}

		/// <summary>
		/// Creates the instance on the first call and returns that same object on every later call.
		/// </summary>
		public static TweenFactory GetInstance(){
			if(Instance == null){
				Instance = new TweenFactory();
			}

			return Instance;
		}

		/// <summary>
		/// The GameObject and LTRect overloads forward to the matching LeanTween overload, where to
		/// is the target alpha and time is the duration in seconds.
		/// </summary>
		public LTDescr Alpha(GameObject gameObject, float to, float time){
			return LeanTween.alpha(gameObject, to, time);
		}

		public LTDescr Alpha(LTRect ltRect, float to, float time){
			return LeanTween.alpha(ltRect, to, time);
		}

		/// <summary>
		/// Forwards to alphaVertex instead of alpha, and the arguments mean the same as in Alpha.
		/// </summary>
		public LTDescr AlphaVertex(GameObject gameObject, float to, float time){
			return LeanTween.alphaVertex(gameObject, to, time);
		}

		public LTDescr Color(GameObject gameObject, Color to, float time){
			return LeanTween.color(gameObject, to, time);
		}

		/// <summary>
		/// This is the only virtual member, so a subclass can override this overload alone. The
		/// other DelayedCall overloads forward directly and are not affected by such an override.
		/// </summary>
		public virtual LTDescr DelayedCall(float delayTime, Action callback) {
			return LeanTween.delayedCall(delayTime, callback);
		}

		/// <summary>
		/// The Action&lt;object&gt; overloads select LeanTween's callback form that takes an object
		/// argument, and LeanTween decides what object it passes.
		/// </summary>
		public LTDescr DelayedCall(float delayTime, Action<object> callback){
			return LeanTween.delayedCall(delayTime, callback);
		}

		/// <summary>
		/// Overloads that take a GameObject pass it through to LeanTween along with the delay and
		/// the callback.
		/// </summary>
		public LTDescr DelayedCall(GameObject gameObject, float delayTime, Action callback){
			return LeanTween.delayedCall(gameObject, delayTime, callback);
		}

		public LTDescr DelayedCall(GameObject gameObject, float delayTime, Action<object> callback){
			return LeanTween.delayedCall(gameObject, delayTime, callback);
		}

		public LTDescr DelayedSound(AudioClip audio, Vector3 pos, float volume){
			return LeanTween.delayedSound(audio, pos, volume);
		}

		public LTDescr DelayedSound(GameObject gameObject, AudioClip audio, Vector3 pos, float volume){
			return LeanTween.delayedSound(gameObject, audio, pos, volume);
		}

		/// <summary>
		/// Looks up an existing tween by its unique id instead of starting a new one.
		/// </summary>
		public LTDescr Description(int uniqueId){
			return LeanTween.description(uniqueId);
		}

		/// <summary>
		/// Schedules the LTRect for removal after delayTime instead of animating it.
		/// </summary>
		public LTDescr DestroyAfter(LTRect rect, float delayTime){
			return LeanTween.destroyAfter(rect, delayTime);
		}

		/// <summary>
		/// Vector2 and Vector3 targets are forwarded as they are. The Vector3[] overload passes a
		/// whole path of points rather than one target.
		/// </summary>
		public LTDescr Move(GameObject gameObject, Vector2 to, float time){
			return LeanTween.move(gameObject, to, time);
		}

		public LTDescr Move(GameObject gameObject, Vector3 to, float time){
			return LeanTween.move(gameObject, to, time);
		}

		public LTDescr Move(GameObject gameObject, Vector3[] to, float time){
			return LeanTween.move(gameObject, to, time);
		}

		public LTDescr Move(LTRect ltRect, Vector2 to, float time){
			return LeanTween.move(ltRect, to, time);
		}

		/// <summary>
		/// The Local variants tween the position relative to the parent instead of the world
		/// position.
		/// </summary>
		public LTDescr MoveLocal(GameObject gameObject, Vector3 to, float time){
			return LeanTween.moveLocal(gameObject, to, time);
		}

		public LTDescr MoveLocal(GameObject gameObject, Vector3[] to, float time){
			return LeanTween.moveLocal(gameObject, to, time);
		}

		/// <summary>
		/// These change one local axis only, and the other axes keep their current values.
		/// </summary>
		public LTDescr MoveLocalX(GameObject gameObject, float to, float time){
			return LeanTween.moveLocalX(gameObject, to, time);
		}

		public LTDescr MoveLocalY(GameObject gameObject, float to, float time){
			return LeanTween.moveLocalY(gameObject, to, time);
		}

		public LTDescr MoveLocalZ(GameObject gameObject, float to, float time){
			return LeanTween.moveLocalZ(gameObject, to, time);
		}

		/// <summary>
		/// Tweens an LTRect's margin instead of its position.
		/// </summary>
		public LTDescr MoveMargin(LTRect ltRect, Vector2 to, float time){
			return LeanTween.moveMargin(ltRect, to, time);
		}

		/// <summary>
		/// The spline variants pass the control point array unchanged, so LeanTween decides how
		/// many points the path needs.
		/// </summary>
		public LTDescr MoveSpline(GameObject gameObject, Vector3[] to, float time){
			return LeanTween.moveSpline(gameObject, to, time);
		}

		public LTDescr MoveSplineLocal(GameObject gameObject, Vector3[] to, float time){
			return LeanTween.moveSplineLocal(gameObject, to, time);
		}

		public LTDescr MoveX(GameObject gameObject, float to, float time){
			return LeanTween.moveX(gameObject, to, time);
		}

		public LTDescr MoveY(GameObject gameObject, float to, float time){
			return LeanTween.moveY(gameObject, to, time);
		}

		public LTDescr MoveZ(GameObject gameObject, float to, float time){
			return LeanTween.moveZ(gameObject, to, time);
		}

		/// <summary>
		/// For a GameObject, to is a set of Euler angles. For an LTRect, the overload below takes a
		/// single angle.
		/// </summary>
		public LTDescr Rotate(GameObject gameObject, Vector3 to, float time){
			return LeanTween.rotate(gameObject, to, time);
		}

		public LTDescr Rotate(LTRect ltRect, float to, float time){
			return LeanTween.rotate(ltRect, to, time);
		}

		/// <summary>
		/// Here add is the number of degrees to turn about axis, not a target angle.
		/// </summary>
		public LTDescr RotateAround(GameObject gameObject, Vector3 axis, float add, float time){
			return LeanTween.rotateAround(gameObject, axis, add, time);
		}

		public LTDescr RotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time){
			return LeanTween.rotateAroundLocal(gameObject, axis, add, time);
		}

		public LTDescr RotateLocal(GameObject gameObject, Vector3 to, float time){
			return LeanTween.rotateLocal(gameObject, to, time);
		}

		public LTDescr RotateX(GameObject gameObject, float to, float time){
			return LeanTween.rotateX(gameObject, to, time);
		}

		public LTDescr RotateY(GameObject gameObject, float to, float time){
			return LeanTween.rotateY(gameObject, to, time);
		}

		public LTDescr RotateZ(GameObject gameObject, float to, float time){
			return LeanTween.rotateZ(gameObject, to, time);
		}

		/// <summary>
		/// For a GameObject the target scale is a Vector3, and for an LTRect it is a Vector2.
		/// </summary>
		public LTDescr Scale(GameObject gameObject, Vector3 to, float time){
			return LeanTween.scale(gameObject, to, time);
		}

		public LTDescr Scale(LTRect ltRect, Vector2 to, float time){
			return LeanTween.scale(ltRect, to, time);
		}

		public LTDescr ScaleX(GameObject gameObject, float to, float time){
			return LeanTween.scaleX(gameObject, to, time);
		}

		public LTDescr ScaleY(GameObject gameObject, float to, float time){
			return LeanTween.scaleY(gameObject, to, time);
		}

		public LTDescr ScaleZ(GameObject gameObject, float to, float time){
			return LeanTween.scaleZ(gameObject, to, time);
		}

		/// <summary>
		/// Overloads with a callback hand each interpolated value between from and to to
		/// callOnUpdate, with the GameObject as the tween's owner.
		/// </summary>
		public LTDescr Value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time){
			return LeanTween.value(gameObject, callOnUpdate, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time){
			return LeanTween.value(gameObject, callOnUpdate, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time){
			return LeanTween.value(gameObject,callOnUpdate, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time){
			return LeanTween.value(gameObject, callOnUpdate, from, to, time);
		}

		/// <summary>
		/// Overloads without a callback only start the value tween. Callers can attach any handling
		/// through the returned LTDescr.
		/// </summary>
		public LTDescr Value(GameObject gameObject, Color from, Color to, float time){
			return LeanTween.value(gameObject, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, float from, float to, float time){
			return LeanTween.value(gameObject, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, Vector2 from, Vector2 to, float time){
			return LeanTween.value(gameObject, from, to, time);
		}

		public LTDescr Value(GameObject gameObject, Vector3 from, Vector3 to, float time){
			return LeanTween.value(gameObject, from, to, time);
		}
	}
}
