/*
 * Gesture signal types: board taps carry a Vector3, while entity taps and drags carry
 * EntityGestureData.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class BoardTappedSignal : Signal<Vector3> { }
	public class EntityTappedSignal : Signal<EntityGestureData> { }
	public class EntityDraggedSignal : Signal<EntityGestureData> { }
}
