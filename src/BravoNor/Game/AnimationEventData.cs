namespace BravoNor.Game
{
	/// <summary>
	/// Describes one animation event sent through the avatar's event signal.
	/// </summary>
	public class AnimationEventData
    {
		public AnimationEventType EventType;

		/// <summary>
		/// An event id, which is the frame for targeted attacks 
		/// and is the specific id for effect visual factory events.
		/// </summary>
		public int EventId;

		/// <summary>
		/// Whether or not to apply target reactions, only valid for certain event types.
		/// </summary>
		public bool ApplyTargetReaction;

		public AnimationEventData()
		{
			
		}
	}
}
