/*
 * Extends the base identity record with two game-specific text fields, a last-played value and a
 * cards-collected count. Clone goes through the copy constructor, so a cloned record carries both
 * fields over.
 */
namespace IxlaRia{

	public class GameIdentityData : IdentityData
	{
		/// <summary>
		/// Config key for an integer. The views convert it to a string and compare it with
		/// cardsCollected to detect a new profile.
		/// </summary>
		public const string NEW_PROFILE_CARD_COUNT_CONFIG_KEY = "NewProfileCardCount";

		public string lastPlayed;
		public string cardsCollected;

		public GameIdentityData(int index, string pid) : base(index, pid)
		{
			lastPlayed = string.Empty;
			cardsCollected = string.Empty;
		}

		public GameIdentityData(int index, string pid, string lastPlayed, string cardsCollected) : base(index, pid)
		{
			this.lastPlayed = lastPlayed;
			this.cardsCollected = cardsCollected;
		}

		public GameIdentityData(IdentityData data) : base(data) {
			lastPlayed = string.Empty;
			cardsCollected = string.Empty;
		}

		public GameIdentityData(GameIdentityData data) : base(data)
		{
			lastPlayed = data.lastPlayed;
			cardsCollected = data.cardsCollected;
		}

		public override IdentityData Clone()
		{
			return new GameIdentityData (this);
		}
	}

}
