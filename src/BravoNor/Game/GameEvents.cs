/*
 * Declares the game's Strange signal types as empty subclasses, so each distinct class can be
 * injected and bound on its own even when payloads match. Most carry nothing; the rest pass an
 * int, a bool, a GameInputState, sound, damage or gesture data, or a ProgressionNode. The types
 * hold no behaviour: dispatching and reacting happen in the mediators and commands that inject
 * them.
 */
using strange.extensions.signal.impl;
using BravoNor.Progression;

namespace BravoNor.Game
{
	public class BoardLoadedSignal : Signal {}
	public class DrawHandStartSignal : Signal {}
	public class DrawHandEndSignal : Signal {}
	public class MulliganPhaseStartSignal : Signal {}
	/// <summary>
	/// Same payload type as CardInHandSelectionChangedSignal; keeping them as separate classes
	/// keeps their listeners apart.
	/// </summary>
	public class GameInputStateChangedSignal : Signal<GameInputState> {}

	public class ZombieMainPhaseStartSignal : Signal {}
	public class ZombieSurprisePhaseStartSignal : Signal {}
	public class ZombieSurprisePhaseWantsInputSignal : Signal {}
	public class CombatPhaseStartSignal : Signal {}
	public class PlantMainPhaseStartSignal : Signal {}
	public class PhaseResumeSignal : Signal { }
	public class ChooseTargetPhaseStartSignal : Signal {}
	public class ChooseTargetPhaseEndSignal : Signal {}
	public class PlaySuperblockPhaseStartSignal : Signal {}
	public class PlaySuperblockPhaseEndSignal : Signal {}
	
	public class TriedToEndTurnSignal : Signal {}
	public class CardInHandSelectionChangedSignal : Signal<GameInputState> {}

	public class LaneCombatStartSignal : Signal<int> {}
	public class LaneCombatEndSignal : Signal<int> {}
	/// <summary>
	/// Payload wraps one sound event string, read back through GenericSoundData.GetEvent.
	/// </summary>
	public class GenericSoundSignal : Signal<GenericSoundData> {}
	public class UpdatePlayerBehaviorSignal : Signal {}
	public class GameIntensifySignal : Signal<int> {}
	public class GameUnintensifySignal : Signal {}
	public class HeroDamageSignal : Signal<HeroDamageDatabag> {}
	public class MassiveDamageSignal : Signal<int> {}
	public class MoveSuperblockCardIntoHandSignal : Signal {}
	public class RemoveSuperblockCardFromHandSignal : Signal {}
	/// <summary>
	/// PlaySuperblockCardSignal and KeepSuperblockCardSignal share the EntityGestureData payload
	/// but are separate types, so listeners of one do not hear the other.
	/// </summary>
	public class PlaySuperblockCardSignal : Signal<EntityGestureData> {}
	public class KeepSuperblockCardSignal : Signal<EntityGestureData> {}
	public class ZombieEnteredYardSignal : Signal {}
	public class ClearPlayerProgressSignal : Signal {}
	/// <summary>
	/// The only use of the BravoNor.Progression import.
	/// </summary>
	public class ClearProgressionNodeProgressSignal : Signal<ProgressionNode> {}
	public class EnableSurprisePhaseSignal : Signal<bool> {}
	public class LaneBecamePlayableAllyLocationSignal : Signal<int> {}
	public class LaneBecamePlayableOpponentLocationSignal : Signal<int> {}
	public class StartUiIntroSignal : Signal {}
	public class ShowLaneCombatOverlaySignal : Signal {}
	public class PlayCardErrorSoundSignal : Signal<int> {}
	public class EntityDraggedToPlaySuccessSignal : Signal<EntityGestureData> {}
	public class ShowCardsInOpponentHandSignal : Signal<bool> {}
	public class HideInitScreenSignal : Signal {}
	public class ConcedForPlayerSignal : Signal {}
	public class ConcedeForOpponentSignal: Signal { }
	public class DuplicatePlayReceivedSignal : Signal { }
}
